/*
 * One row per long id holding three amount and due-date pairs (cota, cotaunica,
 * cotaunicasemdesconto), plus numerocota, dtbase and the int idgerenciadoradocumentalveiculo link.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoradocumentalveiculo_ipva
    {
        [Key]
        public long id { get; set; }
        /// <summary>
        /// Each decimal pairs with the date below it, and all are non-nullable, so a new object
        /// holds 0 and DateTime.MinValue until set.
        /// </summary>
        public decimal valorcota { get; set; }
        public DateTime vencimentocota { get; set; }
        public decimal valorcotaunica { get; set; }
        public DateTime vencimentocotaunica { get; set; }
        public decimal valorcotaunicasemdesconto { get; set; }
        public DateTime vencimentocotaunicasemdesconto { get; set; }
        public DateTime dtinc { get; set; }
        public int idgerenciadoradocumentalveiculo { get; set; }
        public DateTime dtbase { get; set; }
        public int numerocota { get; set; }
    }
}

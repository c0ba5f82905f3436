/*
 * One row per long id, with a due date, a decimal valor and dates, linked to a parent row by the
 * int idgerenciadoradocumentalveiculo.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoradocumentalveiculo_dpvat
    {
        [Key]
        public long id { get; set; }
        public int idgerenciadoradocumentalveiculo { get; set; }
        public DateTime dtvencimento { get; set; }
        public decimal valor { get; set; }
        public DateTime dtbase { get; set; }
        public DateTime dtinc { get; set; }
    }
}

/*
 * Holds a codigorenavam string and a dtbase date for each long id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciadoradocumentalveiculo
    {
        [Key]
        public long id { get; set; }
        public string codigorenavam { get; set; }
        public DateTime dtbase { get; set; }
    }
}

/*
 * Keyed by codigo, tipodocumento, servicodocumentoeletronico and versaolayout. It gives the
 * producao and homologacao URLs for each combination.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class servicovirtualcontingencia_servico
    {
        [Key, Column(Order = 0)]
        public string codigo { get; set; }
        [Key, Column(Order = 1)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 2)]
        public int servicodocumentoeletronico { get; set; }
        /// <summary>
        /// versaolayout is part of the key, so each layout version needs its own row; the same
        /// codigo with two versions gives two rows.
        /// </summary>
        [Key, Column(Order = 3)]
        public string versaolayout { get; set; }
        public string urlwebservicedocumentoeletronicoproducao { get; set; }
        public string urlwebservicedocumentoeletronicohomologacao { get; set; }
    }
}

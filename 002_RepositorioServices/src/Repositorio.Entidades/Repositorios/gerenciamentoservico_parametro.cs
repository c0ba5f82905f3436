/*
 * Stores one named parameter per service, keyed by codigoservico then nomeparametro. Each row
 * holds its value as text plus format, list, visibility, grouping, order and automatic-disable
 * settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Parâmetros de cada serviço, criados com o valor padrão na primeira leitura.
    /// </summary>
    [Table("gerenciamentoservico_parametro", Schema = "manutencao")]
    public class gerenciamentoservico_parametro
    {
        [Key, Column(Order = 0)]
        public int codigoservico { get; set; }
        [Key, Column(Order = 1)]
        public string nomeparametro { get; set; }
        public string descricaoparametro { get; set; }
        public int formatoparametro { get; set; }
        /// <summary>
        /// The value is stored as a string whatever formatoparametro says, so readers must convert
        /// it, for example by parsing "30" into the int 30.
        /// </summary>
        public string valorparametro { get; set; }
        public int lista { get; set; }
        public int visivel { get; set; }
        public string agrupador { get; set; }
        public int? ordenacao { get; set; }
        /// <summary>
        /// These two are nullable, so a parameter can have no automatic-disable setting at all.
        /// </summary>
        public int? desabilitarautomaticamente { get; set; }
        public int? horasdesabilitarautomaticamente { get; set; }
        public DateTime? dtinc { get; set; }
        public DateTime? dtalt { get; set; }
    }
}

/*
 * All three columns form the key, so a value is stored once per codigoservico and nomeparametro
 * pair, and a parameter with three values has three rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    /// <summary>
    /// Valores dos parâmetros de lista de cada serviço.
    /// </summary>
    [Table("gerenciamentoservico_parametro_lista", Schema = "manutencao")]
    public class gerenciamentoservico_parametro_lista
    {
        [Key, Column(Order = 0)]
        public int codigoservico { get; set; }
        [Key, Column(Order = 1)]
        public string nomeparametro { get; set; }
        [Key, Column(Order = 2)]
        public string valorparametro { get; set; }
    }
}

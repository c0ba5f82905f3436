/*
 * Entity keyed by idcadastrointegracao, tipo and ambiente, storing one urlws per combination.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class url
    {
        [Key, Column(Order = 0)]
        public long idcadastrointegracao { get; set; }
        [Key, Column(Order = 1)]
        public int tipo { get; set; }
        /// <summary>
        /// With ambiente in the key, one tipo keeps a separate urlws for each ambiente value, e.g.
        /// keys (5, 1, 1) and (5, 1, 2).
        /// </summary>
        [Key, Column(Order = 2)]
        public int ambiente { get; set; }
        public string urlws { get; set; }
    }
}

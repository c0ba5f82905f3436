/*
 * Entity keyed by idrastcfg, idrastcta and numeroantena, storing a codigointegracao.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class rastreadora_veiculo
    {
        [Key, Column(Order = 0)]
        public long idrastcfg { get; set; }
        [Key, Column(Order = 1)]
        public long idrastcta { get; set; }
        /// <summary>
        /// numeroantena is a string key part, so each numeroantena appears once per idrastcfg and
        /// idrastcta pair.
        /// </summary>
        [Key, Column(Order = 2)]
        public string numeroantena { get; set; }
        public string codigointegracao { get; set; }
    }
}

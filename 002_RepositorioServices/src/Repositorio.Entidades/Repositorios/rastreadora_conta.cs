/*
 * Entity keyed by id that pairs a codigoconta and a codigointegracao with an idrastcfg value.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class rastreadora_conta
    {
        [Key]
        public long id { get; set; }
        public long idrastcfg { get; set; }
        public string codigoconta { get; set; }
        public string codigointegracao { get; set; }
    }
}

/*
 * Maps an EDI import row keyed by a long id, with an optional integration registration id.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class ediimportacao
    {
        [Key]
        public long id { get; set; }
        public long? idcadastrointegracao { get; set; }
    }
}

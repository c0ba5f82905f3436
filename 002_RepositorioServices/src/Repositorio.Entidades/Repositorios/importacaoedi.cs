/*
 * One row per long id with grupo, empresa, codigoeditipo, the including user and the int flag
 * gerartabelaarquivoediimportado.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class importacaoedi
    {
        [Key]
        public long id { get; set; }
        public int gerartabelaarquivoediimportado { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigoeditipo { get; set; }
        public int usuarioinclusao { get; set; }
    }
}

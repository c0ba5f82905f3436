/*
 * Entity keyed by a long id holding storage settings: a tipoarmazenamento code, two email
 * accounts, a digital certificate as raw bytes with its password, folder names and ids, and an int
 * configuracaovalidada value.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class configuracaoarmazenamento
    {
        [Key]
        public long id { get; set; }
        public int tipoarmazenamento { get; set; }
        public string emailcontaservico { get; set; }
        public string emailcontaprincipal { get; set; }
        public int contagoogleworkspace { get; set; }
        public string senhacertificadodigital { get; set; }
        public byte[] certificadodigital { get; set; }
        public string diretorioprincipal { get; set; }
        public int configuracaovalidada { get; set; }
        public string iddiretorioprincipal { get; set; }
        public string caminhoarmazenamento { get; set; }
    }
}

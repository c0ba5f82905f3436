/*
 * Maps rows of conteudoemail_configuracao: e-mail content stored per document type and purpose.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    [Table("conteudoemail_configuracao")]
    public class Conteudoemail_configuracao
    {
        /// <summary>
        /// Composite key; Column Order puts tipodocumento first and idconteudoemailfinalidade
        /// second, and key lookups take values in that order.
        /// </summary>
        [Key, Column(Order = 0)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 1)]
        public int idconteudoemailfinalidade { get; set; }
        public string conteudoemail { get; set; }
    }
}

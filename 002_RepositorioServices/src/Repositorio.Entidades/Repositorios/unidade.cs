/*
 * Keyed by grupo, empresa, filial and codigo, and holds the SMTP account settings for that row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class unidade
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int filial { get; set; }
        [Key, Column(Order = 3)]
        public int codigo { get; set; }
        public string nomecontaemail { get; set; }
        public string senhacontaemail { get; set; }
        public string servidorsmtp { get; set; }
        /// <summary>
        /// servidorsmtpporta is a string and must be parsed before use, e.g. "587" to 587.
        /// </summary>
        public string servidorsmtpporta { get; set; }
        public string email { get; set; }
        /// <summary>
        /// autenticacaossl and autenticacaosmtp are int flags, not bool.
        /// </summary>
        public int autenticacaossl { get; set; }
        public int autenticacaosmtp { get; set; }
    }
}

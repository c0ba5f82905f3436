/*
 * Log entry keyed by id, tied to a download request and optionally to one document in it, with
 * tipolog, mensagem, a lido flag and dtinc.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class sac_solicitacaodownloadlog
    {
        [Key]
        public long id { get; set; }
        public long idsolicitacaodownload { get; set; }
        public long? idsolicitacaodownloaddoc { get; set; }
        public int tipolog { get; set; }
        public string mensagem { get; set; }
        public int lido { get; set; }
        public DateTime dtinc { get; set; }

        /// <summary>
        /// Lido names only 1 (Nao), and the lido column is an int, so compare it with
        /// (int)Lido.Nao.
        /// </summary>
        public enum Lido
        {
            Nao = 1
        }
    }
}

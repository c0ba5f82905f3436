/*
 * One row per long id for a cnpjcpfcodigo, with tipochecagem, a release date, the send situation
 * and message, and the XML sent and received.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomotoristamedsegsenior
    {
        [Key]
        public long id { get; set; }
        public string cnpjcpfcodigo { get; set; }
        public int tipochecagem { get; set; }
        public DateTime dtliberacao { get; set; }
        public int situacaoenvio { get; set; }
        public string mensagemretorno { get; set; }
        /// <summary>
        /// dtenvio is nullable while dtinc and dtalt are not, so a null dtenvio marks a row with no
        /// send date recorded.
        /// </summary>
        public DateTime? dtenvio { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime dtalt { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
    }
}

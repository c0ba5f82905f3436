/*
 * Keeps the request and response text of a metodo call linked to a gerenciamentotemperatura row,
 * with a detailed message, idcarga and inclusion and change dates.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class gerenciamentotemperatura_xml
    {
        [Key]
        public long id { get; set; }
        public long idgerenciamentotemperatura { get; set; }
        public string metodo { get; set; }
        public string jsonxmlenvio { get; set; }
        public string jsonxmlretorno { get; set; }
        public string mensagemretornodetalhada { get; set; }
        public string idcarga { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// dtalt is nullable while dtinc is not, so a row can exist with no change recorded since
        /// inclusion.
        /// </summary>
        public DateTime? dtalt { get; set; }
    }
}

/*
 * Keeps a request XML and its processing response under the five-part key grupo, empresa, uf,
 * tipodocumento, numerolote. xmldocumentoeletronicolote_documento rows repeat this key and add
 * sequencia.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronicolote
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public string uf { get; set; }
        [Key, Column(Order = 3)]
        public int tipodocumento { get; set; }
        [Key, Column(Order = 4)]
        public long numerolote { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretornoprocessamento { get; set; }
        public DateTime dtinc { get; set; }
        /// <summary>
        /// Stays null until set, unlike dtinc.
        /// </summary>
        public DateTime? dtalt { get; set; }
    }
}

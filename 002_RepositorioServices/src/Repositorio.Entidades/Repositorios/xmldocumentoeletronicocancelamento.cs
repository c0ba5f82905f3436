/*
 * Holds request and response XML under the same five-part key as xmldocumentoeletronicolote:
 * grupo, empresa, uf, tipodocumento, numerolote. There is therefore at most one row here per such
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronicocancelamento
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
        /// <summary>
        /// id and sequencia are ordinary columns, not key parts, so they add no uniqueness.
        /// </summary>
        public long id { get; set; }
        public long sequencia { get; set; }
        public string chaveacesso { get; set; }
        /// <summary>
        /// dtcancelamento, numeroprotocolo and dtalt are nullable; dtinc is not.
        /// </summary>
        public DateTime? dtcancelamento { get; set; }
        public long? numeroprotocolo { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtalt { get; set; }
    }
}

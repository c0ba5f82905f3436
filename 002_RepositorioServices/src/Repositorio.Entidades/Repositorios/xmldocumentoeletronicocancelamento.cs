using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldocumentoeletronicocancelamento
    {
        [Key]
        public int id { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string uf { get; set; }
        public int tipodocumento { get; set; }
        public long numerolote { get; set; }
        public long sequencia { get; set; }
        public string chaveacesso { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtcancelamento { get; set; }
        public long? numeroprotocolo { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
        public DateTime dtalt { get; set; }
    }
}

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class documentoeletronicolote
    {
        [Key, Column(Order = 0)]
        public int filial { get; set; }
        [Key, Column(Order = 1)]
        public int unidade { get; set; }
        public string versaolayout { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        public string uf { get; set; }
        [NotMapped]
        public object tipodocumento { get; set; }
        public long numerolote { get; set; }
        public int situacao { get; set; }
        public long numeroreciboentrega { get; set; }
        public int qtdtentativatransmissao { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime dtenvio { get; set; }
    }
}

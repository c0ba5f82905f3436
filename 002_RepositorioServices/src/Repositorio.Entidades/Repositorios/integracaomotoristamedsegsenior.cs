using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaomotoristamedsegsenior
    {
        [Key]
        public int situacaoenvio { get; set; }
        public DateTime dtinc { get; set; }
        public DateTime? dtliberacao { get; set; }
        [NotMapped]
        public object cnpjcpfcodigo { get; set; }
        public int tipochecagem { get; set; }
        [NotMapped]
        public object id { get; set; }
        public string mensagemretorno { get; set; }
        public DateTime dtenvio { get; set; }
        public DateTime dtalt { get; set; }
        public string xmlenvio { get; set; }
        public string xmlretorno { get; set; }
    }
}

using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoevnera_coleta
    {
        [Key]
        public long id { get; set; }
        public int situacao { get; set; }
        public string mensagemretorno { get; set; }
        public string jsonenvio { get; set; }
        public string jsonretorno { get; set; }
        public DateTime dtalt { get; set; }
    }
}

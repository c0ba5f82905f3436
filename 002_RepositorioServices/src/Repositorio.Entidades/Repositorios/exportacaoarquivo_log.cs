using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_log
    {
        [Key]
        public long idexportacaoarquivo { get; set; }
        public string mensagem { get; set; }
        public DateTime dtinc { get; set; }
    }
}

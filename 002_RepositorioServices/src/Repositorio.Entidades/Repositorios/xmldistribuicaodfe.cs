using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class xmldistribuicaodfe
    {
        [Key]
        public string chaveacesso { get; set; }
        public string tipoevento { get; set; }
        public string conteudoxml { get; set; }
        public string nsu { get; set; }
        public int tipodocumento { get; set; }
        public static string enumTipoDocumento { get; set; }
        public string cnpjcpf { get; set; }
        public string nomeschema { get; set; }
        public string versaolayout { get; set; }
        public DateTime dtinc { get; set; }
    }
}

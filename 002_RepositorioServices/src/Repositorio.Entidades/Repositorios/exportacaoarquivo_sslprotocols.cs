using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaoarquivo_sslprotocols
    {
        [Key]
        public string idexportacaoarquivo { get; set; }
        [NotMapped]
        public System.Net.SecurityProtocolType idsslprotocols { get; set; }
    }
}

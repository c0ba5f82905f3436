using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class logemailenviado_anexo
    {
        [Key]
        public int sequencia { get; set; }
        public string nomearquivo { get; set; }
        [NotMapped]
        public object conteudoarquivo { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class ocorrencia_filaemail_arquivobinario
    {
        [Key]
        public long idocorrencia_filaemail { get; set; }
        [NotMapped]
        public object idarquivobinario { get; set; }
    }
}

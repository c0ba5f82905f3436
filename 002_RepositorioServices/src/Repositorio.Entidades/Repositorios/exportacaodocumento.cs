using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class exportacaodocumento
    {
        [Key]
        public long id { get; set; }
        public int sequenciaarquivo { get; set; }
    }
}

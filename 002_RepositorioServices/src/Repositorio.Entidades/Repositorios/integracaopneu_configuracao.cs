using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaopneu_configuracao
    {
        [Key]
        public long id { get; set; }
        public int idintegracaopneu { get; set; }
    }
}

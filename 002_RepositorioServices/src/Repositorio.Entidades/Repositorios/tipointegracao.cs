using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class tipointegracao
    {
        [Key]
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
    }
}

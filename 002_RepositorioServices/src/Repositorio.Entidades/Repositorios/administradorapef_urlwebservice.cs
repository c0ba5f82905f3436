using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class administradorapef_urlwebservice
    {
        [Key]
        public long codigo { get; set; }
        public int operacao { get; set; }
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
    }
}

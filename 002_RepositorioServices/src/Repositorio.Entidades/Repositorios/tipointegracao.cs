/*
 * Entity keyed by an int id, with a producao and a homologacao web service URL.
 */
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class tipointegracao
    {
        [Key]
        public int id { get; set; }
        public string urlwebserviceproducao { get; set; }
        public string urlwebservicehomologacao { get; set; }
    }
}

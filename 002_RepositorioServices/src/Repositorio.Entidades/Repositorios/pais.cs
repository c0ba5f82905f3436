using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class pais
    {
        [Key]
        public long codigo { get; set; }
        [NotMapped]
        public object codigobancocentral { get; set; }
        public string nome { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class fiscal_data
    {
        [Key]
        public string tax { get; set; }
        public string invoice { get; set; }
    }
}

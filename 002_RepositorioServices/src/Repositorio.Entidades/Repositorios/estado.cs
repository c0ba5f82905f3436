using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class estado
    {
        [Key]
        public string sigla { get; set; }
        [NotMapped]
        public object codigoibge { get; set; }
        public string pais { get; set; }
    }
}

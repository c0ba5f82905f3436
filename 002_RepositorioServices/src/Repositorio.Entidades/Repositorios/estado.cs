using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class estado
    {
        [Key]
        public string sigla { get; set; }
        public int codigoibge { get; set; }
        public string pais { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class cidade_parametro
    {
        [Key]
        public string pais { get; set; }
        public string uf { get; set; }
        public string nome { get; set; }
        public string codigoibge { get; set; }
    }
}

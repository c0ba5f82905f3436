using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class editipo_registro
    {
        [Key]
        public string sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int codigo { get; set; }
        public string codigoregistro { get; set; }
    }
}

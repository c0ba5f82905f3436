using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class valepedagio
    {
        [Key]
        public long usuarioemissor { get; set; }
        public int vinculadopef { get; set; }
        public int situacaointerno { get; set; }
    }
}

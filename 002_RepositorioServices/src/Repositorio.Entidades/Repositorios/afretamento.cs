using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class afretamento
    {
        [Key, Column(Order = 0)]
        public int unidade { get; set; }
        [Key, Column(Order = 1)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 2)]
        public int numero { get; set; }
        public long usuarioemissor { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        [NotMapped]
        public object empresa { get; set; }
        [NotMapped]
        public object filial { get; set; }
        public long? codigousuario { get; set; }
    }
}

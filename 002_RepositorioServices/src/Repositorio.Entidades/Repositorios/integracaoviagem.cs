using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaoviagem
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 3)]
        public long numero { get; set; }
        public string tipodocumento { get; set; }
        public string idviagemexterno { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class manifesto_composicao
    {
        [Key, Column(Order = 0)]
        public int grupo { get; set; }
        [Key, Column(Order = 1)]
        public int empresa { get; set; }
        [Key, Column(Order = 2)]
        public long numero { get; set; }
        public int tipodocumento { get; set; }
        public string filialdocumento { get; set; }
        public string unidadedocumento { get; set; }
        public string diferenciadornumerodocumento { get; set; }
        public string seriedocumento { get; set; }
        public string numerodocumento { get; set; }
    }
}

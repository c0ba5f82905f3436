using System;
using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class integracaocyvelor
    {
        [Key]
        public string id { get; set; }
        public string num_pedido { get; set; }
        public string remetente { get; set; }
        public string destinatario { get; set; }
        public DateTime dtentrega { get; set; }
        public DateTime dtinc { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int diferenciadornumero { get; set; }
        public int serie { get; set; }
        public long numero { get; set; }
    }
}

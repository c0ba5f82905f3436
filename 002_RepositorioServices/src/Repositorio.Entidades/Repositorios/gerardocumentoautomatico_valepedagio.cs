using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class gerardocumentoautomatico_valepedagio
    {
        [Key, Column(Order = 0)]
        public string grupo { get; set; }
        [Key, Column(Order = 1)]
        public bool? empresa { get; set; }
        [Key, Column(Order = 2)]
        public string filial { get; set; }
        [Key, Column(Order = 3)]
        public string unidade { get; set; }
        public int situacao { get; set; }
        public DateTime dtinc { get; set; }
        [NotMapped]
        public object diferenciadorsequencia { get; set; }
        public int sequenciadocumento { get; set; }
        [NotMapped]
        public object sequencia { get; set; }
        public int tentativatransmitir { get; set; }
    }
}

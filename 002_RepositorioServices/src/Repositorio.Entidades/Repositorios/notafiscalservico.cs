using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Repositorio.Entidades.Repositorios
{
    public class notafiscalservico
    {
        [Key, Column(Order = 0)]
        public bool? empresa { get; set; }
        [Key, Column(Order = 1)]
        public string filial { get; set; }
        [Key, Column(Order = 2)]
        public string unidade { get; set; }
        [Key, Column(Order = 3)]
        public int diferenciadornumero { get; set; }
        [Key, Column(Order = 4)]
        public int serie { get; set; }
        [Key, Column(Order = 5)]
        public int numero { get; set; }
        public int emissaoeletronica { get; set; }
        public long? codigousuario { get; set; }
        public string cnpjcpfcodigo { get; set; }
        [NotMapped]
        public object grupo { get; set; }
        public int? usuarioemissor { get; set; }
        public int situacaonfse { get; set; }
        public int qtdtentativatransmissao { get; set; }
    }
}

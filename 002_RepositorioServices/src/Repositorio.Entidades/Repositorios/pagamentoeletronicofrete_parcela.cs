using System.ComponentModel.DataAnnotations;

namespace Repositorio.Entidades.Repositorios
{
    public class pagamentoeletronicofrete_parcela
    {
        [Key]
        public int sequencia { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public string numerodocumentoorigem { get; set; }
        public string idparcelaadministradora { get; set; }
        public string protocolopagamento { get; set; }
    }
}

using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class envConsultarStatusParcela
    {
        public List<Parcela> parcelaN { get; set; }
        public Contratante contratante { get; set; }
        public Unidade unidade { get; set; }
        public long idCliente { get; set; }
        public Parcela parcela { get; set; }
    }
}

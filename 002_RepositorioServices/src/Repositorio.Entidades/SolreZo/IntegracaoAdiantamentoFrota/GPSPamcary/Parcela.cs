using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Parcela
    {
        public string numeroCliente { get; set; }
        public TipoEfetivacao efetivacaoTipo { get; set; }
        public decimal valor { get; set; }
        public DateTime? data { get; set; }
        public StatusParcela statusID { get; set; }
        public TipoParcela tipo { get; set; }
    }
}

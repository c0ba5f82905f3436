/*
 * Freight rule of an Extratta trip: advance fee, weight tolerance and per-tonne tariff as ints,
 * total freight as a decimal, and the shortage rule as text.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envViagemRegra
    {
        public long? idViagemRegra { get; set; }
        public int taxaAntecipacao { get; set; }
        public int toleranciaPeso { get; set; }
        public int tarifaTonelada { get; set; }
        public decimal totalFrete { get; set; }
        public string tipoQuebraMercadoria { get; set; }
    }
}

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Pedagio
    {
        public bool obterRota { get; set; }
        public PedagioSolucao solucao { get; set; }
        public string caminho { get; set; }
        public bool idaVolta { get; set; }
        public bool roteirizar { get; set; }
        public bool obterPraca { get; set; }
        public bool obterUF { get; set; }
        public StatusPedagio statusId { get; set; }
    }
}

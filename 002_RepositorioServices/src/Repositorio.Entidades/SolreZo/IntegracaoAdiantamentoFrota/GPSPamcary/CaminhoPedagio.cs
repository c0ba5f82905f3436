namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class CaminhoPedagio
    {
        public static string FAZER_A_MELHOR_ROTA { get; set; }
    }
}

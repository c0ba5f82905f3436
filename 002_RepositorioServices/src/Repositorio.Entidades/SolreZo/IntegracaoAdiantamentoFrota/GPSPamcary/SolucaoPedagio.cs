namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class SolucaoPedagio
    {
        public static long COMTAG { get; set; }
    }
}

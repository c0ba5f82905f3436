namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum StatusPedagio
    {
        Liberado = 0,
        Pendente = 1
    }
}

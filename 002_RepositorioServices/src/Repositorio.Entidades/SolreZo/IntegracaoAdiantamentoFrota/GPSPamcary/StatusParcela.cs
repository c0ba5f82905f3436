namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum StatusParcela
    {
        Cancelada = 0,
        Pago = 1
    }
}

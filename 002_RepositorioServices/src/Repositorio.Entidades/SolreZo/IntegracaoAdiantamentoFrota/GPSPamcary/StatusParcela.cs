/*
 * Instalment status codes with explicit numbers; an unset field holds 0, which is neither member.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum StatusParcela
    {
        Cancelada = 4,
        Pago = 3
    }
}

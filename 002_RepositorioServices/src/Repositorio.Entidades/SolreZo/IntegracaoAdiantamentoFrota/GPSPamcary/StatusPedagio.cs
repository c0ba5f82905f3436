/*
 * Toll status codes with explicit numbers; an unset field holds 0, which is neither member.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum StatusPedagio
    {
        Liberado = 2,
        Pendente = 1
    }
}

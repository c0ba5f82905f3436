/*
 * Instalment kind whose only member, Rota, is fixed at 1; an unset Parcela.tipo holds 0.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoParcela
    {
        Rota = 1
    }
}

/*
 * Calculation kinds: advance 0, complement 1, balance 2.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public enum TipoCalculo
    {
        Adiantamento = 0,
        ComplementoNormal = 1,
        Saldo = 2
    }
}

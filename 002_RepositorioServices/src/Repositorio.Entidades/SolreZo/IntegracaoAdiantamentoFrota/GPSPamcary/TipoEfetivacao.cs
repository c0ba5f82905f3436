/*
 * Instalment effect kind, with Pamcard fixed at 1; an unset Parcela.efetivacaoTipo holds 0.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoEfetivacao
    {
        Pamcard = 1
    }
}

/*
 * PESSOAFISICA is 1 and PESSOAJURIDICA is 2; an unset value is 0, which is neither.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoCadastro
    {
        PESSOAJURIDICA = 2,
        PESSOAFISICA = 1
    }
}

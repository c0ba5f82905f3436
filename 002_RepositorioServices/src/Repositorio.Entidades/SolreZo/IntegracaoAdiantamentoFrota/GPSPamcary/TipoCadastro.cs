namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoCadastro
    {
        PESSOAJURIDICA = 0,
        PESSOAFISICA = 1
    }
}

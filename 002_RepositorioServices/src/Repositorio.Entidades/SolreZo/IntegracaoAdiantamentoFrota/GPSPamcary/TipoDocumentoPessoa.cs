namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoDocumentoPessoa
    {
        EmPassaporte = 0,
        PessoaJuridica = 1,
        CPF = 2
    }
}

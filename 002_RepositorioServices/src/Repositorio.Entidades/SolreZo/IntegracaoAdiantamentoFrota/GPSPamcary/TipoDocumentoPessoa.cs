/*
 * Document kind codes with explicitly fixed numbers; 0, the unset value, is not one of the kinds.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public enum TipoDocumentoPessoa
    {
        EmPassaporte = 3,
        PessoaJuridica = 1,
        CPF = 2
    }
}

/*
 * Document kinds numbered 0 to 3, with CTe as the default.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public enum TipoDocumento
    {
        CTe = 0,
        NFe = 1,
        NFSe = 2,
        NFAvulsa = 3
    }
}

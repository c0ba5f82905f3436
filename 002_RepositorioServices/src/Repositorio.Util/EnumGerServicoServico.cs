/*
 * Service codes; only ImportacaoNFe, with value 5, is defined here.
 */
namespace Repositorio.Util
{
    public enum EnumGerServicoServico
    {
        ImportacaoNFe = 5
    }
}

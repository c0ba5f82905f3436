namespace Repositorio.Util
{
    public enum EnumGerServicoServico
    {
        ImportacaoNFe = 0
    }
}

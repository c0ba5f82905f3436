namespace Repositorio.Entidades
{
    public enum enuSituacaoEnvioArquivoECommerce
    {
        SemArquivoDigital = 0,
        Sucesso = 1
    }
}

namespace Repositorio.Services.WS.AvaWebRPT
{
    public enum enuSituacaoGeracaoArquivoECommerce
    {
        EmGeracao = 0,
        Sucesso = 1,
        SemMovimento = 2,
        Error = 3
    }
}

namespace Repositorio.Services.WS.AvaWebRPT
{
    public enum enuSituacaoProcessamento
    {
        Sucesso = 0
    }
}

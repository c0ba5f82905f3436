namespace Repositorio.Entidades.Arquivo
{
    public enum enuSituacaoEnvioWS
    {
        Sucesso = 0
    }
}

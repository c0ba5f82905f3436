namespace Repositorio.Services.WS.Averbacao
{
    public enum SituacaoEnvio
    {
        Item3 = 0,
        Item2 = 1
    }
}

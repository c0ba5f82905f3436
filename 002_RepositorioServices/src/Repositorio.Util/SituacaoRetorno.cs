namespace Repositorio.Util
{
    public enum SituacaoRetorno
    {
        SUCESSO = 0,
        Success = 1,
        Sucesso = 2,
        Ok = 3,
        OK = 4,
        Erro = 5
    }
}

/*
 * Call outcomes: every success spelling shares value 2; Erro is 5.
 */
namespace Repositorio.Util
{
    public enum SituacaoRetorno
    {
        Sucesso = 2,
        SUCESSO = Sucesso,
        Success = Sucesso,
        Ok = Sucesso,
        OK = Sucesso,
        Erro = 5
    }
}

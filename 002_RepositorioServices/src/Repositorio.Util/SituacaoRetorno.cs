namespace Repositorio.Util
{
    /// <summary>
    /// Situação da resposta de uma requisição REST (RestCliente); os nomes de sucesso são sinônimos.
    /// </summary>
    public enum SituacaoRetorno
    {
        SUCESSO = 0,
        Success = 0,
        Sucesso = 0,
        Ok = 0,
        OK = 0,
        Erro = 1
    }
}

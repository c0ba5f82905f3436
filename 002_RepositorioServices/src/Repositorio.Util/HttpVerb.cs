namespace Repositorio.Util
{
    /// <summary>
    /// Método HTTP da requisição do RestCliente.
    /// </summary>
    public enum HttpVerb
    {
        GET,
        POST
    }
}

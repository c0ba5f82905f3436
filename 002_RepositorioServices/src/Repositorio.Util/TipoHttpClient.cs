namespace Repositorio.Util
{
    /// <summary>
    /// Cliente HTTP do envio por web service (exportacaoarquivo.wstipoclient).
    /// </summary>
    public enum TipoHttpClient
    {
        HttpClient = 2
    }
}

namespace Repositorio.Util
{
    public enum TipoHttpClient
    {
        HttpClient = 0
    }
}

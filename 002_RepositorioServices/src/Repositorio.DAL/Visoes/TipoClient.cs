namespace Repositorio.DAL.Visoes
{
    public enum TipoClient
    {
        WebService = 0
    }
}

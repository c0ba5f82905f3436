namespace Repositorio.Entidades.Helpers.Enums
{
    public enum TipoDocumento
    {
        NFE = 0,
        CTE = 1,
        MDFE = 2
    }
}

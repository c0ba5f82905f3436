/*
 * The values are the numeric document model codes, so casting gives 55, 57 or 58.
 */
namespace Repositorio.Entidades.Helpers.Enums
{
    public enum TipoDocumento
    {
        NFE = 55,
        CTE = 57,
        MDFE = 58
    }
}

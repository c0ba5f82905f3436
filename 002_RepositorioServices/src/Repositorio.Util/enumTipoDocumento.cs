/*
 * Single member CTe at code 0, which is also the default value.
 */
namespace Repositorio.Util
{
    public enum enumTipoDocumento
    {
        CTe = 0
    }
}

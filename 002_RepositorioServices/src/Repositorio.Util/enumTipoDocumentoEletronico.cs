/*
 * Single member CTe at code 0, equal to the enum default value.
 */
namespace Repositorio.Util
{
    public enum enumTipoDocumentoEletronico
    {
        CTe = 0
    }
}

/*
 * Single member POST at code 0, the value of any unset field.
 */
namespace Repositorio.Util
{
    public enum TipoMetodoWebService
    {
        POST = 0
    }
}

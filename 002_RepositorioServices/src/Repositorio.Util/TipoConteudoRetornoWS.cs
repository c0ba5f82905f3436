/*
 * Single member Json at code 0, so an unset value equals Json.
 */
namespace Repositorio.Util
{
    public enum TipoConteudoRetornoWS
    {
        Json = 0
    }
}

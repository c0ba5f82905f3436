/*
 * Parameter kinds; Header (0) and HEADER (2) are separate values.
 */
namespace Repositorio.Util
{
    public enum TipoParametro
    {
        Header = 0,
        RequestBody = 1,
        HEADER = 2,
        ARQUIVO_BINARIO = 3
    }
}

namespace Repositorio.Util
{
    public class Transmitir
    {
    }
}

namespace Repositorio.Util
{
    public class PelvivioProc
    {
    }
}

namespace Repositorio.Services.AvaProc
{
    public class SiglaDocumento
    {
    }
}

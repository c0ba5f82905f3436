namespace Repositorio.Services.WS.Interno
{
    public class Certificado
    {
    }
}

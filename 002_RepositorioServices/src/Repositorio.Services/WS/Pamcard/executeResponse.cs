namespace Repositorio.Services.WS.Pamcard
{
    public class executeResponse
    {
    }
}

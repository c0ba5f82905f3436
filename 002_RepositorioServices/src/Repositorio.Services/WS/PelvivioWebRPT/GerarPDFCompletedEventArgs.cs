/*
 * Declares an empty class with no members, so instances carry no data.
 */
namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class GerarPDFCompletedEventArgs
    {
    }
}

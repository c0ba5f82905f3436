/*
 * Declares an empty class with no members, so instances carry no data.
 */
namespace Repositorio.Services.WS.Drateviovirtual2
{
    public class ExportXmlCompletedEventArgs
    {
    }
}

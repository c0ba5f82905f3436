/*
 * Declares a public class with no members, so instances carry no data.
 */
namespace Repositorio.Services.WS.Target
{
    public class LiberacaoCarga
    {
    }
}

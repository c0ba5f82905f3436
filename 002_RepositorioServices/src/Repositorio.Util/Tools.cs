/*
 * Empty public class with no members, state or behavior.
 */
namespace Repositorio.Util
{
    public class Tools
    {
    }
}

/*
 * Class with no members; an instance holds no state and does nothing.
 */
namespace Repositorio.Services.Common
{
    public class CommonServices
    {
    }
}

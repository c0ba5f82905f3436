/*
 * Empty class in the TaltaRix namespace that declares no members.
 */
namespace Repositorio.Services.TaltaRix
{
    public class Definitions
    {
    }
}

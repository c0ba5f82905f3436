/*
 * Document kinds with fixed stored codes: Manifesto is 23 and Afretamento is 24.
 */
namespace Repositorio.Entidades
{
    public enum enuCTRC
    {
        Manifesto = 23,
        Afretamento = 24
    }
}

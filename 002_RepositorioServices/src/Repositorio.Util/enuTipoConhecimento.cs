/*
 * Single member Manifesto fixed at code 23; no other codes are named.
 */
namespace Repositorio.Util
{
    public enum enuTipoConhecimento
    {
        Manifesto = 23
    }
}

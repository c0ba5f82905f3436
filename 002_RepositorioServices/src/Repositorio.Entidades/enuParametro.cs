/*
 * Parameter key enumeration; AverbarCTe is 0, which is also the type's default value.
 */
namespace Repositorio.Entidades
{
    public enum enuParametro
    {
        AverbarCTe = 0
    }
}

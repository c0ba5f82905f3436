/*
 * Single-member enumeration: Averbacao equals 0, the default value of the type.
 */
namespace Repositorio.Entidades
{
    public enum enuAverbacaoSeguro
    {
        Averbacao = 0
    }
}

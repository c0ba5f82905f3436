/*
 * Email priority; Normal is 0, the value any unset field of this type holds.
 */
namespace Repositorio.Entidades
{
    public enum enuPrioridadeEmail
    {
        Normal = 0
    }
}

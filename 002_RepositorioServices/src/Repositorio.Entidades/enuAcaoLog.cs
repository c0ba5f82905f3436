/*
 * Log action kind; its only member, Other, is 0, the type's default.
 */
namespace Repositorio.Entidades
{
    public enum enuAcaoLog
    {
        Other = 0
    }
}

/*
 * Two codes, Iniciado 1 and Concluido 2; zero has no named member.
 */
namespace Repositorio.Util
{
    public enum enumStatusEnm
    {
        Iniciado = 1,
        Concluido = 2
    }
}

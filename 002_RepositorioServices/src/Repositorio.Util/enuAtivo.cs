/*
 * Single member ativo with code 1; zero has no named member.
 */
namespace Repositorio.Util
{
    public enum enuAtivo
    {
        ativo = 1
    }
}

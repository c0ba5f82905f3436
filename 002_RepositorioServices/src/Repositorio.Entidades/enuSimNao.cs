/*
 * Yes/no enum with Sim = 1 and Nao = 2, so 0 matches neither.
 */
namespace Repositorio.Entidades
{
    public enum enuSimNao
    {
        Sim = 1,
        Nao = 2
    }
}

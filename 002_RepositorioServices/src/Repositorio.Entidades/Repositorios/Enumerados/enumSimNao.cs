/*
 * Because Sim is 0, an unset field of this type reads as Sim.
 */
namespace Repositorio.Entidades.Repositorios.Enumerados
{
    public enum enumSimNao
    {
        Sim = 0
    }
}

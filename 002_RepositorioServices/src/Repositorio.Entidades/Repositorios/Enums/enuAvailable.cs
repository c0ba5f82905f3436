/*
 * Only 1 is named here, so the default value 0 matches no member.
 */
namespace Repositorio.Entidades.Repositorios.Enums
{
    /// <summary>
    /// Disponível (1).
    /// </summary>
    public enum enuAvailable
    {
        Yes = 1
    }
}

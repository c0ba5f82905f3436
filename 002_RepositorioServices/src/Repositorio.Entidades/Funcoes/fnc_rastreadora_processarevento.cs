/*
 * Empty class with no members, so an instance carries no data.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_rastreadora_processarevento
    {
    }
}

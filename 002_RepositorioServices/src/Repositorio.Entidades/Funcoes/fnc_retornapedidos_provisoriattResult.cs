/*
 * Empty class with no members, so it carries no data.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_retornapedidos_provisoriattResult
    {
    }
}

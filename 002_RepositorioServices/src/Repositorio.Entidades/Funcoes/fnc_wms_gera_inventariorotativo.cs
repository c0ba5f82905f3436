/*
 * Empty class with no members, so it carries no data.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_wms_gera_inventariorotativo
    {
    }
}

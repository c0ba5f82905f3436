/*
 * Has no members, so it carries no data when used as a result.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_averbacaoseguro_incluir
    {
    }
}

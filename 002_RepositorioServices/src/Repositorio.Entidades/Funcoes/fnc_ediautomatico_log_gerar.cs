/*
 * Class with no members; it carries no data.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_ediautomatico_log_gerar
    {
    }
}

/*
 * Three folder-creation options, with the values 0, 1 and 2 when handled as integers.
 */
namespace Repositorio.Entidades.SolreZo.Arquivo
{
    public enum enumCriarPasta
    {
        POREMISSOR = 0,
        POREMITENTE = 1,
        POFATURA = 2
    }
}

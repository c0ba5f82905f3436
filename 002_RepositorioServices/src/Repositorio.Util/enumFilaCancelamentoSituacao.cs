/*
 * Three codes from 0 to 2, with Aberto as the default value.
 */
namespace Repositorio.Util
{
    public enum enumFilaCancelamentoSituacao
    {
        Aberto = 0,
        Cancelado = 1,
        Recusado = 2
    }
}

/*
 * Two operations, SolicitarSefaz as 0 and Download as 1.
 */
namespace Repositorio.Entidades.Maintenance
{
    public enum enuOperacaoEventoRegistrado
    {
        SolicitarSefaz = 0,
        Download = 1
    }
}

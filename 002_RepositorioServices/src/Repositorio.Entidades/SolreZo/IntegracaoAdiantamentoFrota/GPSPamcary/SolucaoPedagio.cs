/*
 * Toll solution id kept as a long constant, the same type as PedagioSolucao.id.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class SolucaoPedagio
    {
        public const long COMTAG = 2;
    }
}

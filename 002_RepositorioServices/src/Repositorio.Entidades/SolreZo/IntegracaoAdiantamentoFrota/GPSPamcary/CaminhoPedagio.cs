/*
 * Toll route option kept as a string constant, the same type as Pedagio.caminho.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class CaminhoPedagio
    {
        public const string FAZER_A_MELHOR_ROTA = "1";
    }
}

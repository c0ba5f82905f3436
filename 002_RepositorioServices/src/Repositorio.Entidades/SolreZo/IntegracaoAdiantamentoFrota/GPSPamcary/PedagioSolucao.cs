/*
 * Toll solution chosen for a Pamcard trip, identified by a long id such as SolucaoPedagio.COMTAG.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class PedagioSolucao
    {
        [AtributoCampoPEF(Nome = "id")]
        public long id { get; set; }
    }
}

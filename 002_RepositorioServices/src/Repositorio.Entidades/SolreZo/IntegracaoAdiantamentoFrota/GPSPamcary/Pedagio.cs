/*
 * Toll options for a Pamcard trip: flags asking for route, plazas and states, round-trip and
 * routing switches, the chosen solution, the route choice and the toll status.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Pedagio
    {
        [AtributoCampoPEF(Nome = "obter.rota")]
        public bool obterRota { get; set; }
        /// <summary>
        /// solucao wraps a long id, the same type as the SolucaoPedagio.COMTAG constant.
        /// </summary>
        [AtributoCampoPEF(Nome = "solucao")]
        public PedagioSolucao solucao { get; set; }
        [AtributoCampoPEF(Nome = "caminho")]
        public string caminho { get; set; }
        [AtributoCampoPEF(Nome = "idavolta")]
        public bool idaVolta { get; set; }
        [AtributoCampoPEF(Nome = "roteirizar")]
        public bool roteirizar { get; set; }
        [AtributoCampoPEF(Nome = "obter.praca")]
        public bool obterPraca { get; set; }
        [AtributoCampoPEF(Nome = "obter.uf")]
        public bool obterUF { get; set; }
        /// <summary>
        /// statusId is 0 when unset, which matches neither Liberado nor Pendente.
        /// </summary>
        [AtributoCampoPEF(Nome = "status.id")]
        public StatusPedagio statusId { get; set; }
    }
}

/*
 * One instalment of a Pamcard trip, with each property tagged with its Pamcard field name; valor
 * asks for two decimals, and data asks for a day/month/four-digit-year mask.
 */
using System;

namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary
{
    public class Parcela
    {
        [AtributoCampoPEF(Nome = "numero.cliente")]
        public string numeroCliente { get; set; }
        [AtributoCampoPEF(Nome = "efetivacao.tipo")]
        public TipoEfetivacao efetivacaoTipo { get; set; }
        [AtributoCampoPEF(Nome = "valor", Decimais = 2)]
        public decimal valor { get; set; }
        [AtributoCampoPEF(Nome = "data", Mascara = "dd/MM/yyyy")]
        public DateTime? data { get; set; }
        /// <summary>
        /// statusID and tipo are 0 when unset, which is not a named member of StatusParcela or
        /// TipoParcela.
        /// </summary>
        [AtributoCampoPEF(Nome = "status.id")]
        public StatusParcela statusID { get; set; }
        [AtributoCampoPEF(Nome = "tipo")]
        public TipoParcela tipo { get; set; }
    }
}

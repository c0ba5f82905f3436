/*
 * One instalment row of an advance payment, holding the calculation type, ids, value, optional due
 * date, settlement type, sequence, two statuses, company keys and the payable sequence.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_pef_adiantamento_frotapropria_select_parcelas
    {
        /// <summary>
        /// tipoCalculo uses an enum type from another namespace.
        /// </summary>
        public Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta.TipoCalculo tipoCalculo { get; set; }
        /// <summary>
        /// Both instalment ids are non-nullable longs, so they read 0 when unset.
        /// </summary>
        public long idParcelaPef { get; set; }
        public decimal valor { get; set; }
        public DateTime? dtVencimento { get; set; }
        public int tipoEfetivacaoParcela { get; set; }
        public int sequencialParcela { get; set; }
        /// <summary>
        /// The administrator's status is a plain string, while the internal status below uses a
        /// second enum from another namespace.
        /// </summary>
        public string situacaoPefAdministradora { get; set; }
        public Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.GPSPamcary.StatusParcela situacaoPefInterno { get; set; }
        public int grupo { get; set; }
        public int empresa { get; set; }
        public int filial { get; set; }
        public int unidade { get; set; }
        public int sequenciaContaaPagar { get; set; }
        public long idParcelaAdministradora { get; set; }
    }
}

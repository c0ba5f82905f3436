/*
 * One invoice item: a fiscal document (model, number, series, date, chaveCTe key) with its
 * transport, tax and referenced-document data, each held in its own DT_ProcessaFaturaDadosItens
 * type.
 */
using System;

namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaDadosItens
    {
        public string codTranspEmit { get; set; }
        public string modeloDocFiscal { get; set; }
        public long numeroDocFiscal { get; set; }
        public string serieDocFiscal { get; set; }
        public DateTime? dataDocFiscal { get; set; }
        public string chaveCTe { get; set; }
        public DT_ProcessaFaturaDadosItensTransporte transporte { get; set; }
        public DT_ProcessaFaturaDadosItensImpostos impostos { get; set; }
        public DT_ProcessaFaturaDadosItensDocFiscalRef[] docFiscalRef { get; set; }
    }
}

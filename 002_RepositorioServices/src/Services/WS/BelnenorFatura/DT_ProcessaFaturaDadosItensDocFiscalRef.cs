/*
 * A fiscal document referenced by an item: model, number, series (an int here, a string in items),
 * issue date and chaveNFeCTe key.
 */
using System;

namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaDadosItensDocFiscalRef
    {
        public string modelo { get; set; }
        public long numero { get; set; }
        public int serie { get; set; }
        public DateTime? dataEmissao { get; set; }
        public string chaveNFeCTe { get; set; }
    }
}

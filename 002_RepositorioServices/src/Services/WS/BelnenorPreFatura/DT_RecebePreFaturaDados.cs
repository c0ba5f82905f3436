/*
 * Shapes the pre-invoice reply: an optional dataPreFatura, a mensagem and an array of itens, each
 * with a fiscal document's series, number, date and chaveCTe, a transporte holding valorFrete, and
 * its docFiscalRef references. The DateTime? fields stay null when XmlSerializer finds no element
 * for them, while valorFrete, being a decimal, defaults to zero.
 */
using System;

namespace Services.WS.BelnenorPreFatura
{
    public class DT_RecebePreFaturaDados
    {
        public DateTime? dataPreFatura { get; set; }
        public DT_RecebePreFaturaDadosItens[] itens { get; set; }
        public string mensagem { get; set; }
    }

    public class DT_RecebePreFaturaDadosItens
    {
        public string serieDocFiscal { get; set; }
        public string numeroDocFiscal { get; set; }
        public DateTime? dataDocFiscal { get; set; }
        public string chaveCTe { get; set; }
        public DT_RecebePreFaturaDadosItensTransporte transporte { get; set; }
        public DT_RecebePreFaturaDadosItensDocFiscalRef[] docFiscalRef { get; set; }
    }

    public class DT_RecebePreFaturaDadosItensTransporte
    {
        public decimal valorFrete { get; set; }
    }

    public class DT_RecebePreFaturaDadosItensDocFiscalRef
    {
        public string serie { get; set; }
        public string numero { get; set; }
        public DateTime? dataEmissao { get; set; }
        public string chaveNFeCTe { get; set; }
    }
}

/*
 * Invoice header for the SOAP invoice service: pre-invoice and invoice numbers and dates, carrier
 * code and items; the nullable dates may stay unset.
 */
using System;

namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaDados
    {
        public long numeroPreFatura { get; set; }
        public DateTime? dataPreFatura { get; set; }
        public long numeroFatura { get; set; }
        public DateTime? dataVencFatura { get; set; }
        public DateTime? dataFatura { get; set; }
        public string codTranspMatriz { get; set; }
        public DT_ProcessaFaturaDadosItens[] itens { get; set; }
    }
}

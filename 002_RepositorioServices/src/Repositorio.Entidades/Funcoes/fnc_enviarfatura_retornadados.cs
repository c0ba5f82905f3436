/*
 * Data for sending an invoice. It holds the pre-invoice and invoice numbers and dates, carrier
 * codes, and the fiscal document's model, number, series, date and CT-e key. It also holds freight
 * figures and the rate, base and amount for ICMS, ICMS-ST, PIS, COFINS and ISS.
 */
using System;

namespace Repositorio.Entidades.Funcoes
{
    public class fnc_enviarfatura_retornadados
    {
        public long numeroPreFatura { get; set; }
        public DateTime? dataPreFatura { get; set; }
        public long numeroFatura { get; set; }
        public DateTime? dataVencFatura { get; set; }
        public DateTime? dataFatura { get; set; }
        public string codTranspMatriz { get; set; }
        public string codTranspEmit { get; set; }
        public string modeloDocFiscal { get; set; }
        public long numeroDocFiscal { get; set; }
        public string serieDocFiscal { get; set; }
        public DateTime? dataDocFiscal { get; set; }
        public string chaveCTe { get; set; }
        public string docTransporte { get; set; }
        public string difValorFrete { get; set; }
        public decimal valorFrete { get; set; }
        public decimal aliquotaICMS { get; set; }
        /// <summary>
        /// Tax bases and ivaICMSST are strings, while rates and amounts are decimal, so a base must
        /// be parsed before any arithmetic. Nothing here recomputes valorICMS from baseICMS and
        /// aliquotaICMS.
        /// </summary>
        public string baseICMS { get; set; }
        public decimal valorICMS { get; set; }
        public decimal aliquotaICMSST { get; set; }
        public string ivaICMSST { get; set; }
        public string baseICMSST { get; set; }
        public decimal valorICMSST { get; set; }
        public decimal aliquotaPIS { get; set; }
        public string basePIS { get; set; }
        public decimal valorPIS { get; set; }
        public decimal aliquotaCOFINS { get; set; }
        public string baseCOFINS { get; set; }
        public decimal valorCOFINS { get; set; }
        public decimal aliquotaISS { get; set; }
        public string baseISS { get; set; }
        public decimal valorISS { get; set; }
    }
}

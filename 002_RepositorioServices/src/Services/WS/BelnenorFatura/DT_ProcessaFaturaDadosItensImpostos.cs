/*
 * Tax data of an item, all as text: rate (aliquota), base and value for ICMS, ICMS ST (plus
 * ivaICMSST), PIS, COFINS and ISS. Because every field is a string, the number format is whatever
 * the caller writes.
 */
namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaDadosItensImpostos
    {
        public string aliquotaICMS { get; set; }
        public string baseICMS { get; set; }
        public string valorICMS { get; set; }
        public string aliquotaICMSST { get; set; }
        public string ivaICMSST { get; set; }
        public string baseICMSST { get; set; }
        public string valorICMSST { get; set; }
        public string aliquotaPIS { get; set; }
        public string basePIS { get; set; }
        public string valorPIS { get; set; }
        public string aliquotaCOFINS { get; set; }
        public string baseCOFINS { get; set; }
        public string valorCOFINS { get; set; }
        public string aliquotaISS { get; set; }
        public string baseISS { get; set; }
        public string valorISS { get; set; }
    }
}

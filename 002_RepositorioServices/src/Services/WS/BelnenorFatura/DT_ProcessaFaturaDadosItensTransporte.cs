/*
 * Transport data of an item: docTransporte, valorFrete and difValorFrete, all as text.
 */
namespace Services.WS.BelnenorFatura
{
    public class DT_ProcessaFaturaDadosItensTransporte
    {
        public string docTransporte { get; set; }
        public string difValorFrete { get; set; }
        public string valorFrete { get; set; }
    }
}

/*
 * IPVA installments for one renavam: five numbered quotas and two single-payment options, each
 * pairing a due date kept as text with a decimal amount.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retIpvaRenavamVencimento
    {
        public string Renavam { get; set; }
        public string Vencimento_Cota1 { get; set; }
        public decimal Cota1 { get; set; }
        public string Vencimento_Cota2 { get; set; }
        public decimal Cota2 { get; set; }
        public string Vencimento_Cota3 { get; set; }
        public decimal Cota3 { get; set; }
        public string Vencimento_Cota4 { get; set; }
        public decimal Cota4 { get; set; }
        public string Vencimento_Cota5 { get; set; }
        public decimal Cota5 { get; set; }
        /// <summary>
        /// Single payment with discount; the next pair holds the single payment without it.
        /// </summary>
        public string Vencimento_Cota_Unica_Desconto { get; set; }
        public decimal Cota_Unica_Desconto { get; set; }
        public string Vencimento_Cota_Unica_Sem_Desconto { get; set; }
        public decimal Cota_Unica_Sem_Desconto { get; set; }
    }
}

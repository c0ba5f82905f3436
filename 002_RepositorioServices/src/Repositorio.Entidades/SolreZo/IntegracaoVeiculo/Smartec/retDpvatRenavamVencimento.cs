/*
 * DPVAT data for one renavam: due date as text and amount as decimal.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec
{
    public class retDpvatRenavamVencimento
    {
        public string Renavam { get; set; }
        public string Vencimento_DPVAT { get; set; }
        public decimal Val_DPVAT { get; set; }
    }
}

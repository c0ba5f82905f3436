/*
 * Reply of the SolriRa risk-management send, close, status and cancel calls.
 */
namespace Services.WS.SolriRa
{
    public class RetornoWSDrateVio
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

/*
 * Reply of the SolriRa driver register, search and result calls.
 */
namespace Services.WS.SolriRa
{
    public class RetornoWSMotorista
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

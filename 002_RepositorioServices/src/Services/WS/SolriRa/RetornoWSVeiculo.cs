/*
 * Reply of the SolriRa vehicle and checklist calls: status code plus message.
 */
namespace Services.WS.SolriRa
{
    public class RetornoWSVeiculo
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

/*
 * Reply of SolriRa CadastrarRota: a SituacaoEnvio code and a message.
 */
namespace Services.WS.SolriRa
{
    public class RetornoWSRota
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

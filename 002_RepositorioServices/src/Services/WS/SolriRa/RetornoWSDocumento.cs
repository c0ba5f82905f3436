/*
 * Reply of both SolriRa download calls: a status code and a message.
 */
namespace Services.WS.SolriRa
{
    public class RetornoWSDocumento
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

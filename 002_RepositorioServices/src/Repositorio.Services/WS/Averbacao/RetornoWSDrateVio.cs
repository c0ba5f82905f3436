/*
 * Result of a send: a SituacaoEnvio value and the full message text.
 */
namespace Repositorio.Services.WS.Averbacao
{
    public class RetornoWSDrateVio
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

namespace Repositorio.Services.WS.Averbacao
{
    public class RetornoWSDrateVio
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public object MensagemCompleta { get; set; }
    }
}

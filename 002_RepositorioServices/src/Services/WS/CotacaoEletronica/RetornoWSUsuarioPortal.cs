namespace Services.WS.CotacaoEletronica
{
    public class RetornoWSUsuarioPortal
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

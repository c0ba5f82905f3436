namespace Services.WS.CotacaoEletronica
{
    public class RetornoWSCotacaoEletronico
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public object Mensagem { get; set; }
    }
}

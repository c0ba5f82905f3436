namespace Services.WS.SolriRa
{
    public class RetornoWSDrateVio
    {
        public object SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

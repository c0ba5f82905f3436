namespace Services.WS.ValePedagio
{
    public class RetornoValePedagio
    {
        public object SituacaoEnvio { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

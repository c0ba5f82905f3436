namespace Services.WS.ValePedagio
{
    public class RetornoValePedagioRecibo
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

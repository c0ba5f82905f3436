namespace Services.WS.ValePedagio
{
    public class RetornoWSTag
    {
        public bool Erro { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

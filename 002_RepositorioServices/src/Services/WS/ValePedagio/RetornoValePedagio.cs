namespace Services.WS.ValePedagio
{
    /// <summary>
    /// Retorno das operações do serviço IntegracaoValePedagio do EDIWS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoValePedagio
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

namespace Services.WS.ValePedagio
{
    /// <summary>
    /// Retorno do recibo de vale-pedágio (serviço IntegracaoValePedagio do EDIWS).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoValePedagioRecibo
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

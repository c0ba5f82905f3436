namespace Services.WS.ValePedagio
{
    /// <summary>
    /// Retorno das consultas de TAG de pedágio (serviço IntegracaoValePedagio do EDIWS).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoWSTag
    {
        public bool Erro { get; set; }
        public string MensagemCompleta { get; set; }
    }
}

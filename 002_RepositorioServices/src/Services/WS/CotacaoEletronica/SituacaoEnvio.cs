namespace Services.WS.CotacaoEletronica
{
    /// <summary>
    /// Situação do envio ao portal de cotação ("0" enviado, "2" erro).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public enum SituacaoEnvio
    {
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 0,
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1
    }
}

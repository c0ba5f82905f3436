namespace Services.WS.PEF
{
    /// <summary>
    /// Situação do envio à administradora ("0" enviado, "2" erro).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public enum SituacaoEnvio
    {
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 0,
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1,
        SOk = Item0
    }
}

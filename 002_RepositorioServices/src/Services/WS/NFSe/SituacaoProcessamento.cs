namespace Services.WS.NFSe
{
    /// <summary>
    /// Situação do processamento da chamada no EDIWS ("0" processada, "2" erro).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public enum SituacaoProcessamento
    {
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 0,
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1
    }
}

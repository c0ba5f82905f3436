namespace Services.WS.DMSe
{
    /// <summary>
    /// Situação do lote da DMS-e no EDIWS ("0" recebido/processado sem críticas, "5" erro ou críticas).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public enum SituacaoLoteDmse
    {
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5 = 0,
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1
    }
}

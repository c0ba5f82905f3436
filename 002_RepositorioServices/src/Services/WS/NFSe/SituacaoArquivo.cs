namespace Services.WS.NFSe
{
    /// <summary>
    /// Situação da NFS-e na prefeitura ("OK", "2" erro).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public enum SituacaoArquivo
    {
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 0,
        OK = 1
    }
}

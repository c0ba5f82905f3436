namespace Services.WS.DMSe
{
    /// <summary>
    /// Retorno das operações do serviço DMSe do EDIWS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoWSDMSe
    {
        public SituacaoLoteDmse SituacaoLoteDmse { get; set; }
        public string Mensagem { get; set; }
    }
}

namespace Services.WS.NFSe
{
    /// <summary>
    /// Retorno das operações do serviço NFSe do EDIWS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoNFSe
    {
        public SituacaoProcessamento SituacaoProcessamento { get; set; }
        public string Mensagem { get; set; }
        public SituacaoArquivo SituacaoNFSe { get; set; }
    }
}

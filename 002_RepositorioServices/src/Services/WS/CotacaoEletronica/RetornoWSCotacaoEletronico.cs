namespace Services.WS.CotacaoEletronica
{
    /// <summary>
    /// Retorno das operações de cotação e pedido do serviço CotacaoEletronica do EDIWS.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoWSCotacaoEletronico
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

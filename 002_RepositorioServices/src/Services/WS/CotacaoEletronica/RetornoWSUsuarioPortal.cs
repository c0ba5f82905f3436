namespace Services.WS.CotacaoEletronica
{
    /// <summary>
    /// Retorno do cadastro de usuário comprador no portal (serviço CotacaoEletronica do EDIWS).
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "DrateVio")]
    public class RetornoWSUsuarioPortal
    {
        public SituacaoEnvio SituacaoEnvio { get; set; }
        public string Mensagem { get; set; }
    }
}

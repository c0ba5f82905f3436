namespace Services.WS.Globus.Folha
{
    using System.Configuration;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <remarks>
    /// Cliente do serviço de integração da folha do Globus (BGM Rodotec): cadastro dos documentos de um funcionário,
    /// autenticado pelo cabeçalho AutenticacaoWebService (token, código curto e método). O endereço vem do appSettings
    /// Services_WS_Globus_Folha_IntegracaoFolha.
    /// </remarks>
    [WebServiceBinding(Name = "IntegracaoFolhaSoap", Namespace = "http://bgmrodotec.com.br/globus5/IntegracaoFolha")]
    public class IntegracaoFolha : SoapHttpClientProtocol
    {
        public AutenticacaoWebService AutenticacaoWebServiceValue { get; set; }

        public IntegracaoFolha()
        {
            Url = ConfigurationManager.AppSettings["Services_WS_Globus_Folha_IntegracaoFolha"];
        }

        [SoapHeader("AutenticacaoWebServiceValue")]
        [SoapDocumentMethod("http://bgmrodotec.com.br/globus5/IntegracaoFolha/IntegrarDocumentos", RequestNamespace = "http://bgmrodotec.com.br/globus5/IntegracaoFolha", ResponseNamespace = "http://bgmrodotec.com.br/globus5/IntegracaoFolha", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoVO IntegrarDocumentos(DocumentosVO pDocumentos)
        {
            object[] results = Invoke("IntegrarDocumentos", new object[] { pDocumentos });
            return (RetornoVO)results[0];
        }
    }
}

using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe
{
    /// <summary>
    /// Cliente SOAP do serviço WsConsultaDownloadMDFe.
    /// </summary>
    [WebServiceBinding(Name = "WsConsultaDownloadMDFeSoap", Namespace = "DrateVio")]
    public class WsConsultaDownloadMDFe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/consultaDocumento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object consultaDocumento(object pIdsessao, string pCnpjEmbarcador, string pDtConsulta, bool p4, bool pMDFeDownLoadXML_AnexarNFe, bool pMDFeDownLoadXML_AnexarNFe_)
        {
            object[] results = Invoke("consultaDocumento", new object[] { pIdsessao, pCnpjEmbarcador, pDtConsulta, p4, pMDFeDownLoadXML_AnexarNFe, pMDFeDownLoadXML_AnexarNFe_ });
            return (object)results[0];
        }

        [SoapDocumentMethod("DrateVio/obterResultadoConsulta", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object obterResultadoConsulta(object pIdsessao, object pCodigoRequisicaoConsulta)
        {
            object[] results = Invoke("obterResultadoConsulta", new object[] { pIdsessao, pCodigoRequisicaoConsulta });
            return (object)results[0];
        }

        [SoapDocumentMethod("DrateVio/realizarDownloadArquivos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaDownload realizarDownloadArquivos(object pIdsessao, int pCodigoArquivoCompactado)
        {
            object[] results = Invoke("realizarDownloadArquivos", new object[] { pIdsessao, pCodigoArquivoCompactado });
            return (respostaDownload)results[0];
        }
    }
}

using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe
{
    /// <summary>
    /// Cliente SOAP do serviço WsConsultaDownloadCTe.
    /// </summary>
    [WebServiceBinding(Name = "WsConsultaDownloadCTeSoap", Namespace = "DrateVio")]
    public class WsConsultaDownloadCTe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/consultaDocumento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaConsultaDocumento consultaDocumento(object pIdsessao, string pCnpjEmbarcador, string pDtConsulta, bool p4, bool pCTeDownLoadXML_AnexarNFe, bool pCTeDownLoadXML_AnexarNFe_)
        {
            object[] results = Invoke("consultaDocumento", new object[] { pIdsessao, pCnpjEmbarcador, pDtConsulta, p4, pCTeDownLoadXML_AnexarNFe, pCTeDownLoadXML_AnexarNFe_ });
            return (respostaConsultaDocumento)results[0];
        }

        [SoapDocumentMethod("DrateVio/obterResultadoConsulta", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaResultadoConsulta obterResultadoConsulta(object pIdsessao, object pCodigoRequisicaoConsulta)
        {
            object[] results = Invoke("obterResultadoConsulta", new object[] { pIdsessao, pCodigoRequisicaoConsulta });
            return (respostaResultadoConsulta)results[0];
        }

        [SoapDocumentMethod("DrateVio/realizarDownloadArquivos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaDownload realizarDownloadArquivos(object pIdsessao, int pCodigoArquivoCompactado)
        {
            object[] results = Invoke("realizarDownloadArquivos", new object[] { pIdsessao, pCodigoArquivoCompactado });
            return (respostaDownload)results[0];
        }
    }
}

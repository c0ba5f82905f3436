/*
 * SOAP client for three operations that each take a session id string as their first argument.
 * consultaDocumento sends the query filters and returns a respostaConsultaDocumento whose
 * codigoRequisicaoConsulta is a long, the same type that obterResultadoConsulta takes.
 * realizarDownloadArquivos takes an int file code and returns a respostaDownload. Every call is a
 * wrapped literal request in the DrateVio namespace, cast from Invoke's single result.
 */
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
        /// <summary>
        /// pDtConsulta is sent as a string exactly as given, so its format is up to the caller; the
        /// three flags go as true or false.
        /// </summary>
        [SoapDocumentMethod("DrateVio/consultaDocumento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaConsultaDocumento consultaDocumento(string pIdSessao, string pCnpjEmbarcador, string pDtConsulta, bool pSomenteDocumentoNaoConsultado, bool pAnexarNFe, bool pAnexarEventos)
        {
            object[] results = Invoke("consultaDocumento", new object[] { pIdSessao, pCnpjEmbarcador, pDtConsulta, pSomenteDocumentoNaoConsultado, pAnexarNFe, pAnexarEventos });
            return (respostaConsultaDocumento)results[0];
        }

        [SoapDocumentMethod("DrateVio/obterResultadoConsulta", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaResultadoConsulta obterResultadoConsulta(string pIdSessao, long pCodigoRequisicaoConsulta)
        {
            // pCodigoRequisicaoConsulta has the same long type as codigoRequisicaoConsulta in
            // consultaDocumento's reply.
            object[] results = Invoke("obterResultadoConsulta", new object[] { pIdSessao, pCodigoRequisicaoConsulta });
            return (respostaResultadoConsulta)results[0];
        }

        [SoapDocumentMethod("DrateVio/realizarDownloadArquivos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaDownload realizarDownloadArquivos(string pIdSessao, int pCodigoArquivoCompactado)
        {
            object[] results = Invoke("realizarDownloadArquivos", new object[] { pIdSessao, pCodigoArquivoCompactado });
            return (respostaDownload)results[0];
        }
    }
}

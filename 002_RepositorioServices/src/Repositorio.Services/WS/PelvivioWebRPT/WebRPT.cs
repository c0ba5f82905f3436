/*
 * Sends one SolicImp, a version and reports that each carry a connection and print items, to the
 * GerarPDF operation. It returns the RetSolicImp with the processing state and the generated
 * files.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Cliente SOAP do serviço WebRPT.
    /// </summary>
    [WebServiceBinding(Name = "WebRPTSoap", Namespace = "DrateVio")]
    public class WebRPT : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/GerarPDF", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetSolicImp GerarPDF(SolicImp pS)
        {
            object[] results = Invoke("GerarPDF", new object[] { pS });
            return (RetSolicImp)results[0];
        }
    }
}

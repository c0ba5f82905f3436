/*
 * Synchronous SOAP client whose one call, obtemEventos, sends pUsuariowebservice, pSenhawebservice
 * and pUltimoId and returns the reply as a raw string, leaving any parsing to the caller. Url is
 * never set in this class.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.FUSIONDMS
{
    /// <summary>
    /// Cliente SOAP do serviço FusiontrakWSService.
    /// </summary>
    [WebServiceBinding(Name = "FusiontrakWSServiceSoap", Namespace = "DrateVio")]
    public class FusiontrakWSService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/obtemEventos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string obtemEventos(string pUsuariowebservice, string pSenhawebservice, string pUltimoId)
        {
            object[] results = Invoke("obtemEventos", new object[] { pUsuariowebservice, pSenhawebservice, pUltimoId });
            return (string)results[0];
        }
    }
}

/*
 * Calls the GetCertificados operation of a SOAP service and returns the reply as an array of
 * Certificado records.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Interno
{
    /// <summary>
    /// Cliente SOAP do serviço Interno do EDIWS (DrateVio/EDIWS/Interno.asmx).
    /// </summary>
    [WebServiceBinding(Name = "InternoSoap", Namespace = "DrateVio")]
    public class Interno : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/GetCertificados", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Certificado[] GetCertificados()
        {
            // The operation takes no arguments, so an empty array is passed, and results[0] is the
            // deserialized Certificado[].
            object[] results = Invoke("GetCertificados", new object[0]);
            return (Certificado[])results[0];
        }
    }
}

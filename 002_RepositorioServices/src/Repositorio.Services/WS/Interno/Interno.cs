using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Interno
{
    /// <summary>
    /// Cliente SOAP do serviço Interno.
    /// </summary>
    [WebServiceBinding(Name = "InternoSoap", Namespace = "DrateVio")]
    public class Interno : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/GetCertificados", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public List<object> GetCertificados()
        {
            object[] results = Invoke("GetCertificados", new object[0]);
            return (List<object>)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}

using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Pamcard
{
    /// <summary>
    /// Cliente SOAP do serviço WSTransacional.
    /// </summary>
    [WebServiceBinding(Name = "WSTransacionalSoap", Namespace = "DrateVio")]
    public class WSTransacional : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/execute", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public executeResponse execute(execute pExecute)
        {
            object[] results = Invoke("execute", new object[] { pExecute });
            return (executeResponse)results[0];
        }
    }
}

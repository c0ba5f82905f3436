using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Pamcard
{
    /// <summary>
    /// Cliente SOAP do WSTransacional da Pamcard (JAX-WS, document/literal): uma operação execute que recebe o contexto
    /// (InsertTrip, UpdateParcelStatus, PayParcel, FindParcelStatus, ...) e os campos chave/valor, e devolve campos chave/valor.
    /// </summary>
    [WebServiceBinding(Name = "WSTransacionalServiceSoapBinding", Namespace = WSTransacional.Namespace)]
    public class WSTransacional : SoapHttpClientProtocol
    {
        public const string Namespace = "http://webservice.pamcard.jee.pamcard.com.br";

        [SoapDocumentMethod("", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("executeResponse", Namespace = Namespace)]
        public executeResponse execute([XmlElement("execute", Namespace = Namespace)] execute pExecute)
        {
            object[] results = Invoke("execute", new object[] { pExecute });
            return (executeResponse)results[0];
        }
    }
}

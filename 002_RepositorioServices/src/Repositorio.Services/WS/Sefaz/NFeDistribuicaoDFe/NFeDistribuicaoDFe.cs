using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Sefaz.NFeDistribuicaoDFe
{
    /// <summary>
    /// Cliente SOAP do serviço NFeDistribuicaoDFe.
    /// </summary>
    [WebServiceBinding(Name = "NFeDistribuicaoDFeSoap", Namespace = "DrateVio")]
    public class NFeDistribuicaoDFe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/nfeDistDFeInteresse", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object nfeDistDFeInteresse(System.Xml.XmlDocument pXML)
        {
            object[] results = Invoke("nfeDistDFeInteresse", new object[] { pXML });
            return (object)results[0];
        }
    }
}

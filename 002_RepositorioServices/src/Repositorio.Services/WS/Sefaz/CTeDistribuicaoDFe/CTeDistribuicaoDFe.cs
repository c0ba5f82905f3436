using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Sefaz.CTeDistribuicaoDFe
{
    /// <summary>
    /// Cliente SOAP do serviço CTeDistribuicaoDFe.
    /// </summary>
    [WebServiceBinding(Name = "CTeDistribuicaoDFeSoap", Namespace = "DrateVio")]
    public class CTeDistribuicaoDFe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/cteDistDFeInteresse", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object cteDistDFeInteresse(System.Xml.XmlDocument pXML)
        {
            object[] results = Invoke("cteDistDFeInteresse", new object[] { pXML });
            return (object)results[0];
        }
    }
}

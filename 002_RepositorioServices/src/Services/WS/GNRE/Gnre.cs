using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.GNRE
{
    /// <summary>
    /// Cliente SOAP do serviço Gnre.
    /// </summary>
    [WebServiceBinding(Name = "GnreSoap", Namespace = "DrateVio")]
    public class Gnre : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/ProcessarLoteGNRE", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ProcessarLoteGNRE(string pChaveAcessoWS, object pGrupo, object pEmpresa, string pUF, long pNumeroLote)
        {
            object[] results = Invoke("ProcessarLoteGNRE", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUF, pNumeroLote });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}

/*
 * Synchronous SOAP client with one call, ProcessarLoteGNRE, which sends pChaveAcessoWS, pGrupo,
 * pEmpresa, pUF and pNumeroLote through Invoke and casts the reply to RetornoWSDrateVio, whose
 * sucesso, mensagem and idsessao fields carry the outcome. Url is never set in this class.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.GNRE
{
    /// <summary>
    /// Cliente SOAP do serviço Gnre do EDIWS (DrateVio/EDIWS/Gnre.asmx): lotes de GNRE.
    /// </summary>
    [WebServiceBinding(Name = "GnreSoap", Namespace = "DrateVio")]
    public class Gnre : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/ProcessarLoteGNRE", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ProcessarLoteGNRE(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, long pNumeroLote)
        {
            object[] results = Invoke("ProcessarLoteGNRE", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUF, pNumeroLote });
            return (RetornoWSDrateVio)results[0];
        }
    }
}

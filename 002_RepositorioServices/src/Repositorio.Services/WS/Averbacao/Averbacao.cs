/*
 * Calls the Averbar operation of a SOAP document/literal service and returns its RetornoWSDrateVio
 * reply.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Averbacao
{
    /// <summary>
    /// Cliente SOAP do serviço Averbacao do EDIWS (DrateVio/EDIWS/Averbacao.asmx): averbação do seguro da carga.
    /// </summary>
    [WebServiceBinding(Name = "AverbacaoSoap", Namespace = "DrateVio")]
    public class Averbacao : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/Averbar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio Averbar(string pChaveAcessoWebServiceDocumentoEletronico, int pGrupo, int pEmpresa, long pSequencia)
        {
            // Invoke pairs this array with the parameters by position and names each element after
            // its parameter, so their order and names form the wire contract.
            object[] results = Invoke("Averbar", new object[] { pChaveAcessoWebServiceDocumentoEletronico, pGrupo, pEmpresa, pSequencia });
            return (RetornoWSDrateVio)results[0];
        }
    }
}

/*
 * SOAP client with one operation: autenticar sends a CNPJ and a password in a wrapped literal body
 * and casts the reply to respostaAutenticacao. Its idSessao field is a string, like the pIdSessao
 * arguments of WsConsultaDownloadMDFe.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Unidocs.Autenticacao
{
    /// <summary>
    /// Cliente SOAP do serviço WsAutenticacao.
    /// </summary>
    [WebServiceBinding(Name = "WsAutenticacaoSoap", Namespace = "DrateVio")]
    public class WsAutenticacao : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/autenticar", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public respostaAutenticacao autenticar(string pCnpj, string pSenha)
        {
            // The name string must equal the method name for Invoke.
            object[] results = Invoke("autenticar", new object[] { pCnpj, pSenha });
            return (respostaAutenticacao)results[0];
        }
    }
}

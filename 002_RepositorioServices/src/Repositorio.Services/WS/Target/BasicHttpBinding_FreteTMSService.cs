/*
 * SOAP client for three card-payment operations of FreteTMSService. The constructor stores the
 * endpoint URL. Each method then sends an AutenticacaoRequest plus its request object as a wrapped
 * literal body and casts the single reply object to the matching response type.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Repositorio.Services.WS.Target
{
    /// <summary>
    /// Cliente SOAP do FreteTMSService da Target (ws-tms-frete v2, basicHttpBinding): pagamentos avulsos em cartão.
    /// </summary>
    [WebServiceBinding(Name = "BasicHttpBinding_FreteTMSService", Namespace = BasicHttpBinding_FreteTMSService.Namespace)]
    public class BasicHttpBinding_FreteTMSService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used by the binding, by each SOAPAction prefix and by both namespace settings, so
        /// changing it moves every operation to the new namespace at once.
        /// </summary>
        public const string Namespace = "http://tmsfrete.v2.targetmp.com.br";

        public BasicHttpBinding_FreteTMSService(string pUrl)
        {
            Url = pUrl;
        }

        /// <summary>
        /// SOAPAction is this namespace plus /FreteTMSService/RealizarPagamentoAvulsoCartao; auth
        /// and request become the two child elements of the wrapper.
        /// </summary>
        [SoapDocumentMethod(Namespace + "/FreteTMSService/RealizarPagamentoAvulsoCartao", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PagamentoAvulsoCartaoResponse RealizarPagamentoAvulsoCartao(AutenticacaoRequest auth, PagamentoAvulsoCartaoRequest request)
        {
            // Invoke finds the method by this name string, so it must equal the C# method name.
            object[] results = Invoke("RealizarPagamentoAvulsoCartao", new object[] { auth, request });
            return (PagamentoAvulsoCartaoResponse)results[0];
        }

        [SoapDocumentMethod(Namespace + "/FreteTMSService/RealizarPagamentoAvulsoCartaoManualmente", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PagamentoAvulsoCartaoManualmenteResponse RealizarPagamentoAvulsoCartaoManualmente(AutenticacaoRequest auth, PagamentoAvulsoCartaoManualmenteRequest request)
        {
            // The argument order, auth then request, must match the parameter list.
            object[] results = Invoke("RealizarPagamentoAvulsoCartaoManualmente", new object[] { auth, request });
            return (PagamentoAvulsoCartaoManualmenteResponse)results[0];
        }

        [SoapDocumentMethod(Namespace + "/FreteTMSService/BuscarPagamentoAvulsoCartao", RequestNamespace = Namespace, ResponseNamespace = Namespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ResultadoPaginadoBuscaPagamentoAvulsoCartaoResponse BuscarPagamentoAvulsoCartao(AutenticacaoRequest auth, BuscaPagamentoAvulsoCartaoRequest request)
        {
            object[] results = Invoke("BuscarPagamentoAvulsoCartao", new object[] { auth, request });
            return (ResultadoPaginadoBuscaPagamentoAvulsoCartaoResponse)results[0];
        }
    }
}

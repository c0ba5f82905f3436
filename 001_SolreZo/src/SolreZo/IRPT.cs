/*
 * Declares a web HTTP WCF contract with two POST routes and one GET route. The POST routes read a
 * SolicitacaoImpressao from a bare JSON body: one returns a RetornoImpressao object, the other a
 * raw Stream. The GET route takes idRelatorio and idRevisaoRelatorio as path segments.
 */
using Repositorio.Entidades.SolreZo.RPT;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IRPT
    {
        [OperationContract(Name = "imprimir")]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "Imprimir")]
        RetornoImpressao imprimir(SolicitacaoImpressao solicitacaoImpressao);

        /// <summary>
        /// A GET request carries no body, so the RequestFormat setting has no effect on this route.
        /// </summary>
        [OperationContract(Name = "gravaParametros")]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "gravaParametros/{idRelatorio}/{idRevisaoRelatorio}")]
        RetornoImpressao gravaParametros(string idRelatorio, string idRevisaoRelatorio);

        /// <summary>
        /// Because the return type is Stream, WCF writes its bytes directly as the response body,
        /// and ResponseFormat does not apply to them.
        /// </summary>
        [OperationContract(Name = "download")]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "download")]
        System.IO.Stream download(SolicitacaoImpressao solicitacaoImpressao);
    }
}

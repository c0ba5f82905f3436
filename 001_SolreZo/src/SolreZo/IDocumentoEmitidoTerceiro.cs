/*
 * Declares the WCF REST contract for documents issued by third parties: two POST operations and
 * one GET query that returns retornoWs.
 */
using Repositorio.Entidades.SolreZo.DocumentoEmitidoTerceiro;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IDocumentoEmitidoTerceiro
    {
        /// <summary>
        /// No parameter receives the body, so WCF binds nothing from the posted XML to an argument.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Xml, UriTemplate = "ImportaDocumento")]
        void ImportaDocumento();

        /// <summary>
        /// With the Bare style, the JSON body is the DadosCancelamento object itself, not wrapped
        /// under the parameter name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, UriTemplate = "CancelaDocumento")]
        void CancelaDocumento(DadosCancelamento pDadosCancelamento);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Xml, UriTemplate = "consultaDocumento/{token}/{cnpjFilial}/{dataInicial}/{dataFinal}")]
        retornoWs consultaDocumento(string token, string cnpjFilial, string dataInicial, string dataFinal);
    }
}

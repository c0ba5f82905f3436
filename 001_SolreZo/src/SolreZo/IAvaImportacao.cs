/*
 * Declares a WCF REST contract that starts import jobs: generic and dynamic file imports, two
 * integration imports keyed by integration id, and occurrence, NotfisXML and PreFatura imports.
 * GET operations take every identifier as a string path segment, while the two POST operations
 * each take a single JSON body.
 */
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre;
using Repositorio.Entidades.Helpers.ImportacaoEDI;
using System.ServiceModel;
using System.ServiceModel.Web;
using RetornoWSNotfisXML = Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RetornoWS;
using RetornoWSOcorrencia = Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.RetornoWS;
using RetornoWSPreFatura = Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS;

namespace SolreZo
{
    [ServiceContract]
    public interface IAvaImportacao
    {
        /// <summary>
        /// Path segments bind by name: ExecutarGenerica/5/12/7 gives idImportacaoEdi "5",
        /// idArquivoBinario "12" and codigoUsuario "7".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ExecutarGenerica/{idImportacaoEdi}/{idArquivoBinario}/{codigoUsuario}")]
        RetornoProcessamentoArquivo ExecutarGenerica(string idImportacaoEdi, string idArquivoBinario, string codigoUsuario);

        /// <summary>
        /// With a Bare JSON body bound to a string, the request body must be one JSON string value
        /// rather than an object. ExecutarImportacaoPreFatura works the same way.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ExecutarImportacaoDinamica")]
        RetornoProcessamentoArquivo ExecutarImportacaoDinamica(string parameters);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "MercadoLivreImportarHU/{pIDIntegracaoMercadoLivre}")]
        retImportarHU MercadoLivreImportarHU(string pIDIntegracaoMercadoLivre);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "MercadoLivreImportarXML/{pIDIntegracaoMercadoLivre}/{pIDIntegracaoMercadoLivreDetalhe}")]
        retImportarXML MercadoLivreImportarXML(string pIDIntegracaoMercadoLivre, string pIDIntegracaoMercadoLivreDetalhe);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ExecutarImportacaoOcorrencia/{idImportacaoEdi}")]
        RetornoWSOcorrencia ExecutarImportacaoOcorrencia(string idImportacaoEdi);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ExecutarImportacaoNotfisXML/{idImportacaoEdi}")]
        RetornoWSNotfisXML ExecutarImportacaoNotfisXML(string idImportacaoEdi);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ExecutarImportacaoPreFatura")]
        RetornoWSPreFatura ExecutarImportacaoPreFatura(string parameters);
    }
}

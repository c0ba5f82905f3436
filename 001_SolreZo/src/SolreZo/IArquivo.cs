/*
 * Declares a WCF REST contract for file access: fetching stored binaries as raw streams, building
 * a downloadable package, and running storage validation, sync, deletion and permission steps by
 * identifier. Operations that return Stream send the bytes as the response body as they are, while
 * the others are serialized in the host's default format, since only the POST operation sets
 * ResponseFormat. Every operation except ValidarConfiguracaoArmazenamento is a GET whose arguments
 * come from the URL rather than a body.
 */
using Repositorio.Entidades.SolreZo.Arquivo;
using Repositorio.Entidades.SolreZo.Arquivo.Armazenamento;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace SolreZo
{
    [ServiceContract]
    public interface IArquivo
    {
        #region ExportaArquivo

        /// <summary>
        /// identificadorDownload is bound from the query string, not the path, so a request without
        /// it still matches this template and the method receives null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "/ExportaArquivo?identificadorDownload={identificadorDownload}")]
        Stream ExportaArquivo(string identificadorDownload);
        #endregion

        #region GerarArquivoDownloadSAC

        /// <summary>
        /// All eight path segments are required for the template to match. The flags arrive as
        /// strings because UriTemplate path variables can only bind to string parameters, so
        /// turning them into booleans is left to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "GerarArquivoDownloadSAC/{pIdSolicitacaoDownload}/{pCriarPasta}/{pIncluirXMLEmissao}/{pIncluirXMLCancelamento}/{pIncluirPDFEmissao}/{pIncluirPDFFatura}/{pMesclarPDFEmissao}/{pMesclarIncluirFatura}"
            )]
        RetGerarArquivoDownloadSAC GerarArquivoDownloadSAC(
             string pIdSolicitacaoDownload
            , string pCriarPasta
            , string pIncluirXMLEmissao
            , string pIncluirXMLCancelamento
            , string pIncluirPDFEmissao
            , string pIncluirPDFFatura
            , string pMesclarPDFEmissao
            , string pMesclarIncluirFatura);
        #endregion

        #region GetArquivoBinarioImagemMiniatura

        /// <summary>
        /// Width and height are path strings like the id:
        /// GetArquivoBinarioImagemMiniatura/10/200/150 binds pId "10", pWidth "200" and pHeight
        /// "150".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "GetArquivoBinarioImagemMiniatura/{pId}/{pWidth}/{pHeight}"
            )]
        Stream GetArquivoBinarioImagemMiniatura(string pId, string pWidth, string pHeight);
        #endregion

        #region GetArquivoBinario

        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "GetArquivoBinario/{pId}"
            )]
        Stream GetArquivoBinario(string pId);
        #endregion

        #region GetArquivoBinarioHeaderInfo

        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "GetArquivoBinarioHeaderInfo/{pId}/{pHeaderInfo}/{pContentType}"
            )]
        Stream GetArquivoBinarioHeaderInfo(string pId, string pHeaderInfo, string pContentType);
        #endregion

        #region ValidarConfiguracaoArmazenamento

        /// <summary>
        /// This is the only operation here that reads a JSON request body and declares JSON for the
        /// response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        BodyStyle = WebMessageBodyStyle.Bare,
        RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ValidarConfiguracaoArmazenamento")]
        ValidarConfiguracaoArmazenamentoResponse ValidarConfiguracaoArmazenamento(ValidarConfiguracaoArmazenamentoRequest pValidarConfiguracaoArmazenamentoRequest);
        #endregion

        #region SincronizarArmazenamento

        [OperationContract]
        [WebInvoke(Method = "GET",
             BodyStyle = WebMessageBodyStyle.Bare,
             UriTemplate = "SincronizarArmazenamento/{pId}"
             )]
        SincronizarArmazenamentoResponse SincronizarArmazenamento(string pId);
        #endregion

        #region ExcluirArquivoBinario

        [OperationContract]
        [WebInvoke(Method = "GET",
             BodyStyle = WebMessageBodyStyle.Bare,
             UriTemplate = "ExcluirArquivoBinario/{pId}"
             )]
        ExcluirArquivoBinarioResponse ExcluirArquivoBinario(string pId);
        #endregion

        #region AplicarPermissaoProprietario

        /// <summary>
        /// Returns the same response type as SincronizarArmazenamento rather than a type of its
        /// own.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "AplicarPermissaoProprietario/{pId}"
            )]
        SincronizarArmazenamentoResponse AplicarPermissaoProprietario(string pId);
        #endregion
    }
}

/*
 * Declares the IExportacao WCF REST contract, mixing JSON POST operations, whose single parameter
 * is the bare request body, with GET operations whose inputs come only from string path segments.
 */
using Repositorio.Entidades.SolreZo.Exportacao;
using Repositorio.Entidades.SolreZo.Exportacao.AconKN;
using Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IExportacao
    {
        #region  AconKN

        /// <summary>
        /// Because the body style is Bare, the client sends the RequestJson object itself as the
        /// JSON root, with no wrapper property.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "XmlAconKN")]
        RetornoWs XmlAconKN(RequestJson pRequestJson);

        #endregion

        #region AvaGNRE

        [OperationContract]
        [WebInvoke(Method = "POST",
          BodyStyle = WebMessageBodyStyle.Bare,
          RequestFormat = WebMessageFormat.Json,
          ResponseFormat = WebMessageFormat.Json,
          UriTemplate = "ExportarDocumentoGerarToken")]
        retExportarDocumentoGerarToken ExportarDocumentoGerarToken(envExportarDocumentoGerarToken pGerarToken);

        #endregion

        #region EnvioViagem

        /// <summary>
        /// Qualified so the return type is unambiguously the RetornoWS of the EnvioViagem
        /// namespace.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ExecutarEnvioViagem/{idIntegracaoViagem}")]
        Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.RetornoWS ExecutarEnvioViagem(string idIntegracaoViagem);

        #endregion

        #region GerarArquivoMenuEDIExportacaoDratevio

        /// <summary>
        /// A Stream return is sent as raw bytes rather than serialized, so the stream must stay
        /// readable until WCF writes the response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
           BodyStyle = WebMessageBodyStyle.Bare,
           UriTemplate = "/GerarArquivoMenuEDIExportacao/{pIdMenu}/{pGrupo}/{pEmpresa}/{pUsuario}")]
        Stream GerarArquivoMenuEDIExportacao(string pIdMenu, string pGrupo, string pEmpresa, string pUsuario);

        #endregion

        #region EnviarFatura

        /// <summary>
        /// Fully qualified because the EnviarFatura namespace is not imported.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "/ExecutarEnviarFatura/{pGrupo}/{pEmpresa}/{pFilial}/{pUnidade}/{pSequencia}")]
        Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura.RetornoWS ExecutarEnviarFatura(String pGrupo, String pEmpresa, String pFilial, String pUnidade, String pSequencia);

        #endregion
    }
}

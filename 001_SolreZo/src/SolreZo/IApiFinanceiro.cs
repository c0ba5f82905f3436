/*
 * Declares the financial REST contract: six GET operations whose path segments carry either an
 * invoice key or a boleto list filter, each answering a retornoWsFinanceiro as bare JSON. The
 * operations return Task<retornoWsFinanceiro>. The host's OperacaoAssincrona changes the described
 * return type to retornoWsFinanceiro, and its invoker reads the task's Result, so the reply is the
 * object itself and the request waits for the task.
 */
using Repositorio.Entidades.SolreZo.ApiFinanceiro;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace SolreZo
{
    /// <summary>
    /// Path variables in a UriTemplate bind only to string parameters, so every key arrives as text
    /// and the implementation converts it.
    /// </summary>
    [ServiceContract]
    public interface IApiFinanceiro
    {
        #region RegistraFaturaNoBanco

        /// <summary>
        /// Five segments: group, company, branch, unit and sequence. Baixar and the three Pix
        /// operations use the same key shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "RegistraFaturaNoBanco/{pcGrupo}/{pcEmpresa}/{pcFilial}/{pcUnidade}/{pcSequencia}")]
        Task<retornoWsFinanceiro> RegistraFaturaNoBanco(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia);
        #endregion

        #region ListaBoletos

        /// <summary>
        /// This is the only operation keyed by bank account instead of invoice: nine segments,
        /// ending with the situation indicator and the start date, all as text.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ListaBoletos/{pcGrupo}/{pcEmpresa}/{pcBanco}/{pcAgencia}/{pcConta}/{pcCodigocedente}/{pcModalidadecobranca}/{pcIndicadorSituacao}/{pcDataInicial}")]
        Task<retornoWsFinanceiro> ListaBoletos(string pcGrupo, string pcEmpresa, string pcBanco, string pcAgencia, string pcConta, string pcCodigocedente, string pcModalidadecobranca, string pcIndicadorSituacao, string pcDataInicial);
        #endregion

        #region Baixar

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "Baixar/{pcGrupo}/{pcEmpresa}/{pcFilial}/{pcUnidade}/{pcSequencia}")]
        Task<retornoWsFinanceiro> Baixar(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia);
        #endregion

        #region CancelarPix

        /// <summary>
        /// Cancelling, generating and querying Pix share one route shape and differ only in the
        /// first segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "CancelarPix/{pcGrupo}/{pcEmpresa}/{pcFilial}/{pcUnidade}/{pcSequencia}")]
        Task<retornoWsFinanceiro> CancelarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia);
        #endregion

        #region GerarPix

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "GerarPix/{pcGrupo}/{pcEmpresa}/{pcFilial}/{pcUnidade}/{pcSequencia}")]
        Task<retornoWsFinanceiro> GerarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia);
        #endregion

        #region ConsultarPix

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   ResponseFormat = WebMessageFormat.Json,
                   UriTemplate = "ConsultarPix/{pcGrupo}/{pcEmpresa}/{pcFilial}/{pcUnidade}/{pcSequencia}")]
        Task<retornoWsFinanceiro> ConsultarPix(string pcGrupo, string pcEmpresa, string pcFilial, string pcUnidade, string pcSequencia);
        #endregion
    }
}

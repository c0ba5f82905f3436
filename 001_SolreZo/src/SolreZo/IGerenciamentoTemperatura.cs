/*
 * Declares a WCF REST contract of three GET operations. Each takes one identifier from the URL
 * path and answers with a RetornoWS object, sent unwrapped because the body style is Bare.
 */
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IGerenciamentoTemperatura
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarTemperatura/{pIdGerenciamentoTemperatura}")]
        RetornoWS EnviarTemperatura(string pIdGerenciamentoTemperatura);
        /// <summary>
        /// Unlike the other two operations, this path binds an identifier named
        /// pIdGerenciadoraTemperatura rather than pIdGerenciamentoTemperatura.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ConsultarTemperaturas/{pIdGerenciadoraTemperatura}")]
        RetornoWS ConsultarTemperaturas(string pIdGerenciadoraTemperatura);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "AtualizarTemperatura/{pIdGerenciamentoTemperatura}")]
        RetornoWS AtualizarTemperatura(string pIdGerenciamentoTemperatura);
    }
}

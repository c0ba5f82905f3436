/*
 * Declares the WCF REST contract for own-fleet advance operations: sending, paying one, paying the
 * marked ones and checking status. All are GET calls whose path segments bind by name to string
 * parameters. Every call is scoped by grupo and empresa, and all but
 * EnviarAdiantamentoFrotaPropria also take filial and unidade.
 */
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IIntegracaoAdiantamentoFrota
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarAdiantamentoFrotaPropria/{grupo}/{empresa}/{sequenciaPEF}")]
        RetornoWSAdiantamentoFrota EnviarAdiantamentoFrotaPropria(string grupo, string empresa, string sequenciaPEF);
        /// <summary>
        /// The template variable usuariomark binds to usuarioMark because WCF matches template
        /// names without regard to case. This is the only operation here that returns a List rather
        /// than a single RetornoWSAdiantamentoFrota.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "PagarAdiantamentoFrotaPropriaMarcadas/{grupo}/{empresa}/{filial}/{unidade}/{usuariomark}")]
        List<RetornoWSAdiantamentoFrota> PagarAdiantamentoFrotaPropriaMarcadas(string grupo, string empresa, string filial, string unidade, string usuarioMark);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ConsultarSituacaoAdiantamentoFrotaPropria/{grupo}/{empresa}/{filial}/{unidade}/{sequenciaPEF}")]
        RetornoWSAdiantamentoFrota ConsultarSituacaoAdiantamentoFrotaPropria(string grupo, string empresa, string filial, string unidade, string sequenciaPEF);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "PagarAdiantamentoFrotaPropria/{grupo}/{empresa}/{filial}/{unidade}/{sequenciaPEF}")]
        RetornoWSAdiantamentoFrota PagarAdiantamentoFrotaPropria(string grupo, string empresa, string filial, string unidade, string sequenciaPEF);
    }
}

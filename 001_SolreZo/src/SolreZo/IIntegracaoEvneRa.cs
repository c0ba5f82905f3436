/*
 * Declares four WCF GET operations. Each takes one idIntegracao path segment and returns a
 * retornoWS, the lowercase type imported from the IntegracaoEvneRa entities namespace.
 */
using Repositorio.Entidades.SolreZo.IntegracaoEvneRa;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IIntegracaoEvneRa
    {
        /// <summary>
        /// WCF binds UriTemplate path segments only to string parameters, so callers that hold a
        /// numeric id pass its text form.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarColeta/{idIntegracao}")]
        retornoWS EnviarColeta(string idIntegracao);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarProgramacaoEmbarque/{idIntegracao}")]
        retornoWS EnviarProgramacaoEmbarque(string idIntegracao);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarCadastro/{idIntegracao}")]
        retornoWS EnviarCadastro(string idIntegracao);
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "EnviarVeiculo/{idIntegracao}")]
        retornoWS EnviarVeiculo(string idIntegracao);
    }
}

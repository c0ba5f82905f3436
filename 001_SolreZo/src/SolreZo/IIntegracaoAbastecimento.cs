/*
 * Exposes a single WCF GET endpoint that passes the idImportacaoEdi path segment to
 * ExecutarImportacao and returns its RetornoWS unwrapped.
 */
using Repositorio.Entidades.SolreZo.IntegracaoAbastecimento;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IIntegracaoAbastecimento
    {
        [OperationContract]
        [WebInvoke(Method = "GET",
        BodyStyle = WebMessageBodyStyle.Bare,
        UriTemplate = "ExecutarImportacao/{idImportacaoEdi}")]
        RetornoWS ExecutarImportacao(string idImportacaoEdi);
    }
}

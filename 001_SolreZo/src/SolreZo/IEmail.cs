/*
 * Declares a WCF REST contract with one POST operation that takes a MontaQuery object as the bare
 * JSON request body and returns MontaQueryRetorno as JSON.
 */
using Repositorio.Entidades.SolreZo.Email;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IEmail
    {
        [OperationContract]
        [WebInvoke(Method = "POST",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "/MontaQuery")]
        MontaQueryRetorno MontaQuery(MontaQuery query);
    }
}

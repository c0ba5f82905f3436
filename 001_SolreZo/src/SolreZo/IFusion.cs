/*
 * Declares the IFusion WCF REST contract of six GET operations. Each takes string path segments
 * bound by name and returns its own result type serialized unwrapped. Routes are addressed by an
 * id, a grupo/empresa pair plus a key, or the pair alone.
 */
using Services.WS.Fusion;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IFusion
    {
        /// <summary>
        /// Addressed by a single pID segment.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarEntrega/{pID}")]
        RetornoWSEnviarEntrega EnviarEntrega(string pID);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarCliente/{pGrupo}/{pEmpresa}/{pCnpjCpfCodigo}")]
        RetornoWSEnviarCliente EnviarCliente(string pGrupo, string pEmpresa, string pCnpjCpfCodigo);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarMotorista/{pGrupo}/{pEmpresa}/{pCnpjCpfCodigo}")]
        RetornoWSEnviarMotorista EnviarMotorista(string pGrupo, string pEmpresa, string pCnpjCpfCodigo);

        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "EnviarVeiculo/{pGrupo}/{pEmpresa}/{pPlaca}")]
        RetornoWSEnviarVeiculo EnviarVeiculo(string pGrupo, string pEmpresa, string pPlaca);

        /// <summary>
        /// Only grupo and empresa, with no further key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "BuscarCargas/{pGrupo}/{pEmpresa}")]
        RetornoWSBuscarCargas BuscarCargas(string pGrupo, string pEmpresa);

        /// <summary>
        /// Takes pIDCarga alone, with no grupo or empresa scope.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "ConfirmarUtilizacaoCarga/{pIDCarga}")]
        RetornoWSConfirmarUtilizacaoCarga ConfirmarUtilizacaoCarga(string pIDCarga);
    }
}

/*
 * Declares two WCF REST GET operations for DMSe batches that share the same route shape. The
 * segments are access key, group, company, state, document type and batch number, in that order,
 * each bound as a string. Both operations return RetornoWSDMSe.
 */
using Services.WS.DMSe;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SolreZo
{
    [ServiceContract]
    public interface IDMSe
    {
        #region Métodos Get

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "EnviarLoteDMSe/{chaveAcessoWS}/{pGrupo}/{pEmpresa}/{pUf}/{pTipodocumento}/{pNumerolote}")]
        RetornoWSDMSe EnviarLoteDMSe(string chaveAcessoWS, string pGrupo, string pEmpresa, string pUf, string pTipodocumento, string pNumerolote);

        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "ConsultarCriticaLoteDMSe/{chaveAcessoWS}/{pGrupo}/{pEmpresa}/{pUf}/{pTipodocumento}/{pNumerolote}")]
        RetornoWSDMSe ConsultarCriticaLoteDMSe(string chaveAcessoWS, string pGrupo, string pEmpresa, string pUf, string pTipodocumento, string pNumerolote);

        #endregion
    }
}

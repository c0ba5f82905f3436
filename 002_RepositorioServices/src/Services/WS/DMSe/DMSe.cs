using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.DMSe
{
    /// <summary>
    /// Cliente SOAP do serviço DMSe.
    /// </summary>
    [WebServiceBinding(Name = "DMSeSoap", Namespace = "DrateVio")]
    public class DMSe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/EnviarLoteDMSe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDMSe EnviarLoteDMSe(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote)
        {
            object[] results = Invoke("EnviarLoteDMSe", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUf, pTipodocumento, pNumerolote });
            return (RetornoWSDMSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConsultarCriticaLoteDMSe", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDMSe ConsultarCriticaLoteDMSe(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote)
        {
            object[] results = Invoke("ConsultarCriticaLoteDMSe", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUf, pTipodocumento, pNumerolote });
            return (RetornoWSDMSe)results[0];
        }

        [SoapDocumentMethod("DrateVio/Dispose", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Dispose()
        {
            Invoke("Dispose", new object[0]);
        }
    }
}

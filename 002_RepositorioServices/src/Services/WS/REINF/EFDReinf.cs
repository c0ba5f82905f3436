/*
 * Synchronous SOAP client for four EFD-Reinf operations, each sending pChaveAcessoWS, pGrupo and
 * pEmpresa first, then its own keys. ProcessaLoteReinf adds pUf, pTipoDocumento, pNumeroLote and
 * pCodigoUsuario; ProcessaDeclaracaoReinf and ConsultaRetornoFechamento add pIdDeclaracao and
 * pCodigoUsuario; ProcessaLotesPendentes adds nothing. Every call returns one RetornoWSDrateVio
 * cast from the first reply element, and Url is never set in this class.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.REINF
{
    /// <summary>
    /// Cliente SOAP do serviço EFDReinf do EDIWS (DrateVio/EDIWS/EFDReinf.asmx): lotes e declarações da EFD-Reinf.
    /// </summary>
    [WebServiceBinding(Name = "EFDReinfSoap", Namespace = "DrateVio")]
    public class EFDReinf : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/ProcessaLoteReinf", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ProcessaLoteReinf(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipoDocumento, long pNumeroLote, long pCodigoUsuario)
        {
            // Argument order in this array must follow the method's parameters, since Invoke
            // serializes them against that signature.
            object[] results = Invoke("ProcessaLoteReinf", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pUf, pTipoDocumento, pNumeroLote, pCodigoUsuario });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ProcessaDeclaracaoReinf", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ProcessaDeclaracaoReinf(string pChaveAcessoWS, int pGrupo, int pEmpresa, long pIdDeclaracao, long pCodigoUsuario)
        {
            object[] results = Invoke("ProcessaDeclaracaoReinf", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pIdDeclaracao, pCodigoUsuario });
            return (RetornoWSDrateVio)results[0];
        }

        /// <summary>
        /// Takes exactly the same arguments as ProcessaDeclaracaoReinf; only the operation name
        /// sent to Invoke tells the two apart.
        /// </summary>
        [SoapDocumentMethod("DrateVio/ConsultaRetornoFechamento", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ConsultaRetornoFechamento(string pChaveAcessoWS, int pGrupo, int pEmpresa, long pIdDeclaracao, long pCodigoUsuario)
        {
            object[] results = Invoke("ConsultaRetornoFechamento", new object[] { pChaveAcessoWS, pGrupo, pEmpresa, pIdDeclaracao, pCodigoUsuario });
            return (RetornoWSDrateVio)results[0];
        }

        [SoapDocumentMethod("DrateVio/ProcessaLotesPendentes", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSDrateVio ProcessaLotesPendentes(string pChaveAcessoWS, int pGrupo, int pEmpresa)
        {
            // Carries no lot or declaration id, only pChaveAcessoWS, pGrupo and pEmpresa.
            object[] results = Invoke("ProcessaLotesPendentes", new object[] { pChaveAcessoWS, pGrupo, pEmpresa });
            return (RetornoWSDrateVio)results[0];
        }
    }
}

/*
 * Synchronous SOAP client for six Fusion operations. Each method packs its arguments, in parameter
 * order, into an object array, calls the inherited Invoke with the operation name and casts the
 * first reply element to that operation's own RetornoWS type, each of which carries only erro and
 * mensagem. EnviarEntrega and ConfirmarUtilizacaoCarga take a single long id; the other four take
 * pGrupo and pEmpresa, with EnviarCliente, EnviarMotorista and EnviarVeiculo adding one string
 * key. No state is kept between calls, and Url is never assigned here.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.Fusion
{
    /// <summary>
    /// Cliente SOAP do serviço Fusion do EDIWS (DrateVio/EDIWS/Fusion.asmx): integração com a plataforma Fusion (entregas, cadastros e cargas).
    /// </summary>
    [WebServiceBinding(Name = "FusionSoap", Namespace = "DrateVio")]
    public class Fusion : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/EnviarEntrega", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSEnviarEntrega EnviarEntrega(long pID)
        {
            // Invoke finds the SOAP metadata by this string, so it must equal the method name;
            // renaming one without the other makes the call fail at run time.
            object[] results = Invoke("EnviarEntrega", new object[] { pID });
            // A SOAP fault surfaces as a SoapException thrown from Invoke, so erro and mensagem
            // only describe outcomes the service reports inside a normal reply.
            return (RetornoWSEnviarEntrega)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarCliente", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSEnviarCliente EnviarCliente(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            // With the wrapped literal style the parameter names become the request's element
            // names, so renaming pCnpjCpfCodigo changes the XML the service receives.
            object[] results = Invoke("EnviarCliente", new object[] { pGrupo, pEmpresa, pCnpjCpfCodigo });
            return (RetornoWSEnviarCliente)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarMotorista", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSEnviarMotorista EnviarMotorista(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            object[] results = Invoke("EnviarMotorista", new object[] { pGrupo, pEmpresa, pCnpjCpfCodigo });
            return (RetornoWSEnviarMotorista)results[0];
        }

        [SoapDocumentMethod("DrateVio/EnviarVeiculo", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSEnviarVeiculo EnviarVeiculo(int pGrupo, int pEmpresa, string pPlaca)
        {
            object[] results = Invoke("EnviarVeiculo", new object[] { pGrupo, pEmpresa, pPlaca });
            return (RetornoWSEnviarVeiculo)results[0];
        }

        /// <summary>
        /// RetornoWSBuscarCargas has just erro and mensagem, so this call yields a status, not a
        /// list of loads.
        /// </summary>
        [SoapDocumentMethod("DrateVio/BuscarCargas", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSBuscarCargas BuscarCargas(int pGrupo, int pEmpresa)
        {
            object[] results = Invoke("BuscarCargas", new object[] { pGrupo, pEmpresa });
            return (RetornoWSBuscarCargas)results[0];
        }

        [SoapDocumentMethod("DrateVio/ConfirmarUtilizacaoCarga", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoWSConfirmarUtilizacaoCarga ConfirmarUtilizacaoCarga(long pIDCarga)
        {
            object[] results = Invoke("ConfirmarUtilizacaoCarga", new object[] { pIDCarga });
            return (RetornoWSConfirmarUtilizacaoCarga)results[0];
        }
    }
}

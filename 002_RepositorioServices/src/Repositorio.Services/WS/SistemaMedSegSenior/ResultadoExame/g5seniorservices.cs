/*
 * Thin SOAP client for one synchronous operation: Resultados_3 posts the user, the password, the
 * encryption flag and a resultadosExamesResultados3In to the bound service and returns the reply
 * as resultadosExamesResultados3Out.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Repositorio.Services.WS.ConheceCargas;

namespace Repositorio.Services.WS.SistemaMedSegSenior.ResultadoExame
{
    /// <summary>
    /// Cliente SOAP do serviço de resultados de exames (síncrono) do Senior G5 (Medicina e Segurança).
    /// </summary>
    [WebServiceBinding(Name = "sm_Synccom_senior_g5_rh_sm_ResultadosExames", Namespace = "http://services.senior.com.br")]
    public class g5seniorservices : SoapHttpClientProtocol
    {
        /// <summary>
        /// An empty SOAPAction is sent, and with Wrapped style the four arguments become child
        /// elements of one Resultados_3 request element.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = "http://services.senior.com.br", ResponseNamespace = "http://services.senior.com.br", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public resultadosExamesResultados3Out Resultados_3(string user, string password, int encryption, resultadosExamesResultados3In parameters)
        {
            object[] results = Invoke("Resultados_3", new object[] { user, password, encryption, parameters });
            return (resultadosExamesResultados3Out)results[0];
        }
    }
}

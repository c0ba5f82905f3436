/*
 * Synchronous SOAP client whose one call, SI_ProcessaPreFaturaSync_OB, sends a
 * DT_EnviaParamPreFatura through the inherited Invoke and casts the reply's first element to an
 * array of DT_RecebePreFaturaDados. Url is never set in this class, so callers must assign it
 * before calling.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.BelnenorPreFatura
{
    /// <summary>
    /// Cliente SOAP do serviço SI_ProcessaPreFaturaSync_OBService.
    /// </summary>
    [WebServiceBinding(Name = "SI_ProcessaPreFaturaSync_OBServiceSoap", Namespace = "DrateVio")]
    public class SI_ProcessaPreFaturaSync_OBService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/SI_ProcessaPreFaturaSync_OB", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DT_RecebePreFaturaDados[] SI_ProcessaPreFaturaSync_OB(DT_EnviaParamPreFatura pEnvio)
        {
            object[] results = Invoke("SI_ProcessaPreFaturaSync_OB", new object[] { pEnvio });
            return (DT_RecebePreFaturaDados[])results[0];
        }
    }
}

/*
 * SOAP client for a single operation: SI_ProcessaFatura_Sync sends a DT_ProcessaFatura as
 * document/literal, wrapped in the "DrateVio" namespace, and reads back an array of
 * DT_ProcessaFaturaResponseDados. The endpoint is the inherited Url property, which the caller
 * sets before calling.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.BelnenorFatura
{
    /// <summary>
    /// Cliente SOAP do serviço SI_ProcessaFatura_SyncService.
    /// </summary>
    [WebServiceBinding(Name = "SI_ProcessaFatura_SyncServiceSoap", Namespace = "DrateVio")]
    public class SI_ProcessaFatura_SyncService : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/SI_ProcessaFatura_Sync", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DT_ProcessaFaturaResponseDados[] SI_ProcessaFatura_Sync(DT_ProcessaFatura pFatura_envio)
        {
            // Invoke serializes the argument under the operation name and returns the response
            // values; the first one is the result array.
            object[] results = Invoke("SI_ProcessaFatura_Sync", new object[] { pFatura_envio });
            return (DT_ProcessaFaturaResponseDados[])results[0];
        }
    }
}

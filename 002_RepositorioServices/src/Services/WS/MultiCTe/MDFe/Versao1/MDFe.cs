/*
 * Synchronous SOAP client for two calls. ObterProtocolos queries by pCnpj, pSenha, a start and end
 * date given as strings and a nullable pSituacao; ObterXML takes pCnpj, pSenha and an int array
 * pProtocolos. The dates travel as plain strings, so their format is whatever the caller builds.
 * Url is never assigned here.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.MultiCTe.MDFe.Versao1
{
    /// <summary>
    /// Cliente SOAP do serviço MDFe do MultiCTe (versão 1).
    /// </summary>
    [WebServiceBinding(Name = "MDFeSoap", Namespace = "DrateVio")]
    public class MDFe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/ObterProtocolos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoOfArrayOfintuHEDJ7Dj ObterProtocolos(string pCnpj, string pSenha, string pDataInicial, string pDataFinal, int? pSituacao)
        {
            // pSituacao is nullable, so null is a legal argument and is handed to Invoke as is.
            object[] results = Invoke("ObterProtocolos", new object[] { pCnpj, pSenha, pDataInicial, pDataFinal, pSituacao });
            return (RetornoOfArrayOfintuHEDJ7Dj)results[0];
        }

        [SoapDocumentMethod("DrateVio/ObterXML", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoOfArrayOfRetornoXMLuHEDJ7Dj ObterXML(string pCnpj, string pSenha, int[] pProtocolos)
        {
            // pProtocolos goes out as one array parameter; nothing here checks its length, so an
            // empty array is still sent.
            object[] results = Invoke("ObterXML", new object[] { pCnpj, pSenha, pProtocolos });
            return (RetornoOfArrayOfRetornoXMLuHEDJ7Dj)results[0];
        }
    }
}

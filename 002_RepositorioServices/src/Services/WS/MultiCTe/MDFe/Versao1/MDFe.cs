using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Services.WS.MultiCTe.MDFe.Versao1
{
    /// <summary>
    /// Cliente SOAP do serviço MDFe.
    /// </summary>
    [WebServiceBinding(Name = "MDFeSoap", Namespace = "DrateVio")]
    public class MDFe : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("DrateVio/ObterProtocolos", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RetornoOfArrayOfintuHEDJ7Dj ObterProtocolos(object pCnpj, string pSenha, string pDtConsulta, string pDtConsulta_, object p5)
        {
            object[] results = Invoke("ObterProtocolos", new object[] { pCnpj, pSenha, pDtConsulta, pDtConsulta_, p5 });
            return (RetornoOfArrayOfintuHEDJ7Dj)results[0];
        }

        [SoapDocumentMethod("DrateVio/ObterXML", RequestNamespace = "DrateVio", ResponseNamespace = "DrateVio", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object ObterXML(object pCnpj, string pSenha, int[] p3)
        {
            object[] results = Invoke("ObterXML", new object[] { pCnpj, pSenha, p3 });
            return (object)results[0];
        }
    }
}

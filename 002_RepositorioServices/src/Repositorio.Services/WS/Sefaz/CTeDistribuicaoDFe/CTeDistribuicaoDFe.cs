using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Sefaz.CTeDistribuicaoDFe
{
    /// <summary>
    /// Cliente SOAP do web service CTeDistribuicaoDFe da SEFAZ (Ambiente Nacional): distribuição dos documentos
    /// fiscais eletrônicos de interesse do CNPJ, a partir do último NSU recebido.
    /// </summary>
    [WebServiceBinding(Name = "CTeDistribuicaoDFeSoap", Namespace = "http://www.portalfiscal.inf.br/cte/wsdl/CTeDistribuicaoDFe")]
    public class CTeDistribuicaoDFe : SoapHttpClientProtocol
    {
        /// <summary>
        /// Envia o pedido (distDFeInt em cteDadosMsg) e devolve o retDistDFeInt da resposta.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/cte/wsdl/CTeDistribuicaoDFe/cteDistDFeInteresse", RequestNamespace = "http://www.portalfiscal.inf.br/cte/wsdl/CTeDistribuicaoDFe", ResponseNamespace = "http://www.portalfiscal.inf.br/cte/wsdl/CTeDistribuicaoDFe", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("cteDistDFeInteresseResult")]
        public XmlNode cteDistDFeInteresse(XmlNode cteDadosMsg)
        {
            object[] results = Invoke("cteDistDFeInteresse", new object[] { cteDadosMsg });
            return (XmlNode)results[0];
        }
    }
}

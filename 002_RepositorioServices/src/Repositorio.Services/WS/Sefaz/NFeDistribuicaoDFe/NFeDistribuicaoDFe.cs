using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Services.WS.Sefaz.NFeDistribuicaoDFe
{
    /// <summary>
    /// Cliente SOAP do web service NFeDistribuicaoDFe da SEFAZ (Ambiente Nacional): distribuição dos documentos
    /// fiscais eletrônicos de interesse do CNPJ, a partir do último NSU recebido.
    /// </summary>
    [WebServiceBinding(Name = "NFeDistribuicaoDFeSoap", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe")]
    public class NFeDistribuicaoDFe : SoapHttpClientProtocol
    {
        /// <summary>
        /// Envia o pedido (distDFeInt em nfeDadosMsg) e devolve o retDistDFeInt da resposta.
        /// </summary>
        [SoapDocumentMethod("http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe/nfeDistDFeInteresse", RequestNamespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe", ResponseNamespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("nfeDistDFeInteresseResult")]
        public XmlNode nfeDistDFeInteresse(XmlNode nfeDadosMsg)
        {
            object[] results = Invoke("nfeDistDFeInteresse", new object[] { nfeDadosMsg });
            return (XmlNode)results[0];
        }
    }
}

/*
 * Builds the two pieces of a CT-e situation query by access key: a SOAP 1.2 envelope template with
 * a {0} slot inside cteDadosMsg, kept with its content type, and the consSitCTe request document.
 */
using System.Xml;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Consulta da situação do CT-e 4.00 pela chave de acesso (consSitCTe) e o envelope SOAP do web service CTeConsultaV4.
    /// </summary>
    public class XmlConsultarDocumentoEletronico
    {
        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public XmlConsultarDocumentoEletronico(string pUF)
        {
            ContentType = "application/soap+xml";
            // The only brace pair in the template is {0}, so string.Format can fill it with the
            // request XML without any escaping.
            EnvelopeSoapWS = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">"
                + "<soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeConsultaV4\">{0}</cteDadosMsg></soap12:Body></soap12:Envelope>";
        }

        public XmlDocument GerarConsultaDocumentoEletronico(int pAmbiente, string pChaveAcessoDocumento, string pVersaoLayout)
        {
            XmlDocument documento = new XmlDocument();
            // Values are inserted as raw text, so a key containing '<' or '&' makes LoadXml throw
            // XmlException; an environment of 2 becomes <tpAmb>2</tpAmb>.
            documento.LoadXml(string.Format("<consSitCTe versao=\"{0}\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><tpAmb>{1}</tpAmb><xServ>CONSULTAR</xServ><chCTe>{2}</chCTe></consSitCTe>",
                pVersaoLayout, pAmbiente, pChaveAcessoDocumento));
            return documento;
        }
    }
}

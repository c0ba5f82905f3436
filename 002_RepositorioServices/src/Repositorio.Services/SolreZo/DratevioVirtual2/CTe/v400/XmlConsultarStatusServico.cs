/*
 * Same pattern for the CT-e service status query: a SOAP 1.2 envelope template with a {0} slot
 * inside cteDadosMsg, plus the consStatServCTe document built from environment, state code and
 * layout version.
 */
using System.Xml;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Consulta do status do serviço do CT-e 4.00 (consStatServCTe) e o envelope SOAP do web service CTeStatusServicoV4.
    /// </summary>
    public class XmlConsultarStatusServico
    {
        public string ContentType { get; set; }
        public string EnvelopeSoapWS { get; set; }

        public XmlConsultarStatusServico(string pUF)
        {
            ContentType = "application/soap+xml";
            EnvelopeSoapWS = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap12:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">"
                + "<soap12:Body><cteDadosMsg xmlns=\"http://www.portalfiscal.inf.br/cte/wsdl/CTeStatusServicoV4\">{0}</cteDadosMsg></soap12:Body></soap12:Envelope>";
        }

        public XmlDocument GerarConsultaStatusServico(int pAmbiente, string pUF, string pCodigoIBGEUF, string pVersaoLayout)
        {
            XmlDocument documento = new XmlDocument();
            // The state goes out as the code in pCodigoIBGEUF, inserted as raw text like the other
            // values, so a '<' or '&' in any of them makes LoadXml throw XmlException.
            documento.LoadXml(string.Format("<consStatServCTe versao=\"{0}\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><tpAmb>{1}</tpAmb><cUF>{2}</cUF><xServ>STATUS</xServ></consStatServCTe>",
                pVersaoLayout, pAmbiente, pCodigoIBGEUF));
            return documento;
        }
    }
}

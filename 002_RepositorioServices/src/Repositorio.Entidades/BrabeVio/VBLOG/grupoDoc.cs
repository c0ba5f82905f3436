using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Documento trocado com a VBLOG: o xml do CT-e ou da NF-e com o NSU, ou os retornos do upload.
    /// </summary>
    public class grupoDoc
    {
        public string NSU { get; set; }
        public string ProtAver { get; set; }
        public XmlDocument xXMLCTe { get; set; }
        public XmlDocument xXMLNFe { get; set; }
        [XmlElement("RetDoc")]
        public List<RetDoc> RetDoc { get; set; }
    }
}

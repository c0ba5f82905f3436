/*
 * Protocol details returned by SEFAZ. Dates, codes and numbers are kept as strings and are passed
 * through without parsing.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados do protocolo (infProt).
    /// </summary>
    public class TProtCTeInfProt
    {
        [XmlAttribute]
        public string Id { get; set; }
        public TAmb tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chCTe { get; set; }
        public string dhRecbto { get; set; }
        public string nProt { get; set; }
        /// <summary>
        /// DataType base64Binary makes XmlSerializer decode the element text from Base64 into these
        /// bytes, and encode them back when writing.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] digVal { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
    }
}

/*
 * The versao attribute and infProt block of a CT-e protocol.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Protocolo do CT-e (protCTe).
    /// </summary>
    public class TProtCTe
    {
        [XmlAttribute]
        public string versao { get; set; }
        /// <summary>
        /// Starts as an empty object, so it stays non-null when the XML lacks infProt.
        /// </summary>
        public TProtCTeInfProt infProt { get; set; } = new TProtCTeInfProt();
    }
}

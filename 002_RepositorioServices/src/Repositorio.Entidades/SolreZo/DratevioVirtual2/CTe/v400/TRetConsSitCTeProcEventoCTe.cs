/*
 * Pairs an event with its return and keeps both as raw XML elements instead of typed objects.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Evento do CT-e com o seu retorno (procEventoCTe).
    /// </summary>
    public class TRetConsSitCTeProcEventoCTe
    {
        [XmlAttribute]
        public string versao { get; set; }
        /// <summary>
        /// XmlAnyElement captures the eventoCTe element in the CT-e namespace as is, so callers
        /// parse it themselves.
        /// </summary>
        [XmlAnyElement("eventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public XmlElement Any { get; set; }
        /// <summary>
        /// Captures retEventoCTe in the same way, as a separate raw element.
        /// </summary>
        [XmlAnyElement("retEventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public XmlElement Any2 { get; set; }
    }
}

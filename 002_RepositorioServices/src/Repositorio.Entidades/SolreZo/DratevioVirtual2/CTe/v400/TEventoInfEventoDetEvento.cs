using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Detalhe do evento (detEvento): o XML do evento.
    /// </summary>
    public class TEventoInfEventoDetEvento
    {
        [XmlAttribute]
        public string versaoEvento { get; set; }
        [XmlAnyElement]
        public XmlElement Any { get; set; }
    }
}

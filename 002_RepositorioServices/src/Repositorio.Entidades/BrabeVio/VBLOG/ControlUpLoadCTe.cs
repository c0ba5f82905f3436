/*
 * Control block of recepDocSub; because of XmlElement, each grupoDoc is written directly under
 * Control with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class ControlUpLoadCTe
    {
        [XmlElement("grupoDoc")]
        public List<grupoDoc> grupoDoc { get; set; }
    }
}

/*
 * Upload request holding a versao attribute, the Autentic credentials and a ControlUpLoadCTe that
 * lists the grupoDoc entries. Serialize builds the recepDocSub XML through XmlVBLOG.Serializar.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class recepDocSub
    {
        [XmlAttribute]
        public string versao { get; set; }
        public Autentic Autentic { get; set; }
        public ControlUpLoadCTe Control { get; set; }

        public XmlDocument Serialize()
        {
            return XmlVBLOG.Serializar(this);
        }
    }
}

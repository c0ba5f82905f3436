/*
 * Same request shape as envDocSub, except that its Control is a ControlNFe carrying an NF-e key.
 * Serialize produces an envDocSubNFe root through XmlVBLOG.Serializar.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class envDocSubNFe
    {
        [XmlAttribute]
        public string versao { get; set; }
        public Autentic Autentic { get; set; }
        public ControlNFe Control { get; set; }

        public XmlDocument Serialize()
        {
            return XmlVBLOG.Serializar(this);
        }
    }
}

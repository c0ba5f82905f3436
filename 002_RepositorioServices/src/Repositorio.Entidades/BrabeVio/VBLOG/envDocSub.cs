/*
 * Request holding a versao attribute, the Autentic credentials and a Control with tpRet and NSU.
 * Serialize passes the whole object to XmlVBLOG.Serializar, so the root element is named
 * envDocSub.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    public class envDocSub
    {
        [XmlAttribute]
        public string versao { get; set; }
        public Autentic Autentic { get; set; }
        public Control Control { get; set; }

        public XmlDocument Serialize()
        {
            return XmlVBLOG.Serializar(this);
        }
    }
}

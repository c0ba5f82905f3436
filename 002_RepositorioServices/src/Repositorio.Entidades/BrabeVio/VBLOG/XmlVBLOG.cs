/*
 * Converts VBLOG message objects to and from XML with XmlSerializer. Serializar writes the
 * object's runtime type into a memory buffer as UTF-8, then loads that text into a new
 * XmlDocument. Desserializar reads an XML string back into the requested type. The request classes
 * call Serializar, and the return classes call Desserializar.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.BrabeVio.VBLOG
{
    /// <summary>
    /// Serialização das mensagens da VBLOG (xml em utf-8).
    /// </summary>
    public static class XmlVBLOG
    {
        public static XmlDocument Serializar(object pMensagem)
        {
            using (var fluxo = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark, so LoadXml gets no leading mark
                // character. A null message throws at GetType.
                new XmlSerializer(pMensagem.GetType()).Serialize(new StreamWriter(fluxo, new UTF8Encoding(false)), pMensagem);
                var documento = new XmlDocument();
                documento.LoadXml(Encoding.UTF8.GetString(fluxo.ToArray()));
                return documento;
            }
        }

        public static T Desserializar<T>(string pXml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(pXml));
        }
    }
}

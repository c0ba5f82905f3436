using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Util.Helpers
{
    public class Serializacao
    {
        /// <summary>
        /// Serializa o objeto em XML (XmlSerializer do seu tipo).
        /// </summary>
        public static XmlDocument Serialize(object pObjeto)
        {
            XmlDocument doc = new XmlDocument();
            using (XmlWriter escritor = doc.CreateNavigator().AppendChild())
            {
                new XmlSerializer(pObjeto.GetType()).Serialize(escritor, pObjeto);
            }
            return doc;
        }
    }
}

/*
 * Adds XML round-tripping to CT-e layout root classes, using XmlSerializer with the CT-e namespace
 * as the default. The self-referencing type parameter lets Deserialize return the concrete derived
 * class and lets Serialize write this instance as T.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Serialização dos elementos raiz do leiaute do CT-e no namespace do portal fiscal.
    /// </summary>
    public abstract class LeiauteCTe<T> where T : LeiauteCTe<T>
    {
        public const string NamespaceCTe = "http://www.portalfiscal.inf.br/cte";

        public string Serialize()
        {
            using (var memoria = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark, so the returned string does not
                // start with one.
                using (var escritor = XmlWriter.Create(memoria, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    new XmlSerializer(typeof(T), NamespaceCTe).Serialize(escritor, this);
                }
                // The writer's using block ends first, so all output is flushed into the stream
                // before ToArray.
                return Encoding.UTF8.GetString(memoria.ToArray());
            }
        }

        public static T Deserialize(string pXml)
        {
            using (var leitor = new StringReader(pXml))
            {
                return (T)new XmlSerializer(typeof(T), NamespaceCTe).Deserialize(leitor);
            }
        }
    }
}

using System.Xml;

namespace Repositorio.Util.Helpers
{
    public class Serializacao
    {
        /// <summary>
        /// Serializa o objeto em XML (XmlSerializer do seu tipo), como Repositorio.Util.Serializacao.
        /// </summary>
        public static XmlDocument Serialize(object pObjeto)
        {
            return Repositorio.Util.Serializacao.Serialize(pObjeto);
        }
    }
}

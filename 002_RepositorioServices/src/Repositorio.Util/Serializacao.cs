using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Util
{
    /// <summary>
    /// Serialização em XML dos envios e retornos dos web services, para gravar os arquivos trocados.
    /// </summary>
    public static class Serializacao
    {
        public static XmlDocument Serialize(object pObjeto)
        {
            var documento = new XmlDocument();
            using (var escritor = new StringWriter())
            {
                new XmlSerializer(pObjeto.GetType()).Serialize(escritor, pObjeto);
                documento.LoadXml(escritor.ToString());
            }
            return documento;
        }

        /// <summary>
        /// O XML do objeto com os textos de pAppendContentLate (por exemplo o certificado e a URL usados) em comentários no fim.
        /// </summary>
        public static XmlDocument Serialize(object pObjeto, string[] pAppendContentLate)
        {
            var documento = Serialize(pObjeto);
            foreach (string texto in pAppendContentLate)
            {
                documento.DocumentElement.AppendChild(documento.CreateComment(texto));
            }
            return documento;
        }
    }
}

namespace Repositorio.Util.Helpers
{
    public class Xml
    {
        /// <summary>
        /// Tira do XML as declarações xmlns:xsi e xmlns:xsd que o XmlSerializer acrescenta.
        /// </summary>
        public static string RemoveDefaultNamespaces(string pXml)
        {
            return System.Text.RegularExpressions.Regex.Replace(pXml, @"\s+xmlns:(xsi|xsd)=""[^""]*""", "");
        }
    }
}

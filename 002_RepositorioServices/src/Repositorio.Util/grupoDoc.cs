namespace Repositorio.Util
{
    public class grupoDoc
    {
        public System.Xml.XmlDocument xXMLCTe { get; set; }
    }
}

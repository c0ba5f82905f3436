using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    /// <summary>
    /// Um documento distribuído: o XML compactado (gzip) com o seu NSU e o nome do schema.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class retDistDFeIntLoteDistDFeIntDocZip
    {
        [XmlAttribute]
        public string NSU { get; set; }
        [XmlAttribute]
        public string schema { get; set; }
        [XmlText(DataType = "base64Binary")]
        public byte[] Value { get; set; }
    }
}

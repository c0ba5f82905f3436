using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    /// <summary>
    /// Pedido de distribuição de documentos fiscais eletrônicos (NF-e) de interesse de um CNPJ.
    /// </summary>
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe", IsNullable = false)]
    public class distDFeInt
    {
        [XmlElement(Order = 0)]
        public TAmb tpAmb { get; set; }
        [XmlElement(Order = 1)]
        public TCodUfIBGE cUFAutor { get; set; }
        /// <summary>
        /// CNPJ do interessado.
        /// </summary>
        [XmlElement("CNPJ", Order = 2)]
        public string Item { get; set; }
        /// <summary>
        /// Distribuição a partir do último NSU recebido.
        /// </summary>
        [XmlElement("distNSU", Order = 3)]
        public distDFeIntDistNSU Item1 { get; set; }
        [XmlAttribute]
        public TVerDistDFe versao { get; set; }

        /// <summary>
        /// XML do pedido, sem declaração.
        /// </summary>
        public string Serialize()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "http://www.portalfiscal.inf.br/nfe");
            using (var texto = new StringWriter())
            using (var escritor = XmlWriter.Create(texto, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(distDFeInt)).Serialize(escritor, this, namespaces);
                escritor.Flush();
                return texto.ToString();
            }
        }
    }
}

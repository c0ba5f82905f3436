using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    /// <summary>
    /// Versão do leiaute do pedido de distribuição.
    /// </summary>
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public enum TVerDistDFe
    {
        /// <summary>
        /// The XML value is "1.01"; the member name never appears in the document.
        /// </summary>
        [XmlEnum("1.01")]
        Item101
    }
}

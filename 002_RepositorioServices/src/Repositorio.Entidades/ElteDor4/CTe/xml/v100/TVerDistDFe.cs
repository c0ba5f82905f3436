using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.CTe.xml.v100
{
    /// <summary>
    /// Versão do leiaute do pedido de distribuição.
    /// </summary>
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/cte")]
    public enum TVerDistDFe
    {
        [XmlEnum("1.00")]
        Item100
    }
}

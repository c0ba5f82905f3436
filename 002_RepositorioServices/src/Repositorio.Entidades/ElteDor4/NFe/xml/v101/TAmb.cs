using System.Xml.Serialization;

namespace Repositorio.Entidades.ElteDor4.NFe.xml.v101
{
    /// <summary>
    /// Tipo de ambiente: 1 produção, 2 homologação.
    /// </summary>
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public enum TAmb
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2
    }
}

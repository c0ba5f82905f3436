using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS 00.
    /// </summary>
    public enum TImpICMS00CST
    {
        [XmlEnum("00")]
        Item00
    }
}

using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS 90.
    /// </summary>
    public enum TImpICMS90CST
    {
        [XmlEnum("90")]
        Item90
    }
}

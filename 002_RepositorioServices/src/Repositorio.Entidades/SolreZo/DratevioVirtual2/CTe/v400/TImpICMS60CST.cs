using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS 60.
    /// </summary>
    public enum TImpICMS60CST
    {
        [XmlEnum("60")]
        Item60
    }
}

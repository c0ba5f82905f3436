using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS 20.
    /// </summary>
    public enum TImpICMS20CST
    {
        [XmlEnum("20")]
        Item20
    }
}

using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modelo da nota fiscal em papel.
    /// </summary>
    public enum TModNF
    {
        [XmlEnum("01")]
        Item01,
        [XmlEnum("04")]
        Item04
    }
}

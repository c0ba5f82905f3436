/*
 * Lists the accepted tpEmis codes; each member serializes as its XmlEnum text, e.g. Item7 as 7,
 * and other text fails on read.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Forma de emissão do CT-e.
    /// </summary>
    public enum TCTeInfCteIdeTpEmis
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("3")]
        Item3,
        [XmlEnum("4")]
        Item4,
        [XmlEnum("5")]
        Item5,
        [XmlEnum("7")]
        Item7,
        [XmlEnum("8")]
        Item8
    }
}

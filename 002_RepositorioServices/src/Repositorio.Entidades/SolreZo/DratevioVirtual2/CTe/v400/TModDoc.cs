/*
 * Fiscal document model codes that the CT-e XML can carry. Each member's XmlEnum text, such as
 * "01" or "1B", is what XmlSerializer writes and reads instead of the member name, and an unlisted
 * code fails deserialization.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modelo de documento fiscal.
    /// </summary>
    public enum TModDoc
    {
        /// <summary>
        /// The member names are only C# identifiers, so renaming one leaves the XML unchanged.
        /// Members keep their default positions, so (int)Item57 is 29, not 57.
        /// </summary>
        [XmlEnum("01")]
        Item01,
        /// <summary>
        /// Codes that contain letters, like "1B" and "2D", cannot be numeric enum values, so every
        /// code is mapped as text.
        /// </summary>
        [XmlEnum("1B")]
        Item1B,
        [XmlEnum("02")]
        Item02,
        [XmlEnum("2D")]
        Item2D,
        [XmlEnum("2E")]
        Item2E,
        [XmlEnum("04")]
        Item04,
        [XmlEnum("06")]
        Item06,
        [XmlEnum("07")]
        Item07,
        [XmlEnum("08")]
        Item08,
        [XmlEnum("8B")]
        Item8B,
        [XmlEnum("09")]
        Item09,
        [XmlEnum("10")]
        Item10,
        [XmlEnum("11")]
        Item11,
        [XmlEnum("13")]
        Item13,
        [XmlEnum("14")]
        Item14,
        [XmlEnum("15")]
        Item15,
        [XmlEnum("16")]
        Item16,
        [XmlEnum("17")]
        Item17,
        [XmlEnum("18")]
        Item18,
        [XmlEnum("20")]
        Item20,
        [XmlEnum("21")]
        Item21,
        [XmlEnum("22")]
        Item22,
        [XmlEnum("23")]
        Item23,
        [XmlEnum("24")]
        Item24,
        [XmlEnum("25")]
        Item25,
        [XmlEnum("26")]
        Item26,
        [XmlEnum("27")]
        Item27,
        [XmlEnum("28")]
        Item28,
        [XmlEnum("55")]
        Item55,
        [XmlEnum("57")]
        Item57,
        [XmlEnum("60")]
        Item60,
        [XmlEnum("65")]
        Item65,
        [XmlEnum("67")]
        Item67
    }
}

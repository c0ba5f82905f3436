/*
 * Lists the paper document type codes 07 to 17; XmlEnum keeps the leading zero, so Item08 is
 * written as 08.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tipo do documento de transporte anterior em papel.
    /// </summary>
    public enum TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPapTpDoc
    {
        /// <summary>
        /// As the first member this is also the default, so an unset tpDoc is written as 07.
        /// </summary>
        [XmlEnum("07")]
        Item07,
        [XmlEnum("08")]
        Item08,
        [XmlEnum("09")]
        Item09,
        [XmlEnum("10")]
        Item10,
        [XmlEnum("11")]
        Item11,
        [XmlEnum("12")]
        Item12,
        [XmlEnum("13")]
        Item13,
        [XmlEnum("14")]
        Item14,
        [XmlEnum("15")]
        Item15,
        [XmlEnum("16")]
        Item16,
        [XmlEnum("17")]
        Item17
    }
}

/*
 * Lists the infOutros document type codes; each member writes its two-digit XmlEnum text, so
 * Item00 becomes 00, the default for an unset value.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tipo de outro documento originário.
    /// </summary>
    public enum TCTeInfCteInfCTeNormInfDocInfOutrosTpDoc
    {
        [XmlEnum("00")]
        Item00,
        [XmlEnum("10")]
        Item10,
        [XmlEnum("59")]
        Item59,
        [XmlEnum("65")]
        Item65,
        [XmlEnum("99")]
        Item99
    }
}

/*
 * Defines the single toma4 code, serialized as the text 4.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tomador: outros.
    /// </summary>
    public enum TCTeInfCteIdeToma4Toma
    {
        [XmlEnum("4")]
        Item4
    }
}

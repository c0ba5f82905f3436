/*
 * Emission process codes. XmlSerializer writes only "0" or "3" and rejects any other code.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Processo de emissão.
    /// </summary>
    public enum TProcEmi
    {
        [XmlEnum("0")]
        Item0,
        [XmlEnum("3")]
        Item3
    }
}

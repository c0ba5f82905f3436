using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Modelo do documento: 57 CT-e, 67 CT-e OS.
    /// </summary>
    public enum TModCT
    {
        [XmlEnum("57")]
        Item57,
        [XmlEnum("67")]
        Item67
    }
}

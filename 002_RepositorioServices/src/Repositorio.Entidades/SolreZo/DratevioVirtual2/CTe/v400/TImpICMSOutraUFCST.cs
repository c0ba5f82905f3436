using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS devido à UF de origem diferente da do emitente.
    /// </summary>
    public enum TImpICMSOutraUFCST
    {
        [XmlEnum("90")]
        Item90
    }
}

using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CST do ICMS isento, não tributado ou diferido.
    /// </summary>
    public enum TImpICMS45CST
    {
        [XmlEnum("40")]
        Item40,
        [XmlEnum("41")]
        Item41,
        [XmlEnum("51")]
        Item51
    }
}

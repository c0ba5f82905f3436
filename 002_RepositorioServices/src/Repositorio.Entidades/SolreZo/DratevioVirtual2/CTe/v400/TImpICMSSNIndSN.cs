using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Indicador do Simples Nacional.
    /// </summary>
    public enum TImpICMSSNIndSN
    {
        [XmlEnum("1")]
        Item1
    }
}

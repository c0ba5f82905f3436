using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Indicador da IE do tomador.
    /// </summary>
    public enum TCTeInfCteIdeIndIEToma
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2,
        [XmlEnum("9")]
        Item9
    }
}

using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Indicador de CT-e globalizado.
    /// </summary>
    public enum TCTeInfCteIdeIndGlobalizado
    {
        [XmlEnum("1")]
        Item1
    }
}

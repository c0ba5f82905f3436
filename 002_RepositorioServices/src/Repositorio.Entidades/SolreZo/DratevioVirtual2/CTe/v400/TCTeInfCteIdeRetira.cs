using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Recebedor retira no aeroporto, filial, porto ou estação.
    /// </summary>
    public enum TCTeInfCteIdeRetira
    {
        [XmlEnum("0")]
        Item0,
        [XmlEnum("1")]
        Item1
    }
}

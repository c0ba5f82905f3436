/*
 * XmlSerializer writes and reads these members as the text '1' and '2', not as their member names.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Ambiente: 1 produção, 2 homologação.
    /// </summary>
    public enum TAmb
    {
        [XmlEnum("1")]
        Item1,
        [XmlEnum("2")]
        Item2
    }
}

/*
 * Maps an eventoCTe document: a versao attribute over the infEvento data, with the root element
 * named eventoCTe.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Evento do CT-e (eventoCTe).
    /// </summary>
    [XmlRoot("eventoCTe")]
    public class TEvento : LeiauteCTe<TEvento>
    {
        [XmlAttribute]
        public string versao { get; set; }
        public TEventoInfEvento infEvento { get; set; }
    }
}

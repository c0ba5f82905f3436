using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Retorno do evento do CT-e (retEventoCTe).
    /// </summary>
    [XmlRoot("retEventoCTe")]
    public class TRetEvento : LeiauteCTe<TRetEvento>
    {
        [XmlAttribute]
        public string versao { get; set; }
        public TRetEventoInfEvento infEvento { get; set; }
    }
}

/*
 * Data returned by SEFAZ for a CT-e event. Every field except tpAmb is a string.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados do retorno do evento (infEvento).
    /// </summary>
    public class TRetEventoInfEvento
    {
        [XmlAttribute]
        public string Id { get; set; }
        public TAmb tpAmb { get; set; }
        public string verAplic { get; set; }
        public string cOrgao { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chCTe { get; set; }
        /// <summary>
        /// Holds the event code as text, such as "110111", which matches a
        /// TipoEventoDocumentoEletronico value once parsed.
        /// </summary>
        public string tpEvento { get; set; }
        public string xEvento { get; set; }
        public string nSeqEvento { get; set; }
        /// <summary>
        /// Kept as the raw string, so no date parsing or time zone conversion happens on reading.
        /// </summary>
        public string dhRegEvento { get; set; }
        public string nProt { get; set; }
    }
}

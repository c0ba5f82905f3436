/*
 * Maps infEvento: an Id attribute and elements for cOrgao, tpAmb, CNPJ, chCTe, dhEvento, tpEvento,
 * nSeqEvento and the detEvento payload.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados do evento (infEvento).
    /// </summary>
    public class TEventoInfEvento
    {
        [XmlAttribute]
        public string Id { get; set; }
        public string cOrgao { get; set; }
        public TAmb tpAmb { get; set; }
        public string CNPJ { get; set; }
        public string chCTe { get; set; }
        public string dhEvento { get; set; }
        /// <summary>
        /// tpEvento and nSeqEvento are strings, so codes keep any leading zeros the caller
        /// supplies.
        /// </summary>
        public string tpEvento { get; set; }
        public string nSeqEvento { get; set; }
        public TEventoInfEventoDetEvento detEvento { get; set; }
    }
}

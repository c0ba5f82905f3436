/*
 * Cancellation reply data. Its receipt date is a DateTime, paired with a Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados do cancelamento (infCanc).
    /// </summary>
    public class TRetCancCTeInfCanc
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chCTe { get; set; }
        public DateTime dhRecbto { get; set; }
        /// <summary>
        /// This follows the XmlSerializer Specified pattern: dhRecbto is written only when this
        /// flag is true, and reading sets the flag when the element is present.
        /// </summary>
        [XmlIgnore]
        public bool dhRecbtoSpecified { get; set; }
        public string nProt { get; set; }
    }
}

/*
 * Maps infCarga: vCarga, proPred, the quantity list and vCargaAverb, with amounts as
 * caller-formatted strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Informações da carga (infCarga).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCarga
    {
        public string vCarga { get; set; }
        public string proPred { get; set; }
        /// <summary>
        /// One infQ element per entry, with no wrapper.
        /// </summary>
        [XmlElement("infQ")]
        public List<TCTeInfCteInfCTeNormInfCargaInfQ> infQ { get; set; }
        public string vCargaAverb { get; set; }
    }
}

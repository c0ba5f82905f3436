/*
 * Maps the cobr billing group.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados da cobrança (cobr).
    /// </summary>
    public class TCTeInfCteInfCTeNormCobr
    {
        public object fat { get; set; }
        /// <summary>
        /// Starts as an empty list so callers can add entries directly; an empty list writes no dup
        /// elements.
        /// </summary>
        [XmlElement("dup")]
        public List<TCTeInfCteInfCTeNormCobrDup> dup { get; set; } = new List<TCTeInfCteInfCTeNormCobrDup>();
    }
}

/*
 * Maps one emiDocAnt issuer of prior transport documents, with its identifiers and repeated
 * idDocAnt groups.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Emissor de documentos de transporte anteriores (emiDocAnt).
    /// </summary>
    public class TCTeInfCteInfCTeNormEmiDocAnt
    {
        /// <summary>
        /// Only CNPJ is mapped here, so a non-null Item is written as a CNPJ element.
        /// </summary>
        [XmlElement("CNPJ")]
        public string Item { get; set; }
        public string IE { get; set; }
        public TUf UF { get; set; }
        public string xNome { get; set; }
        [XmlElement("idDocAnt")]
        public List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> idDocAnt { get; set; }
    }
}

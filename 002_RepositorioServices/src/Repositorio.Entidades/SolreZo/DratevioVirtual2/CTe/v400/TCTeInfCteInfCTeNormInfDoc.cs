/*
 * Maps infDoc, the originating documents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Documentos originários (infDoc).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfDoc
    {
        /// <summary>
        /// Each entry's type picks infNF, infNFe or infOutros; the list starts empty and an entry
        /// of any other type fails at serialization.
        /// </summary>
        [XmlElement("infNF", typeof(TCTeInfCteInfCTeNormInfDocInfNF))]
        [XmlElement("infNFe", typeof(TCTeInfCteInfCTeNormInfDocInfNFe))]
        [XmlElement("infOutros", typeof(TCTeInfCteInfCTeNormInfDocInfOutros))]
        public List<object> Items { get; set; } = new List<object>();
    }
}

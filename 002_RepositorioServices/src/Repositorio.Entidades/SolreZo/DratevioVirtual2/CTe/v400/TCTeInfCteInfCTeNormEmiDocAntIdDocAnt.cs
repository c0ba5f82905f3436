/*
 * Maps one idDocAnt group of prior documents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Documentos de transporte anteriores (idDocAnt).
    /// </summary>
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAnt
    {
        /// <summary>
        /// Each entry's runtime type picks its element, idDocAntPap or idDocAntEle, and the list
        /// order is kept in the output.
        /// </summary>
        [XmlElement("idDocAntPap", typeof(TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntPap))]
        [XmlElement("idDocAntEle", typeof(TCTeInfCteInfCTeNormEmiDocAntIdDocAntIdDocAntEle))]
        public List<object> Items { get; set; }
    }
}

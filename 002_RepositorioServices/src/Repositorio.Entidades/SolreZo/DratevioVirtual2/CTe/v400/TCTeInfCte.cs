/*
 * Maps the infCte section of a CT-e for XmlSerializer; each property becomes a child element or
 * attribute, and null members are left out of the output.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Informações do CT-e (infCte).
    /// </summary>
    public class TCTeInfCte
    {
        /// <summary>
        /// Serialized as attributes of infCte, not as child elements.
        /// </summary>
        [XmlAttribute]
        public string versao { get; set; }
        [XmlAttribute]
        public string Id { get; set; }
        public TCTeInfCteIde ide { get; set; }
        public TCTeInfCteCompl compl { get; set; }
        public TCTeInfCteEmit emit { get; set; }
        public TCTeInfCteRem rem { get; set; }
        public TCTeInfCteExped exped { get; set; }
        public TCTeInfCteReceb receb { get; set; }
        public TCTeInfCteDest dest { get; set; }
        public TCTeInfCteVPrest vPrest { get; set; }
        public TCTeInfCteImp imp { get; set; }
        /// <summary>
        /// The runtime type picks the element: a TCTeInfCteInfCTeNorm is written as infCTeNorm and
        /// a TCTeInfCteInfCteComp as infCteComp.
        /// </summary>
        [XmlElement("infCTeNorm", typeof(TCTeInfCteInfCTeNorm))]
        [XmlElement("infCteComp", typeof(TCTeInfCteInfCteComp))]
        public object Item { get; set; }
        /// <summary>
        /// Each entry is a repeated autXML element with no wrapper.
        /// </summary>
        [XmlElement("autXML")]
        public List<TCTeInfCteAutXML> autXML { get; set; }
        public TCTeInfCteInfRespTec infRespTec { get; set; }
    }
}

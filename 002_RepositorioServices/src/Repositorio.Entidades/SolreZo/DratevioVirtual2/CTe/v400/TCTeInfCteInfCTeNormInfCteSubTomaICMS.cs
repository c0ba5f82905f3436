/*
 * Maps tomaICMS as one reference: either a paper note group or an NF-e key string.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tomador contribuinte do ICMS no CT-e substituto (tomaICMS).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMS
    {
        /// <summary>
        /// Both refNF and refNFe are mapped, and refNFe is a plain string, so ItemElementName must
        /// name the element matching the assigned type.
        /// </summary>
        [XmlElement("refNF", typeof(TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF))]
        [XmlElement("refNFe", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType7 ItemElementName { get; set; }
    }
}

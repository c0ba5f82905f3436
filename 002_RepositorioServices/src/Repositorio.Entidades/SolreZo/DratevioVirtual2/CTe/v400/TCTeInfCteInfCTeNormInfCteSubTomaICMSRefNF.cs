/*
 * Maps refNF, a paper note reference: issuer CNPJ or CPF, model, series, number, value and issue
 * date.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// NF do tomador contribuinte (refNF).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCteSubTomaICMSRefNF
    {
        /// <summary>
        /// Written under the name chosen by ItemElementName.
        /// </summary>
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType6 ItemElementName { get; set; }
        /// <summary>
        /// An enum, so it is always written even if never set.
        /// </summary>
        public TModDoc mod { get; set; }
        public string serie { get; set; }
        public string nro { get; set; }
        public string valor { get; set; }
        public string dEmi { get; set; }
    }
}

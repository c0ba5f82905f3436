/*
 * Maps one autXML entry carrying a single document number.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Autorizado a obter o XML (autXML).
    /// </summary>
    public class TCTeInfCteAutXML
    {
        /// <summary>
        /// ItemElementName, not the value, decides whether this is written as CNPJ or CPF.
        /// </summary>
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType8 ItemElementName { get; set; }
    }
}

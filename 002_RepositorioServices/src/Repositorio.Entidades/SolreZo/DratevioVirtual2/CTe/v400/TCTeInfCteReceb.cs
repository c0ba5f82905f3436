/*
 * Maps the receb party with document, contact data and an enderReceb address.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Recebedor (receb).
    /// </summary>
    public class TCTeInfCteReceb
    {
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        /// <summary>
        /// Kept out of the XML; it selects CNPJ or CPF for Item and is set when reading.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType3 ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string fone { get; set; }
        public TEndereco enderReceb { get; set; }
        public string email { get; set; }
    }
}

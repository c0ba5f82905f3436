/*
 * Maps the exped party with its document, contact data and enderExped address.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Expedidor (exped).
    /// </summary>
    public class TCTeInfCteExped
    {
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        /// <summary>
        /// Excluded from the XML; it tells the serializer to write Item as CNPJ or CPF and is
        /// filled in when reading.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string fone { get; set; }
        public TEndereco enderExped { get; set; }
        public string email { get; set; }
    }
}

/*
 * Maps the dest party: its identification, contact data and an enderDest address of type
 * TEndereco.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Destinatário (dest).
    /// </summary>
    public class TCTeInfCteDest
    {
        /// <summary>
        /// Written as CNPJ or CPF according to ItemElementName; setting only this string leaves the
        /// choice at its default enum value.
        /// </summary>
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType4 ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string fone { get; set; }
        public string ISUF { get; set; }
        public TEndereco enderDest { get; set; }
        public string email { get; set; }
    }
}

/*
 * Maps toma4, the service taker given in full: a fixed toma code, document number, names, contact
 * and enderToma address.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Tomador do serviço: outros (toma4).
    /// </summary>
    public class TCTeInfCteIdeToma4
    {
        /// <summary>
        /// Its enum has one member, so this is always written as 4.
        /// </summary>
        public TCTeInfCteIdeToma4Toma toma { get; set; }
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        /// <summary>
        /// Chooses CNPJ or CPF for Item.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public string fone { get; set; }
        public TEndereco enderToma { get; set; }
        public string email { get; set; }
    }
}

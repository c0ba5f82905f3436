/*
 * Maps the rem party; like dest and exped it pairs Item with ItemElementName, and adds xFant.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Remetente (rem).
    /// </summary>
    public class TCTeInfCteRem
    {
        [XmlElement("CNPJ")]
        [XmlElement("CPF")]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        /// <summary>
        /// Decides whether Item is written as CNPJ or CPF; it is never written itself.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get; set; }
        public string IE { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public string fone { get; set; }
        public TEndereco enderReme { get; set; }
        public string email { get; set; }
    }
}

/*
 * Maps the CTe root element for XML serialization and passes itself as the generic argument of its
 * base leiaute class.
 */
using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
using System.Xml;
using System.Xml.Serialization;

namespace Repositorio.Entidades.Proprios.CTe_RS
{
    /// <summary>
    /// Conhecimento de transporte eletrônico (CTe), leiaute 4.00.
    /// </summary>
    [XmlRoot("CTe")]
    public class TCTe : LeiauteCTe<TCTe>
    {
        public TCTeInfCte infCte { get; set; }
        public TCTeInfCTeSupl infCTeSupl { get; set; }
        /// <summary>
        /// Elements that match no typed member, such as the signature, are kept as raw XML.
        /// </summary>
        [XmlAnyElement]
        public XmlElement Signature { get; set; }
    }
}

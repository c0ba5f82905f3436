/*
 * Reply to synchronous CT-e reception, read from a retCTe root element. It derives from LeiauteCTe
 * with itself as the type argument.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Retorno da recepção síncrona do CT-e (retCTe).
    /// </summary>
    [XmlRoot("retCTe")]
    public class TRetCTe : LeiauteCTe<TRetCTe>
    {
        [XmlAttribute]
        public string versao { get; set; }
        public TAmb tpAmb { get; set; }
        public TCodUfIBGE cUF { get; set; }
        public string verAplic { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null when the reply carries no protocol; check it before
        /// reading infProt.
        /// </summary>
        public TProtCTe protCTe { get; set; }
    }
}

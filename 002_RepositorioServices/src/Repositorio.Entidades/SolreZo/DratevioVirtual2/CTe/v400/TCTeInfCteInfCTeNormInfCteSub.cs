/*
 * Maps infCteSub, naming the replaced CT-e by chCte with an optional indAlteraToma flag.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// CT-e substituído (infCteSub).
    /// </summary>
    public class TCTeInfCteInfCTeNormInfCteSub
    {
        public string chCte { get; set; }
        public TCTeInfCteInfCTeNormInfCteSubIndAlteraToma indAlteraToma { get; set; }
        /// <summary>
        /// Must be true for indAlteraToma to be written.
        /// </summary>
        [XmlIgnore]
        public bool indAlteraTomaSpecified { get; set; }
    }
}

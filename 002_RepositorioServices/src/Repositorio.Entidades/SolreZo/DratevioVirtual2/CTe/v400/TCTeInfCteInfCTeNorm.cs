/*
 * Maps infCTeNorm, the body of a normal or substitute CT-e, linking cargo, originating documents,
 * prior documents, modal XML, billing, substitution and linked services.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Informações do CT-e normal e substituto (infCTeNorm).
    /// </summary>
    public class TCTeInfCteInfCTeNorm
    {
        public TCTeInfCteInfCTeNormInfCarga infCarga { get; set; }
        public TCTeInfCteInfCTeNormInfDoc infDoc { get; set; }
        /// <summary>
        /// Serialized as one docAnt wrapper holding an emiDocAnt element per entry.
        /// </summary>
        [XmlArray("docAnt")]
        [XmlArrayItem("emiDocAnt")]
        public List<TCTeInfCteInfCTeNormEmiDocAnt> docAnt { get; set; }
        public TCTeInfCteInfCTeNormInfModal infModal { get; set; }
        public object veicNovos { get; set; }
        public TCTeInfCteInfCTeNormCobr cobr { get; set; }
        public TCTeInfCteInfCTeNormInfCteSub infCteSub { get; set; }
        public TCTeInfCteInfCTeNormInfGlobalizado infGlobalizado { get; set; }
        /// <summary>
        /// Serialized as an infServVinc wrapper with one infCTeMultimodal per entry; a null list
        /// omits the wrapper.
        /// </summary>
        [XmlArray("infServVinc")]
        [XmlArrayItem("infCTeMultimodal")]
        public List<TCTeInfCteInfCTeNormInfCTeMultimodal> infServVinc { get; set; }
    }
}

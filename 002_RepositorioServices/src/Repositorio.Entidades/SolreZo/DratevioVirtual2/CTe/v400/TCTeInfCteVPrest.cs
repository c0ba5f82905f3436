/*
 * Maps vPrest: total and receivable amounts plus component lines.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Valores da prestação do serviço (vPrest).
    /// </summary>
    public class TCTeInfCteVPrest
    {
        public string vTPrest { get; set; }
        public string vRec { get; set; }
        /// <summary>
        /// Each entry is a Comp element directly inside vPrest.
        /// </summary>
        [XmlElement("Comp")]
        public List<TCTeInfCteVPrestComp> Comp { get; set; }
    }
}

/*
 * Maps the compl group of free-text complementary data; string fields are written as given and
 * null ones are omitted.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Dados complementares (compl).
    /// </summary>
    public class TCTeInfCteCompl
    {
        public string xCaracAd { get; set; }
        public string xCaracSer { get; set; }
        public string xEmi { get; set; }
        public TCTeInfCteComplFluxo fluxo { get; set; }
        public TCTeInfCteComplEntrega Entrega { get; set; }
        public string xObs { get; set; }
        /// <summary>
        /// ObsCont and ObsFisco entries are written as repeated elements directly inside compl,
        /// with no wrapper; a null list writes nothing.
        /// </summary>
        [XmlElement("ObsCont")]
        public List<TCTeInfCteComplObsCont> ObsCont { get; set; }
        [XmlElement("ObsFisco")]
        public List<TCTeInfCteComplObsFisco> ObsFisco { get; set; }
    }
}

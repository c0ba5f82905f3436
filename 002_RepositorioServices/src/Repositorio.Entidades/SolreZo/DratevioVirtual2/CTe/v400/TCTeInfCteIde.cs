/*
 * Maps the ide group identifying a CT-e: codes, series and number, emission data, route
 * municipalities and states, and the tomador choice. Enum properties other than indGlobalizado are
 * always written using their XmlEnum text, while string and class properties are omitted when
 * null.
 */
using System.Xml.Serialization;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    /// <summary>
    /// Identificação do CT-e (ide).
    /// </summary>
    public class TCTeInfCteIde
    {
        public TCodUfIBGE cUF { get; set; }
        public string cCT { get; set; }
        public string CFOP { get; set; }
        public string natOp { get; set; }
        public TModCT mod { get; set; }
        public string serie { get; set; }
        public string nCT { get; set; }
        public string dhEmi { get; set; }
        public TCTeInfCteIdeTpImp tpImp { get; set; }
        public TCTeInfCteIdeTpEmis tpEmis { get; set; }
        public string cDV { get; set; }
        public TAmb tpAmb { get; set; }
        public TFinCTe tpCTe { get; set; }
        public TProcEmi procEmi { get; set; }
        public string verProc { get; set; }
        public TCTeInfCteIdeIndGlobalizado indGlobalizado { get; set; }
        /// <summary>
        /// indGlobalizado is written only when this is true; the serializer sets it to true when
        /// the element is read, so leaving it false drops the element.
        /// </summary>
        [XmlIgnore]
        public bool indGlobalizadoSpecified { get; set; }
        public string cMunEnv { get; set; }
        public string xMunEnv { get; set; }
        public TUf UFEnv { get; set; }
        public TModTransp modal { get; set; }
        public TCTeInfCteIdeTpServ tpServ { get; set; }
        public string cMunIni { get; set; }
        public string xMunIni { get; set; }
        public TUf UFIni { get; set; }
        public string cMunFim { get; set; }
        public string xMunFim { get; set; }
        public TUf UFFim { get; set; }
        public TCTeInfCteIdeRetira retira { get; set; }
        public TCTeInfCteIdeIndIEToma indIEToma { get; set; }
        /// <summary>
        /// Assign a TCTeInfCteIdeToma3 to write toma3 or a TCTeInfCteIdeToma4 to write toma4; null
        /// writes neither.
        /// </summary>
        [XmlElement("toma3", typeof(TCTeInfCteIdeToma3))]
        [XmlElement("toma4", typeof(TCTeInfCteIdeToma4))]
        public object Item { get; set; }
        public string dhCont { get; set; }
        public string xJust { get; set; }
    }
}

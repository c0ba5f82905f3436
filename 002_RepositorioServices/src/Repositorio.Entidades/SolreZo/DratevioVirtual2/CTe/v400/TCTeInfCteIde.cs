using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteIde
    {
        public string cUF { get; set; }
        public string cCT { get; set; }
        public string CFOP { get; set; }
        public string natOp { get; set; }
        public string mod { get; set; }
        public int serie { get; set; }
        public string nCT { get; set; }
        public DateTime? dhEmi { get; set; }
        public string tpImp { get; set; }
        public string tpEmis { get; set; }
        public string cDV { get; set; }
        public string tpAmb { get; set; }
        public string tpCTe { get; set; }
        public string procEmi { get; set; }
        public string verProc { get; set; }
        public bool indGlobalizadoSpecified { get; set; }
        public string indGlobalizado { get; set; }
        public string cMunEnv { get; set; }
        public string xMunEnv { get; set; }
        public string UFEnv { get; set; }
        public string modal { get; set; }
        public string tpServ { get; set; }
        public string cMunIni { get; set; }
        public string xMunIni { get; set; }
        public string UFIni { get; set; }
        public string cMunFim { get; set; }
        public string xMunFim { get; set; }
        public string UFFim { get; set; }
        public string retira { get; set; }
        public string indIEToma { get; set; }
        public object Item { get; set; }
        public DateTime? dhCont { get; set; }
        public string xJust { get; set; }
    }
}

using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNorm
    {
        public TCTeInfCteInfCTeNormInfCarga infCarga { get; set; }
        public TCTeInfCteInfCTeNormInfDoc infDoc { get; set; }
        public List<TCTeInfCteInfCTeNormEmiDocAnt> docAnt { get; set; }
        public string veicNovos { get; set; }
        public TCTeInfCteInfCTeNormCobr cobr { get; set; }
        public TCTeInfCteInfCTeNormInfModal infModal { get; set; }
        public TCTeInfCteInfCTeNormInfCteSub infCteSub { get; set; }
        public TCTeInfCteInfCTeNormInfGlobalizado infGlobalizado { get; set; }
        public List<TCTeInfCteInfCTeNormInfCTeMultimodal> infServVinc { get; set; }
    }
}

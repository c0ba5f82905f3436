using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormInfCarga
    {
        public string vCarga { get; set; }
        public string proPred { get; set; }
        public List<TCTeInfCteInfCTeNormInfCargaInfQ> infQ { get; set; }
        public string vCargaAverb { get; set; }
    }
}

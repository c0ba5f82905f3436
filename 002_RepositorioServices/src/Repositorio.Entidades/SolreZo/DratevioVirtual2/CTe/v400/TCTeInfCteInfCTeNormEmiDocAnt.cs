using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormEmiDocAnt
    {
        public string Item { get; set; }
        public string IE { get; set; }
        public TUf UF { get; set; }
        public string xNome { get; set; }
        public List<TCTeInfCteInfCTeNormEmiDocAntIdDocAnt> idDocAnt { get; set; }
    }
}

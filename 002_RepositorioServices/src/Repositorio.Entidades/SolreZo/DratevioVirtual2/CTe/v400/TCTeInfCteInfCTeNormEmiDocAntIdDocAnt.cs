using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormEmiDocAntIdDocAnt
    {
        public List<object> Items { get; set; }
    }
}

using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteInfCTeNormCobr
    {
        public string fat { get; set; }
        public List<object> dup { get; set; }
    }
}

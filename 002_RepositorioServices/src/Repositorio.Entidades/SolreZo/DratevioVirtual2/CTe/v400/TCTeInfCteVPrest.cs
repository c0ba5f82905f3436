using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteVPrest
    {
        public string vTPrest { get; set; }
        public string vRec { get; set; }
        public List<TCTeInfCteVPrestComp> Comp { get; set; }
    }
}

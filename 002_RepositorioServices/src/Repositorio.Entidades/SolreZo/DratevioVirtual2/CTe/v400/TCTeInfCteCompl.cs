using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCteCompl
    {
        public string xObs { get; set; }
        public List<TCTeInfCteComplObsCont> ObsCont { get; set; }
        public string xEmi { get; set; }
        public TCTeInfCteComplFluxo fluxo { get; set; }
        public TCTeInfCteComplEntrega Entrega { get; set; }
        public List<TCTeInfCteComplObsFisco> ObsFisco { get; set; }
        public string xCaracAd { get; set; }
        public string xCaracSer { get; set; }
    }
}

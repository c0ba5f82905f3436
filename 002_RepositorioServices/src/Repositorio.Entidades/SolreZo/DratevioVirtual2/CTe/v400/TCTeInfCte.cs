using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TCTeInfCte
    {
        public string versao { get; set; }
        public string Id { get; set; }
        public TCTeInfCteIde ide { get; set; }
        public TCTeInfCteCompl compl { get; set; }
        public TCTeInfCteEmit emit { get; set; }
        public TCTeInfCteRem rem { get; set; }
        public TCTeInfCteExped exped { get; set; }
        public TCTeInfCteReceb receb { get; set; }
        public TCTeInfCteDest dest { get; set; }
        public TCTeInfCteVPrest vPrest { get; set; }
        public TCTeInfCteImp imp { get; set; }
        public object Item { get; set; }
        public List<TCTeInfCteAutXML> autXML { get; set; }
        public TCTeInfCteInfRespTec infRespTec { get; set; }
    }
}

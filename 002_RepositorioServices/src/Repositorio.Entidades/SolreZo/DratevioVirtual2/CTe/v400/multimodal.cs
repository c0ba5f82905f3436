using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class multimodal
    {
        public string COTM { get; set; }
        public string indNegociavel { get; set; }
        public multimodalSeg seg { get; set; }

        public string Serialize()
        {
            throw new NotImplementedException();
        }
    }
}

using System;

namespace Repositorio.Entidades.Proprios.CTe_RS
{
    public class TCTe
    {
        public Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TCTeInfCte infCte { get; set; }
        public Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TCTeInfCTeSupl infCTeSupl { get; set; }
        public string Signature { get; set; }

        public string Serialize()
        {
            throw new NotImplementedException();
        }
    }
}

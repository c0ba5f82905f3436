using System;
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class Serializacao
    {
        public List<string> Mensagens { get; set; }

        public void PreSerialize(Repositorio.Entidades.Proprios.CTe_RS.TCTe pEnviCTe, object p2)
        {
            throw new NotImplementedException();
        }
    }
}

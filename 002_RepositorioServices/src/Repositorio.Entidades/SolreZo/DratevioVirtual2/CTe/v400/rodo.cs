using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class rodo
    {
        public string RNTRC { get; set; }

        public string Serialize()
        {
            throw new NotImplementedException();
        }
    }
}

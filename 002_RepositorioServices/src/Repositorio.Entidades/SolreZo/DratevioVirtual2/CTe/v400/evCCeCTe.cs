using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class evCCeCTe
    {
        public static evCCeCTe Deserialize(string pXmlInfEvento)
        {
            throw new NotImplementedException();
        }
    }
}

using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class evCancCTe
    {
        public string xJust { get; set; }

        public static evCancCTe Deserialize(string pXmlInfEvento)
        {
            throw new NotImplementedException();
        }
    }
}

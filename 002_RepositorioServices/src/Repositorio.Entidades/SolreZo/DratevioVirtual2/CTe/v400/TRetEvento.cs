using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TRetEvento
    {
        public TRetEventoInfEvento infEvento { get; set; }

        public static TRetEvento Deserialize(string p1)
        {
            throw new NotImplementedException();
        }
    }
}

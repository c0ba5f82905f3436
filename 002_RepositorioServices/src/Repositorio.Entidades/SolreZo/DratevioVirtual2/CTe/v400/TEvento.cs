using System;

namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TEvento
    {
        public TEventoInfEvento infEvento { get; set; }

        public static TEvento Deserialize(string p1)
        {
            throw new NotImplementedException();
        }
    }
}

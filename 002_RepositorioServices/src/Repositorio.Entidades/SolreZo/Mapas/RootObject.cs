using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class RootObject
    {
        public List<object> routes { get; set; }
        public string status { get; set; }
        public string error_message { get; set; }
    }
}

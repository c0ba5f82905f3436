using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class DirectionsResponse
    {
        public string StatusStr { get; set; }
        public string ErrorMessage { get; set; }
        public List<object> Routes { get; set; }
    }
}

namespace Repositorio.Entidades.SolreZo.Mapas
{
    public class DirectionsRequest
    {
        public string[] Waypoints { get; set; }
        public string TravelMode { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string ApiKey { get; set; }
        public bool OptimizeWaypoints { get; set; }
        public string Language { get; set; }
    }
}

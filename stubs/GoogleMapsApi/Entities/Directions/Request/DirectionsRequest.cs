// Substituto da biblioteca GoogleMapsApi: o pedido à API Directions (origem, destino, pontos intermediários e modo).
using System.Collections.Generic;
using GoogleMapsApi.Entities.Common;

namespace GoogleMapsApi.Entities.Directions.Request
{
    /// <summary>
    /// Rota da origem ao destino passando pelos pontos intermediários ("lat,lng" ou endereço).
    /// </summary>
    public class DirectionsRequest : MapsBaseRequest
    {
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string[] Waypoints { get; set; }

        /// <summary>
        /// Deixa a API reordenar os pontos intermediários pelo menor percurso.
        /// </summary>
        public bool OptimizeWaypoints { get; set; }

        public TravelMode TravelMode { get; set; }
        public string Language { get; set; }

        public override IDictionary<string, string> Parametros()
        {
            var parametros = base.Parametros();
            parametros["origin"] = Origin;
            parametros["destination"] = Destination;
            if (Waypoints != null && Waypoints.Length > 0)
            {
                parametros["waypoints"] = (OptimizeWaypoints ? "optimize:true|" : "") + string.Join("|", Waypoints);
            }
            parametros["mode"] = TravelMode.ToString().ToLowerInvariant();
            parametros["language"] = Language;
            return parametros;
        }
    }

    public enum TravelMode
    {
        Driving
    }
}

// Substituto da biblioteca GoogleMapsApi: um ponto (latitude e longitude).
using Newtonsoft.Json;

namespace GoogleMapsApi.Entities.Common
{
    /// <summary>
    /// Latitude e longitude de um ponto.
    /// </summary>
    public class Location
    {
        public Location(double lat, double lng)
        {
            Latitude = lat;
            Longitude = lng;
        }

        [JsonProperty("lat")]
        public double Latitude { get; set; }

        [JsonProperty("lng")]
        public double Longitude { get; set; }
    }
}

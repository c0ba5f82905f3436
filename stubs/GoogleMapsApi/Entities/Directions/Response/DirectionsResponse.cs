// Substituto da biblioteca GoogleMapsApi: a resposta da API Directions (rotas, trechos e passos).
using System;
using System.Collections.Generic;
using GoogleMapsApi.Entities.Common;
using Newtonsoft.Json;

namespace GoogleMapsApi.Entities.Directions.Response
{
    /// <summary>
    /// Resposta da API Directions: situação ("OK", "NOT_FOUND", ...) e as rotas.
    /// </summary>
    public class DirectionsResponse
    {
        [JsonProperty("status")]
        public string StatusStr { get; set; }

        [JsonProperty("error_message")]
        public string ErrorMessage { get; set; }

        [JsonProperty("routes")]
        public IEnumerable<Route> Routes { get; set; }
    }

    public class Route
    {
        /// <summary>
        /// Trechos entre a origem, os pontos intermediários (na ordem da rota) e o destino.
        /// </summary>
        [JsonProperty("legs")]
        public IEnumerable<Leg> Legs { get; set; }
    }

    public class Leg
    {
        [JsonProperty("steps")]
        public IEnumerable<Step> Steps { get; set; }

        [JsonProperty("end_location")]
        public Location EndLocation { get; set; }

        [JsonProperty("end_address")]
        public string EndAddress { get; set; }

        [JsonProperty("distance")]
        public Distance Distance { get; set; }

        [JsonProperty("duration")]
        public Duration Duration { get; set; }
    }

    /// <summary>
    /// Um passo do trecho, com a orientação ao motorista e o desenho (polyline) do caminho.
    /// </summary>
    public class Step
    {
        [JsonProperty("html_instructions")]
        public string HtmlInstructions { get; set; }

        [JsonProperty("end_location")]
        public Location EndLocation { get; set; }

        [JsonProperty("distance")]
        public Distance Distance { get; set; }

        [JsonProperty("duration")]
        public Duration Duration { get; set; }

        [JsonProperty("polyline")]
        public OverviewPolyline PolyLine { get; set; }
    }

    public class Distance
    {
        /// <summary>
        /// Metros.
        /// </summary>
        [JsonProperty("value")]
        public int Value { get; set; }
    }

    public class Duration
    {
        [JsonProperty("value")]
        private int segundos;

        public TimeSpan Value => TimeSpan.FromSeconds(segundos);
    }

    /// <summary>
    /// Caminho no formato "encoded polyline" do Google.
    /// </summary>
    public class OverviewPolyline
    {
        [JsonProperty("points")]
        public string EncodedPoints { get; set; }

        /// <summary>
        /// Os pontos do caminho, decodificados (5 casas decimais).
        /// </summary>
        public IEnumerable<Location> Points
        {
            get
            {
                var pontos = new List<Location>();
                int indice = 0, latitude = 0, longitude = 0;
                while (indice < EncodedPoints.Length)
                {
                    latitude += LerValor(ref indice);
                    longitude += LerValor(ref indice);
                    pontos.Add(new Location(latitude / 1E5, longitude / 1E5));
                }
                return pontos;
            }
        }

        private int LerValor(ref int pIndice)
        {
            int resultado = 0, deslocamento = 0, bloco;
            do
            {
                bloco = EncodedPoints[pIndice++] - 63;
                resultado |= (bloco & 0x1F) << deslocamento;
                deslocamento += 5;
            }
            while (bloco >= 0x20);
            return (resultado & 1) != 0 ? ~(resultado >> 1) : resultado >> 1;
        }
    }
}

// Substituto da biblioteca GoogleMapsApi: GoogleMaps.Directions, que consulta a API Directions (o endereço vem da configuração).
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using GoogleMapsApi.Entities.Common;
using GoogleMapsApi.Entities.Directions.Request;
using GoogleMapsApi.Entities.Directions.Response;
using Newtonsoft.Json;

namespace GoogleMapsApi
{
    /// <summary>
    /// APIs do Google Maps.
    /// </summary>
    public static class GoogleMaps
    {
        /// <summary>
        /// Rotas entre pontos (API Directions).
        /// </summary>
        public static EngineFacade<DirectionsRequest, DirectionsResponse> Directions { get; } = new EngineFacade<DirectionsRequest, DirectionsResponse>("directions");
    }

    /// <summary>
    /// Consulta a uma API do Google Maps: GET de https://maps.googleapis.com/maps/api/{api}/json com os parâmetros da
    /// requisição; a configuração "Substitutos" (appSettings), quando existe, troca "https://" pelo seu endereço.
    /// </summary>
    public class EngineFacade<TRequest, TResponse> where TRequest : MapsBaseRequest
    {
        private readonly string cApi;

        internal EngineFacade(string pApi)
        {
            cApi = pApi;
        }

        public TResponse Query(TRequest pRequisicao)
        {
            string url = "https://maps.googleapis.com/maps/api/" + cApi + "/json";
            string substitutos = ConfigurationManager.AppSettings["Substitutos"];
            if (!string.IsNullOrEmpty(substitutos))
            {
                url = substitutos.TrimEnd('/') + "/" + url.Substring("https://".Length);
            }
            url += "?" + string.Join("&", pRequisicao.Parametros().Where(x => x.Value != null).Select(x => x.Key + "=" + WebUtility.UrlEncode(x.Value)));

            using (var cliente = new WebClient { Encoding = Encoding.UTF8 })
            {
                return JsonConvert.DeserializeObject<TResponse>(cliente.DownloadString(url));
            }
        }
    }
}

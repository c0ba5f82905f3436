// Substituto das APIs Geocoding (XML) e Directions (JSON) do Google Maps (https://maps.googleapis.com/maps/api/...).
// Geocoding: um endereço que cita uma capital (Cidades.cs) recebe as coordenadas do centro dela, e uma coordenada a até
// 30 km de uma capital recebe o endereço dela; o resto, ZERO_RESULTS. Directions: a rota liga as coordenadas "lat,lng"
// recebidas (ou as capitais citadas) em linha reta, com 25% a mais de distância pelas estradas a 60 km/h; com
// optimize:true os pontos intermediários vão na ordem do mais próximo; cada trecho tem um passo com a polyline.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Substitutos.Google
{
    /// <summary>
    /// Dispatches by path: the geocode path is answered with XML from Geocodificar, and any other
    /// path is treated as Directions and answered with JSON from Rota.
    /// </summary>
    public class Maps : IServico
    {
        private const string Geocode = "/maps.googleapis.com/maps/api/geocode/xml";
        private const string Directions = "/maps.googleapis.com/maps/api/directions/json";

        public string[] Caminhos => new[] { Geocode, Directions };

        public void Responder(HttpListenerContext pContexto)
        {
            // No key parameter is read, so requests without an API key succeed, unlike Google,
            // which answers REQUEST_DENIED.
            var parametros = pContexto.Request.QueryString;
            if (pContexto.Request.Url.AbsolutePath.Equals(Geocode, StringComparison.OrdinalIgnoreCase))
            {
                Program.Escrever(pContexto, 200, "application/xml", Geocodificar(parametros["address"], parametros["latlng"], parametros["components"]).ToString());
            }
            else
            {
                Rest.Responder(pContexto, 200, Rota(parametros["origin"], parametros["destination"], parametros["waypoints"]));
            }
        }

        private static XElement Geocodificar(string pEndereco, string pLatLng, string pComponentes)
        {
            Cidade cidade = null;
            string rua = null;
            if (!string.IsNullOrEmpty(pEndereco))
            {
                // O curinga {*componentesConsulta} do Cadastro.svc chega do WCF do Mono com a barra inicial ("/country:BR").
                string filtro = pComponentes?.TrimStart('/');
                // Any components filter other than country:BR yields ZERO_RESULTS, whereas Google
                // applies filters such as locality or postal_code.
                if (string.IsNullOrEmpty(filtro) || filtro.Equals("country:BR", StringComparison.OrdinalIgnoreCase))
                {
                    cidade = Cidades.NoTexto(pEndereco);
                    rua = pEndereco.Split(',').Select(x => x.Trim()).FirstOrDefault(x => x.Length > 0 && Cidades.SemAcento(x) != cidade?.Chave);
                }
            }
            else if (Cidades.LerCoordenada(pLatLng, out double latitude, out double longitude))
            {
                cidade = Cidades.Proxima(latitude, longitude, 30);
            }
            else
            {
                return new XElement("GeocodeResponse", new XElement("status", "INVALID_REQUEST"), new XElement("error_message", "Informe address ou latlng válidos: " + pLatLng));
            }

            if (cidade == null)
            {
                return new XElement("GeocodeResponse", new XElement("status", "ZERO_RESULTS"));
            }

            var componentes = new List<XElement>();
            if (rua != null)
            {
                componentes.Add(Componente(rua, rua, "route"));
            }
            componentes.Add(Componente(cidade.Nome, cidade.Nome, "administrative_area_level_2", "political"));
            componentes.Add(Componente(cidade.Uf, cidade.Uf, "administrative_area_level_1", "political"));
            componentes.Add(Componente("Brasil", "BR", "country", "political"));
            return new XElement("GeocodeResponse",
                new XElement("status", "OK"),
                new XElement("result",
                    new XElement("type", rua != null ? "route" : "locality"),
                    new XElement("formatted_address", (rua != null ? rua + ", " : "") + cidade.Nome + " - " + cidade.Uf + ", Brasil"),
                    componentes,
                    new XElement("geometry", new XElement("location",
                        new XElement("lat", cidade.Latitude.ToString(CultureInfo.InvariantCulture)),
                        new XElement("lng", cidade.Longitude.ToString(CultureInfo.InvariantCulture))))));
        }

        private static XElement Componente(string pLongo, string pCurto, params string[] pTipos)
        {
            return new XElement("address_component", new XElement("long_name", pLongo), new XElement("short_name", pCurto), pTipos.Select(x => new XElement("type", x)));
        }

        private static object Rota(string pOrigem, string pDestino, string pIntermediarios)
        {
            var intermediarios = (pIntermediarios ?? "").Split('|').Where(x => x.Length > 0).ToList();
            bool otimizar = intermediarios.Count > 0 && intermediarios[0] == "optimize:true";
            if (otimizar)
            {
                intermediarios.RemoveAt(0);
            }
            if (intermediarios.Count > 25)
            {
                return new { status = "MAX_WAYPOINTS_EXCEEDED", error_message = "Até 25 pontos intermediários.", routes = new object[0] };
            }

            var pontos = new[] { pOrigem }.Concat(intermediarios).Concat(new[] { pDestino }).Select(Ponto).ToList();
            if (pontos.Any(x => x == null))
            {
                return new { status = "NOT_FOUND", error_message = "Ponto não localizado.", routes = new object[0] };
            }

            var ordem = Enumerable.Range(0, intermediarios.Count).ToList();
            if (otimizar)
            {
                // Waypoints are ordered greedily by nearest next point rather than by optimising
                // the whole route as Google does, so the returned waypoint_order can differ from
                // Google's.
                ordem = Cidades.OrdemMaisProxima(pontos[0], ordem, x => pontos[x + 1]);
            }

            var percurso = new[] { pontos[0] }.Concat(ordem.Select(x => pontos[x + 1])).Concat(new[] { pontos[pontos.Count - 1] }).ToList();
            var trechos = new List<object>();
            for (int i = 1; i < percurso.Count; i++)
            {
                double[] de = percurso[i - 1], ate = percurso[i];
                int metros = (int)Math.Round(Cidades.DistanciaKm(de[0], de[1], ate[0], ate[1]) * 1250);
                var distancia = new { value = metros, text = (metros / 1000.0).ToString("0.0", CultureInfo.InvariantCulture) + " km" };
                var duracao = new { value = metros * 60 / 1000, text = metros / 1000 + " min" };
                var fim = new { lat = ate[0], lng = ate[1] };
                // Legs carry no start_address or start_location, both of which Google includes in
                // every Directions leg.
                trechos.Add(new
                {
                    distance = distancia,
                    duration = duracao,
                    end_location = fim,
                    end_address = Endereco(ate),
                    steps = new[] { new { html_instructions = "Siga por <b>" + distancia.text + "</b> até " + Endereco(ate), distance = distancia, duration = duracao, end_location = fim, polyline = new { points = Polyline(de, ate) } } }
                });
            }
            // The route lacks overview_polyline, bounds and summary, and the response lacks
            // geocoded_waypoints, all of which Google returns.
            return new { status = "OK", routes = new[] { new { legs = trechos, waypoint_order = ordem } } };
        }

        /// <summary>
        /// Coordenada "lat,lng" ou o centro da capital citada no texto.
        /// </summary>
        private static double[] Ponto(string pTexto)
        {
            if (Cidades.LerCoordenada(pTexto, out double latitude, out double longitude))
            {
                return new[] { latitude, longitude };
            }
            var cidade = string.IsNullOrEmpty(pTexto) ? null : Cidades.NoTexto(pTexto);
            return cidade == null ? null : new[] { cidade.Latitude, cidade.Longitude };
        }

        private static string Endereco(double[] pPonto)
        {
            var cidade = Cidades.Proxima(pPonto[0], pPonto[1], 30);
            return cidade != null ? cidade.Nome + " - " + cidade.Uf + ", Brasil"
                : pPonto[0].ToString("0.0000", CultureInfo.InvariantCulture) + ", " + pPonto[1].ToString("0.0000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Linha reta de pDe a pAte em 5 pontos, no formato "encoded polyline" do Google.
        /// </summary>
        private static string Polyline(double[] pDe, double[] pAte)
        {
            var texto = new StringBuilder();
            long latAnterior = 0, lngAnterior = 0;
            for (int i = 0; i <= 4; i++)
            {
                long lat = (long)Math.Round((pDe[0] + (pAte[0] - pDe[0]) * i / 4) * 1E5), lng = (long)Math.Round((pDe[1] + (pAte[1] - pDe[1]) * i / 4) * 1E5);
                Codificar(texto, lat - latAnterior);
                Codificar(texto, lng - lngAnterior);
                latAnterior = lat;
                lngAnterior = lng;
            }
            return texto.ToString();
        }

        private static void Codificar(StringBuilder pTexto, long pValor)
        {
            long valor = pValor < 0 ? ~(pValor << 1) : pValor << 1;
            while (valor >= 0x20)
            {
                pTexto.Append((char)((0x20 | (valor & 0x1F)) + 63));
                valor >>= 5;
            }
            pTexto.Append((char)(valor + 63));
        }
    }
}

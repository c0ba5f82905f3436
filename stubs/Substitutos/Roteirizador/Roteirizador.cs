// Substituto dos serviços de roteirização e de cerca eletrônica do rotograma (endereços em rotograma_parametro), chamados pela
// programação de embarque do FensaBex com POST JSON. OtimizarEntregas recebe a origem e as entregas (cidade e UF) e devolve as
// entregas na ordem do vizinho mais próximo a partir da origem, com a distância em linha reta de cada trecho; CercaEletronica
// recebe os pontos do percurso e o raio e devolve, por ponto, um octógono de coordenadas em volta do centro da cidade. As cidades
// são as capitais de Cidades.cs: cidade desconhecida é recusada (422), pedido sem entregas, pontos ou raio, com 400.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Substitutos.Roteirizador
{
    public class Roteirizador : IServico
    {
        public string[] Caminhos => new[] { "/Roteirizador/OtimizarEntregas", "/Roteirizador/CercaEletronica" };

        public void Responder(HttpListenerContext pContexto)
        {
            if (pContexto.Request.HttpMethod != "POST")
            {
                Rest.Responder(pContexto, 405, new { erro = "Use POST." });
                return;
            }
            var pedido = Rest.Ler(pContexto.Request);
            try
            {
                if (pContexto.Request.Url.AbsolutePath.EndsWith("OtimizarEntregas"))
                {
                    Otimizar(pContexto, pedido);
                }
                else
                {
                    Cercar(pContexto, pedido);
                }
            }
            catch (KeyNotFoundException ex)
            {
                Rest.Responder(pContexto, 422, new { erro = ex.Message });
            }
        }

        private static void Otimizar(HttpListenerContext pContexto, Dictionary<string, object> pPedido)
        {
            var entregas = Lista(pPedido, "entregas");
            if (!(pPedido?.ContainsKey("origem") ?? false) || entregas.Count == 0)
            {
                Rest.Responder(pContexto, 400, new { erro = "Informe a origem e as entregas." });
                return;
            }
            var atual = Localizar((Dictionary<string, object>)pPedido["origem"]);
            var ordenadas = new List<object>();
            double total = 0;
            foreach (var proxima in Cidades.OrdemMaisProxima(new[] { atual.Latitude, atual.Longitude }, entregas.Select(x => new { entrega = x, cidade = Localizar(x) }),
                x => new[] { x.cidade.Latitude, x.cidade.Longitude }))
            {
                double km = Math.Round(Distancia(atual, proxima.cidade), 1);
                total += km;
                ordenadas.Add(new { ordem = ordenadas.Count + 1, documento = proxima.entrega.ContainsKey("documento") ? proxima.entrega["documento"] : null,
                                    cidade = proxima.cidade.Nome, uf = proxima.cidade.Uf, distanciakm = km });
                atual = proxima.cidade;
            }
            Rest.Responder(pContexto, 200, new { origem = pPedido["origem"], entregas = ordenadas, distanciatotalkm = Math.Round(total, 1) });
        }

        private static void Cercar(HttpListenerContext pContexto, Dictionary<string, object> pPedido)
        {
            var pontos = Lista(pPedido, "pontos");
            double raio = pPedido != null && pPedido.ContainsKey("raiokm") ? Convert.ToDouble(pPedido["raiokm"], CultureInfo.InvariantCulture) : 0;
            if (pontos.Count == 0 || raio <= 0)
            {
                Rest.Responder(pContexto, 400, new { erro = "Informe os pontos do percurso e o raio da cerca." });
                return;
            }
            Rest.Responder(pContexto, 200, new
            {
                cercas = pontos.Select(Localizar).Select(c => new
                {
                    cidade = c.Nome,
                    uf = c.Uf,
                    poligono = Enumerable.Range(0, 8).Select(i => new[]
                    {
                        Math.Round(c.Latitude + raio / 111.32 * Math.Sin(i * Math.PI / 4), 6),
                        Math.Round(c.Longitude + raio / (111.32 * Math.Cos(c.Latitude * Math.PI / 180)) * Math.Cos(i * Math.PI / 4), 6)
                    }).ToArray()
                }).ToArray()
            });
        }

        private static List<Dictionary<string, object>> Lista(Dictionary<string, object> pPedido, string pChave)
        {
            return pPedido != null && pPedido.ContainsKey(pChave) && pPedido[pChave] is ArrayList lista
                ? lista.OfType<Dictionary<string, object>>().ToList() : new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// A capital da cidade e UF do ponto; desconhecida: KeyNotFoundException.
        /// </summary>
        private static Cidade Localizar(Dictionary<string, object> pPonto)
        {
            string cidade = pPonto.ContainsKey("cidade") ? Convert.ToString(pPonto["cidade"]) : "", uf = pPonto.ContainsKey("uf") ? Convert.ToString(pPonto["uf"]) : "";
            return Cidades.Todas.FirstOrDefault(x => x.Uf == uf && x.Chave == Cidades.SemAcento(cidade))
                ?? throw new KeyNotFoundException(string.Format("Cidade desconhecida: {0}/{1}.", cidade, uf));
        }

        private static double Distancia(Cidade pDe, Cidade pPara)
        {
            return Cidades.DistanciaKm(pDe.Latitude, pDe.Longitude, pPara.Latitude, pPara.Longitude);
        }
    }
}

// Substituto da gerenciadora de temperatura Neokohm (Dimo Kohmnect): POST .../transcargasveiculos cadastra uma carga,
// PUT .../transcargasveiculos/{id} a atualiza (fim_carga encerra) e GET .../integracao-unida devolve uma leitura de
// temperatura por carga em aberto. Exige "Authorization: Bearer <token>" e guarda as cargas por token. Recusa (400, no
// formato title/status/detail) placa fora do padrão, datas "dd/MM/yyyy HH:mm" ausentes ou invertidas, temperaturas fora
// de -30 a 30 °C ou mínima acima da máxima, e carga sem origem ou destino. A leitura vem com a temperatura no meio da
// faixa e a posição da capital de origem (Cidades.cs).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;

namespace Substitutos.Neokohm
{
    public class Kohmnect : IServico
    {
        private const string Cargas = "/dimo.com.br/kohmnect/public/transcargasveiculos";
        private static readonly ConcurrentDictionary<long, Carga> Registradas = new ConcurrentDictionary<long, Carga>();
        private static long UltimoId = 7000;

        public string[] Caminhos => new[] { Cargas, Cargas + "/", "/integra.dimo.com.br/tec/neokohm/api/v1/rpc/integracao-unida" };

        private class Carga
        {
            public string Token;
            public long Id;
            public string NumCarga;
            public string Placa;
            public double Minima;
            public double Maxima;
            public Cidade Origem;
            public bool Encerrada;
        }

        public void Responder(HttpListenerContext pContexto)
        {
            string autorizacao = pContexto.Request.Headers["Authorization"] ?? "";
            if (!autorizacao.StartsWith("Bearer ") || autorizacao.Length <= 7)
            {
                Problema(pContexto, 401, "Não autorizado", "Token ausente.");
                return;
            }
            string token = autorizacao.Substring(7), caminho = pContexto.Request.Url.AbsolutePath;

            if (pContexto.Request.HttpMethod == "GET")
            {
                Rest.Responder(pContexto, 200, Registradas.Values.Where(x => x.Token == token && !x.Encerrada).OrderBy(x => x.Id).Select(x => new
                {
                    placa = x.Placa,
                    data = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                    latitude = x.Origem?.Latitude.ToString(CultureInfo.InvariantCulture),
                    longitude = x.Origem?.Longitude.ToString(CultureInfo.InvariantCulture),
                    ar_retorno = ((x.Minima + x.Maxima) / 2).ToString("0.0", CultureInfo.InvariantCulture),
                    equipamento = "Ligado"
                }));
                return;
            }

            Carga existente = null;
            if (pContexto.Request.HttpMethod == "PUT")
            {
                long.TryParse(caminho.Substring(Cargas.Length).Trim('/'), out long id);
                if (!Registradas.TryGetValue(id, out existente) || existente.Token != token)
                {
                    Problema(pContexto, 404, "Carga não encontrada", "Carga " + caminho.Substring(Cargas.Length).Trim('/') + " não cadastrada.");
                    return;
                }
            }

            var envio = Rest.Ler(pContexto.Request);
            string erro = Validar(envio, out Carga carga);
            if (erro != null)
            {
                Problema(pContexto, 400, erro.Split(':')[0], erro);
                return;
            }

            carga.Token = token;
            carga.Id = existente?.Id ?? Interlocked.Increment(ref UltimoId);
            carga.Encerrada = envio.ContainsKey("fim_carga") && Equals(envio["fim_carga"], true);
            Registradas[carga.Id] = carga;
            Rest.Responder(pContexto, 200, new { codigo = 200, numcarga = carga.NumCarga, id = carga.Id });
        }

        private static string Validar(Dictionary<string, object> pEnvio, out Carga pCarga)
        {
            Func<string, string> texto = x => pEnvio.ContainsKey(x) ? Convert.ToString(pEnvio[x], CultureInfo.InvariantCulture) : null;
            pCarga = new Carga { NumCarga = texto("numcarga"), Placa = texto("placa") };

            if (!Conferir.Placa(pCarga.Placa))
            {
                return "Placa inválida: " + pCarga.Placa;
            }
            if (!DateTime.TryParseExact(texto("data_inicial"), "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime inicio)
                || !DateTime.TryParseExact(texto("data_final"), "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime fim) || fim <= inicio)
            {
                return "Período inválido: data_inicial " + texto("data_inicial") + ", data_final " + texto("data_final") + ".";
            }
            if (!double.TryParse(texto("tempminima"), NumberStyles.Float, CultureInfo.InvariantCulture, out pCarga.Minima)
                || !double.TryParse(texto("tempmaxima"), NumberStyles.Float, CultureInfo.InvariantCulture, out pCarga.Maxima)
                || pCarga.Minima < -30 || pCarga.Maxima > 30 || pCarga.Minima > pCarga.Maxima)
            {
                return "Temperatura inválida: faixa " + texto("tempminima") + " a " + texto("tempmaxima") + " °C fora do aceito (-30 a 30 °C, mínima até a máxima).";
            }
            var origens = pEnvio.ContainsKey("origens") ? pEnvio["origens"] as ArrayList : null;
            var destinos = pEnvio.ContainsKey("destinos") ? pEnvio["destinos"] as ArrayList : null;
            if (origens == null || origens.Count == 0 || destinos == null || destinos.Count == 0)
            {
                return "Locais inválidos: informe ao menos uma origem e um destino.";
            }
            var origem = (Dictionary<string, object>)origens[0];
            pCarga.Origem = origem.ContainsKey("cidade") && origem["cidade"] != null ? Cidades.NoTexto(origem["cidade"].ToString()) : null;
            return null;
        }

        private static void Problema(HttpListenerContext pContexto, int pStatus, string pTitulo, string pDetalhe)
        {
            Rest.Responder(pContexto, pStatus, new { title = pTitulo, status = pStatus, detail = pDetalhe });
        }
    }
}

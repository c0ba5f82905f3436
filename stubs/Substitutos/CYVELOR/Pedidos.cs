// Substituto da API de pedidos da CYVELOR (portal.cyvelor.com/api/order). Os embarcadores cadastram os pedidos
// (POST /api/order/new, JSON de um pedido) na fila do token de uma transportadora; GET /api/order/all devolve os
// pedidos da fila do token (cabeçalho "token"), cada um com o seu fl_proc_id, e POST /api/order (orders=[...]) tira da
// fila os fl_proc_id processados, recusando os que não estão nela. Sem token, 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

namespace Substitutos.CYVELOR
{
    public class Pedidos : IServico
    {
        private readonly Dictionary<string, List<Dictionary<string, object>>> filas = new Dictionary<string, List<Dictionary<string, object>>>();
        private long sequencia;

        public string[] Caminhos => new[] { "/api/order", "/api/order/all", "/api/order/new" };

        public void Responder(HttpListenerContext pContexto)
        {
            string token = pContexto.Request.Headers["token"];
            string corpo;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                corpo = leitor.ReadToEnd();
            }
            if (string.IsNullOrEmpty(token))
            {
                Program.Escrever(pContexto, 401, "text/plain", "Token não informado.");
                return;
            }
            lock (filas)
            {
                List<Dictionary<string, object>> fila;
                if (!filas.TryGetValue(token, out fila))
                {
                    filas[token] = fila = new List<Dictionary<string, object>>();
                }
                switch (pContexto.Request.Url.AbsolutePath)
                {
                    case "/api/order/all":
                        Rest.Responder(pContexto, 200, new { pedidos = fila });
                        return;
                    case "/api/order/new":
                        var pedido = Rest.Json.Deserialize<Dictionary<string, object>>(corpo);
                        var remetente = pedido.ContainsKey("remetente") ? pedido["remetente"] as Dictionary<string, object> : null;
                        if (!pedido.ContainsKey("num_pedido") || remetente == null || !Conferir.Cnpj(Convert.ToString(remetente["cnpj"]).PadLeft(14, '0')))
                        {
                            Program.Escrever(pContexto, 400, "text/plain", "Pedido sem número ou com CNPJ do remetente inválido.");
                            return;
                        }
                        pedido["fl_proc_id"] = ++sequencia;
                        fila.Add(pedido);
                        Rest.Responder(pContexto, 200, new { fl_proc_id = sequencia });
                        return;
                    default:
                        var processados = HttpUtility.ParseQueryString(corpo)["orders"]?.Split(',').Select(long.Parse).ToList() ?? new List<long>();
                        var desconhecidos = processados.Where(x => !fila.Any(y => Convert.ToInt64(y["fl_proc_id"]) == x)).ToList();
                        if (desconhecidos.Count > 0)
                        {
                            Program.Escrever(pContexto, 400, "text/plain", "Pedidos fora da fila: " + string.Join(",", desconhecidos));
                            return;
                        }
                        fila.RemoveAll(x => processados.Contains(Convert.ToInt64(x["fl_proc_id"])));
                        Rest.Responder(pContexto, 200, new { processados = processados.Count });
                        return;
                }
            }
        }
    }
}

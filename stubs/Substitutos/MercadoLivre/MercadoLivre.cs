// Substituto da API do Mercado Livre para transportadoras (Mercado Envios): token OAuth2 (oauth/token, client_credentials),
// unidades de manuseio (handling_units/{id}), informações fiscais do despacho (dispatches/{id}/fiscal-info, paginadas
// por _links.next) e do envio (shipments/{id}/fiscal-info) e o XML de cada NF-e do envio (shipments/{id}/nfe/{chave}) ou
// de qualquer documento pela chave (shipments/cte/{chave}). A unidade de manuseio nasce do lado do Mercado Livre: aqui ela é publicada por POST
// /MercadoLivre/handling_units (JSON com id, channel, facility_id, date_shipped e os envios em details, cada um com o XML do
// seu documento fiscal), que confere o XML (portal fiscal) e a chave de acesso. As consultas exigem um token dado por esta
// API (401), e unidade, envio ou documento não publicados voltam 404.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Substitutos.MercadoLivre
{
    public class MercadoLivre : IServico
    {
        private const int TamanhoPagina = 2;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, Dictionary<string, object>> unidades = new Dictionary<string, Dictionary<string, object>>();

        public string[] Caminhos => new[] { "/MercadoLivre/" };

        public void Responder(HttpListenerContext pContexto)
        {
            var requisicao = pContexto.Request;
            string[] partes = requisicao.Url.AbsolutePath.Substring("/MercadoLivre/".Length).Split('/');
            var corpo = Rest.Ler(requisicao);
            lock (unidades)
            {
                if (requisicao.HttpMethod == "POST" && partes[0] == "oauth")
                {
                    Token(pContexto, corpo);
                    return;
                }
                if (requisicao.HttpMethod == "POST" && partes[0] == "handling_units")
                {
                    Publicar(pContexto, corpo);
                    return;
                }
                // Only an access_token query parameter is looked at and an Authorization header is
                // ignored, whereas the real Mercado Livre API takes the token in an
                // "Authorization: Bearer" header.
                if (!tokens.Contains(requisicao.QueryString["access_token"] ?? ""))
                {
                    Erro(pContexto, 401, "unauthorized", "invalid access token");
                    return;
                }
                var envios = unidades.Values.SelectMany(x => x.Lista("details")).ToList();
                if (partes[0] == "handling_units" && unidades.ContainsKey(partes[1]))
                {
                    var unidade = unidades[partes[1]];
                    Rest.Responder(pContexto, 200, new
                    {
                        channel = unidade.Texto("channel"),
                        facility_id = unidade.Texto("facility_id"),
                        date_shipped = unidade["date_shipped"],
                        details = unidade.Lista("details").Select(x => new { shipment_id = long.Parse(x.Texto("shipment_id")), tracking_number = x.Texto("tracking_number"), weight = x["weight"], status = x.Texto("status") })
                    });
                }
                else if (partes[0] == "dispatches" && unidades.ContainsKey(partes[1]))
                {
                    int inicio = int.Parse(requisicao.QueryString["offset"] ?? "0");
                    var documentos = unidades[partes[1]].Lista("details");
                    Rest.Responder(pContexto, 200, new
                    {
                        fiscal_data = documentos.Skip(inicio).Take(TamanhoPagina).Select(DadosFiscais),
                        _links = new { next = inicio + TamanhoPagina < documentos.Count ? $"dispatches/{partes[1]}/fiscal-info?offset={inicio + TamanhoPagina}" : null }
                    });
                }
                else if (partes[0] == "shipments" && partes.Length == 3 && partes[1] == "cte" && envios.Any(x => x.Texto("chave") == partes[2]))
                {
                    Program.Escrever(pContexto, 200, "application/xml", envios.First(x => x.Texto("chave") == partes[2]).Texto("xml"));
                }
                else if (partes[0] == "shipments" && partes.Length == 3 && partes[2] == "fiscal-info" && envios.Any(x => x.Texto("shipment_id") == partes[1]))
                {
                    Rest.Responder(pContexto, 200, new { fiscal_data = envios.Where(x => x.Texto("shipment_id") == partes[1]).Select(DadosFiscais) });
                }
                else if (partes[0] == "shipments" && partes.Length == 4 && partes[2] == "nfe" && envios.Any(x => x.Texto("shipment_id") == partes[1] && x.Texto("chave") == partes[3] && x.Texto("modelo") == "55"))
                {
                    Program.Escrever(pContexto, 200, "application/xml", envios.First(x => x.Texto("chave") == partes[3]).Texto("xml"));
                }
                else
                {
                    Erro(pContexto, 404, "not_found", "resource not found: " + requisicao.Url.AbsolutePath);
                }
            }
        }

        private void Token(HttpListenerContext pContexto, Dictionary<string, object> pCorpo)
        {
            long cliente;
            if (pCorpo.Texto("grant_type") != "client_credentials" || !long.TryParse(pCorpo.Texto("client_id"), out cliente) || string.IsNullOrEmpty(pCorpo.Texto("client_secret")))
            {
                Erro(pContexto, 400, "invalid_client", "invalid client_id or client_secret");
                return;
            }
            string token = "APP_USR-" + cliente + "-" + Guid.NewGuid().ToString("N");
            // Issued tokens are never removed from the set, so each stays valid for as long as the
            // process runs, while a real Mercado Livre token stops working once the six hours
            // given in expires_in have passed.
            tokens.Add(token);
            Rest.Responder(pContexto, 200, new { access_token = token, token_type = "bearer", expires_in = 21600, scope = "offline_access", user_id = cliente });
        }

        private void Publicar(HttpListenerContext pContexto, Dictionary<string, object> pCorpo)
        {
            var envios = pCorpo.Lista("details");
            if (string.IsNullOrEmpty(pCorpo.Texto("id")) || envios.Count == 0)
            {
                Erro(pContexto, 400, "bad_request", "handling unit without id or shipments");
                return;
            }
            foreach (var envio in envios)
            {
                string xml = envio.Texto("xml") ?? "";
                string chave = Regex.Match(xml, @"\b(Id=""[A-Z]{1,4}|<ch(NFe|CTe)>)(?<chave>[0-9]{44})", RegexOptions.IgnoreCase).Groups["chave"].Value;
                string erro = !xml.Contains("xmlns=\"http://www.portalfiscal.inf.br/") ? "fiscal document is not a SEFAZ XML" : Conferir.Chave(chave);
                if (erro != null)
                {
                    Erro(pContexto, 400, "bad_request", "shipment " + envio.Texto("shipment_id") + ": " + erro);
                    return;
                }
                envio["chave"] = chave;
                envio["modelo"] = chave.Substring(20, 2);
            }
            // Any date_shipped sent in the POST is discarded and replaced by the local clock time
            // at which the unit is published.
            pCorpo["date_shipped"] = DateTime.Now;
            unidades[pCorpo.Texto("id")] = pCorpo;
            Rest.Responder(pContexto, 201, new { id = pCorpo.Texto("id"), shipments = envios.Count });
        }

        private static object DadosFiscais(Dictionary<string, object> pEnvio)
        {
            return pEnvio.Texto("modelo") == "55"
                ? new { invoice = (object)new { key = pEnvio.Texto("chave") }, tax = (object)null }
                : new { invoice = (object)null, tax = (object)new { type = "CTE", cte_key = pEnvio.Texto("chave") } };
        }

        private static void Erro(HttpListenerContext pContexto, int pStatus, string pErro, string pMensagem)
        {
            Rest.Responder(pContexto, pStatus, new { message = pMensagem, error = pErro, status = pStatus, cause = new string[0] });
        }
    }
}

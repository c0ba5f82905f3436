// Substituto da ATIC API da Autotrac (REST, /v1/accounts...). Exige os cabeçalhos Ocp-Apim-Subscription-Key e
// Authorization (Basic usuário:senha). Guarda por chave de assinatura os veículos (antenas) autorizados em cada conta:
// POST .../{conta}/authorizedvehicle/{antena} autoriza (409 se já autorizado), DELETE remove (404 se não autorizado),
// GET /v1/accounts lista as contas em que houve autorização e GET .../{conta}/vehicles os veículos autorizados nela.
// Conta e antena só com dígitos.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Substitutos.Autotrac
{
    public class AticApi : IServico
    {
        private static readonly ConcurrentDictionary<string, HashSet<string>> Autorizados = new ConcurrentDictionary<string, HashSet<string>>();

        public string[] Caminhos => new[] { "/aticapi.autotrac-online.com.br/v1/accounts", "/aticapi.autotrac-online.com.br/v1/accounts/" };

        public void Responder(HttpListenerContext pContexto)
        {
            string chave = pContexto.Request.Headers["Ocp-Apim-Subscription-Key"], autorizacao = pContexto.Request.Headers["Authorization"];
            if (string.IsNullOrEmpty(chave) || autorizacao == null || !autorizacao.StartsWith("Basic ") || !autorizacao.Substring(6).Contains(":"))
            {
                Rest.Responder(pContexto, 401, "Access denied due to missing subscription key or credentials.");
                return;
            }

            var partes = pContexto.Request.Url.AbsolutePath.Substring("/aticapi.autotrac-online.com.br/v1/accounts".Length).Trim('/').Split('/').Where(x => x != "").ToArray();
            if (partes.Any(x => x != "authorizedvehicle" && x != "vehicles" && !x.All(char.IsDigit)))
            {
                Rest.Responder(pContexto, 400, "Conta ou antena inválida: " + string.Join("/", partes));
                return;
            }

            var autorizados = Autorizados.GetOrAdd(chave, x => new HashSet<string>());
            lock (autorizados)
            {
                string metodo = pContexto.Request.HttpMethod;
                if (partes.Length == 0 && metodo == "GET")
                {
                    Rest.Responder(pContexto, 200, autorizados.Select(x => x.Split('/')[0]).Distinct()
                        .Select(x => new { Code = long.Parse(x), Name = "Conta " + x, FamilyDescription = "OnixSat", Number = x }));
                }
                else if (partes.Length == 2 && partes[1] == "vehicles" && metodo == "GET")
                {
                    Rest.Responder(pContexto, 200, autorizados.Where(x => x.StartsWith(partes[0] + "/")).Select(x => new { Address = long.Parse(x.Split('/')[1]), Name = "Antena " + x.Split('/')[1] }));
                }
                else if (partes.Length == 3 && partes[1] == "authorizedvehicle" && (metodo == "POST" || metodo == "DELETE"))
                {
                    string veiculo = partes[0] + "/" + partes[2];
                    if (metodo == "POST" ? !autorizados.Add(veiculo) : !autorizados.Remove(veiculo))
                    {
                        Rest.Responder(pContexto, metodo == "POST" ? 409 : 404, "Veículo " + partes[2] + (metodo == "POST" ? " já autorizado" : " não autorizado") + " na conta " + partes[0] + ".");
                        return;
                    }
                    Rest.Responder(pContexto, metodo == "POST" ? 201 : 200, new { Account = long.Parse(partes[0]), Address = long.Parse(partes[2]), Authorized = metodo == "POST" });
                }
                else
                {
                    Rest.Responder(pContexto, 404, "Recurso não encontrado.");
                }
            }
        }
    }
}

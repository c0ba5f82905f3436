// Substituto da API do Latromi LCP Manager (web/api/user-sessions): guarda as sessões de usuário recebidas por POST
// (o login de um usuário no Latromi, em JSON: sessionId, userName, start e end em ISO 8601) para a chave de integração
// do cabeçalho X-Latromi-IntegrationKey, e no GET devolve as sessões dessa chave iniciadas entre start e end (yyyyMMdd).
// Sem a chave, recusa com 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace Substitutos.Latromi
{
    public class UserSessions : IServico
    {
        private static readonly List<KeyValuePair<string, Dictionary<string, object>>> sessoes = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public string[] Caminhos => new[] { "/latromi/web/api/user-sessions" };

        public void Responder(HttpListenerContext pContexto)
        {
            string chave = pContexto.Request.Headers["X-Latromi-IntegrationKey"];
            if (string.IsNullOrEmpty(chave))
            {
                Rest.Responder(pContexto, 401, new { message = "X-Latromi-IntegrationKey não informada." });
                return;
            }

            if (pContexto.Request.HttpMethod == "POST")
            {
                Dictionary<string, object> sessao;
                using (var leitor = new StreamReader(pContexto.Request.InputStream))
                {
                    sessao = Rest.Json.Deserialize<Dictionary<string, object>>(leitor.ReadToEnd());
                }
                lock (sessoes)
                {
                    sessoes.Add(new KeyValuePair<string, Dictionary<string, object>>(chave, sessao));
                }
                Rest.Responder(pContexto, 201, sessao);
                return;
            }

            DateTime inicio = DateTime.ParseExact(pContexto.Request.QueryString["start"], "yyyyMMdd", CultureInfo.InvariantCulture);
            DateTime fim = DateTime.ParseExact(pContexto.Request.QueryString["end"], "yyyyMMdd", CultureInfo.InvariantCulture).AddDays(1);
            List<Dictionary<string, object>> lista;
            lock (sessoes)
            {
                lista = sessoes.Where(x => x.Key == chave)
                    .Select(x => x.Value)
                    .Where(x => DateTime.Parse((string)x["start"], CultureInfo.InvariantCulture) >= inicio && DateTime.Parse((string)x["start"], CultureInfo.InvariantCulture) < fim)
                    .ToList();
            }
            Rest.Responder(pContexto, 200, lista);
        }
    }
}

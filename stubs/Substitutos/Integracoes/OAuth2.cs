// Substituto do servidor de autorização OAuth2 (client_credentials) das APIs dos clientes que recebem os documentos
// exportados: POST /OAuth2/token com grant_type, client_id, client_secret e scope em x-www-form-urlencoded. Dá um token
// Bearer de uma hora ao cliente com id e segredo, e recusa (400/401) outro grant_type ou credencial vazia.
using System;
using System.IO;
using System.Net;
using System.Web;

namespace Substitutos.Integracoes
{
    public class OAuth2 : IServico
    {
        private int emitidos;

        public string[] Caminhos => new[] { "/OAuth2/token" };

        public void Responder(HttpListenerContext pContexto)
        {
            string corpo;
            using (var leitor = new StreamReader(pContexto.Request.InputStream))
            {
                corpo = leitor.ReadToEnd();
            }
            var campos = HttpUtility.ParseQueryString(corpo);
            if (campos["grant_type"] != "client_credentials")
            {
                Rest.Responder(pContexto, 400, new { error = "unsupported_grant_type" });
                return;
            }
            if (string.IsNullOrEmpty(campos["client_id"]) || string.IsNullOrEmpty(campos["client_secret"]))
            {
                Rest.Responder(pContexto, 401, new { error = "invalid_client" });
                return;
            }
            int numero = System.Threading.Interlocked.Increment(ref emitidos);
            string token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(campos["client_id"] + ":" + campos["scope"] + ":" + numero));
            Rest.Responder(pContexto, 200, new { access_token = token, token_type = "Bearer", expires_in = 3600, scope = campos["scope"] });
        }
    }
}

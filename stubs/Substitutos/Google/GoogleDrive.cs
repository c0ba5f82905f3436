// Substituto do Google Drive (API REST v3 em www.googleapis.com) e do seu servidor de tokens OAuth 2.0 para contas de
// serviço (oauth2/v4/token). O token é dado a quem manda um JWT de conta de serviço bem formado (emissor, escopo do
// Drive, destino e validade conferidos) e vale para a conta do JWT (sub, quando age em nome de um usuário; senão iss).
// Os arquivos e pastas ficam em memória: cada conta vê o que é dela; pastas e arquivos são procurados pelo nome, pela
// pasta e pelo tipo, baixados, excluídos e passados a outro dono como no Drive, e o que não existe é recusado com 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Substitutos.Google
{
    /// <summary>
    /// Serves every token and Drive path under one lock on the file table. A request other than the
    /// token exchange needs a Bearer token issued here, and any file id in its path must belong to
    /// that token's account before the upload, search, create, permission, delete, download or
    /// metadata branch runs.
    /// </summary>
    public class GoogleDrive : IServico
    {
        private const string TipoPasta = "application/vnd.google-apps.folder";

        private class ArquivoDrive
        {
            public string id, nome, tipo, pasta, dono;
            public byte[] conteudo;
            public bool lixeira;
        }

        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, ArquivoDrive> arquivos = new Dictionary<string, ArquivoDrive>();

        public string[] Caminhos => new[] { "/oauth2/v4/token", "/drive/v3/files", "/drive/v3/files/", "/upload/drive/v3/files" };

        public void Responder(HttpListenerContext pContexto)
        {
            var requisicao = pContexto.Request;
            lock (arquivos)
            {
                if (requisicao.Url.AbsolutePath == "/oauth2/v4/token")
                {
                    Token(pContexto);
                    return;
                }

                string conta;
                string autorizacao = requisicao.Headers["Authorization"] ?? "";
                // Tokens are kept until the process ends, so one keeps working after the 3600
                // seconds it announces, unlike Google, where access tokens expire.
                if (!autorizacao.StartsWith("Bearer ") || !tokens.TryGetValue(autorizacao.Substring(7), out conta))
                {
                    Erro(pContexto, 401, "Request had invalid authentication credentials.");
                    return;
                }

                string[] partes = requisicao.Url.AbsolutePath.Trim('/').Split('/');
                string id = partes[0] != "upload" && partes.Length > 3 ? partes[3] : null;
                ArquivoDrive arquivo = null;
                if (id != null && (!arquivos.TryGetValue(id, out arquivo) || arquivo.dono != conta))
                {
                    Erro(pContexto, 404, "File not found: " + id + ".");
                    return;
                }

                if (partes[0] == "upload")
                {
                    Criar(pContexto, conta, Multipart(requisicao));
                }
                else if (id == null && requisicao.HttpMethod == "GET")
                {
                    Procurar(pContexto, conta, requisicao.QueryString["q"] ?? "");
                }
                else if (id == null && requisicao.HttpMethod == "POST")
                {
                    Criar(pContexto, conta, Tuple.Create(Rest.Ler(requisicao), (byte[])null));
                }
                else if (partes.Length > 4 && partes[4] == "permissions")
                {
                    Proprietario(pContexto, arquivo, Rest.Ler(requisicao), requisicao.QueryString["transferOwnership"] == "true");
                }
                else if (requisicao.HttpMethod == "DELETE")
                {
                    // Only this entry is removed, so files inside a deleted folder stay with its
                    // old id as their pasta; in Drive, deleting a folder also deletes its
                    // descendants.
                    arquivos.Remove(id);
                    Program.Escrever(pContexto, 204, "text/plain", "");
                }
                else if (requisicao.QueryString["alt"] == "media")
                {
                    if (arquivo.tipo == TipoPasta)
                    {
                        Erro(pContexto, 403, "Only files with binary content can be downloaded.");
                        return;
                    }
                    pContexto.Response.StatusCode = 200;
                    pContexto.Response.ContentType = arquivo.tipo;
                    pContexto.Response.OutputStream.Write(arquivo.conteudo, 0, arquivo.conteudo.Length);
                    pContexto.Response.Close();
                }
                else
                {
                    Rest.Responder(pContexto, 200, new { id = arquivo.id, name = arquivo.nome, mimeType = arquivo.tipo, trashed = arquivo.lixeira });
                }
            }
        }

        /// <summary>
        /// Troca o JWT (RS256) da conta de serviço por um token de acesso.
        /// </summary>
        private void Token(HttpListenerContext pContexto)
        {
            var formulario = System.Web.HttpUtility.ParseQueryString(new StreamReader(pContexto.Request.InputStream).ReadToEnd());
            string[] jwt = (formulario["assertion"] ?? "").Split('.');
            // Only the presence of a third segment is checked: the RS256 signature is never
            // verified against the service account's key, which Google does before issuing a
            // token.
            if (formulario["grant_type"] != "urn:ietf:params:oauth:grant-type:jwt-bearer" || jwt.Length != 3 || jwt[2].Length == 0)
            {
                Rest.Responder(pContexto, 400, new { error = "invalid_grant", error_description = "Invalid JWT." });
                return;
            }
            var cabecalho = Rest.Json.Deserialize<Dictionary<string, object>>(Base64Url(jwt[0]));
            var dados = Rest.Json.Deserialize<Dictionary<string, object>>(Base64Url(jwt[1]));
            long agora = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            string erro = (cabecalho.ContainsKey("alg") ? (string)cabecalho["alg"] : null) != "RS256" ? "Invalid JWT signature algorithm."
                : !dados.ContainsKey("iss") || !((string)dados["iss"]).Contains("@") ? "Invalid issuer: the service account email is missing."
                : !dados.ContainsKey("scope") || !((string)dados["scope"]).Split(' ').Contains("https://www.googleapis.com/auth/drive") ? "Invalid scope: the Drive scope is missing."
                : !dados.ContainsKey("aud") || !((string)dados["aud"]).EndsWith("/token") ? "Invalid JWT: the audience is not a Google token endpoint."
                : !dados.ContainsKey("exp") || Convert.ToInt64(dados["exp"]) < agora || Convert.ToInt64(dados["iat"]) > agora + 300 ? "Invalid JWT: Token must be a short-lived token and in a reasonable timeframe."
                : null;
            if (erro != null)
            {
                Rest.Responder(pContexto, 400, new { error = "invalid_grant", error_description = erro });
                return;
            }
            string token = "ya29." + Guid.NewGuid().ToString("N");
            tokens[token] = dados.ContainsKey("sub") ? (string)dados["sub"] : (string)dados["iss"];
            Rest.Responder(pContexto, 200, new { access_token = token, expires_in = 3600, token_type = "Bearer" });
        }

        /// <summary>
        /// Arquivos da conta pela consulta q: name = '...', mimeType = / != '...', 'pasta' in parents e trashed = false.
        /// </summary>
        private void Procurar(HttpListenerContext pContexto, string pConta, string pConsulta)
        {
            string nome = Regex.Match(pConsulta, @"name = '((?:[^'\\]|\\.)*)'").Groups[1].Value.Replace("\\'", "'");
            var tipo = Regex.Match(pConsulta, @"mimeType (!?=) '([^']*)'");
            string pasta = Regex.Match(pConsulta, @"'([^']*)' in parents").Groups[1].Value;
            // A query with no name clause compares against an empty name, which Criar never
            // stores, so it finds nothing, unlike Drive, which then lists every file that matches
            // the other terms.
            var encontrados = arquivos.Values.Where(x => x.dono == pConta && x.nome == nome && !x.lixeira
                && (!tipo.Success || (x.tipo == tipo.Groups[2].Value) == (tipo.Groups[1].Value == "="))
                && (pasta == "" || x.pasta == pasta));
            Rest.Responder(pContexto, 200, new { files = encontrados.Select(x => new { id = x.id }).ToArray() });
        }

        /// <summary>
        /// Cria a pasta ou o arquivo (metadados: name, mimeType, parents) dentro de uma pasta da conta ou na raiz ("root").
        /// </summary>
        private void Criar(HttpListenerContext pContexto, string pConta, Tuple<Dictionary<string, object>, byte[]> pDados)
        {
            var metadados = pDados.Item1;
            string pasta = metadados.ContainsKey("parents") ? ((System.Collections.ArrayList)metadados["parents"]).Cast<string>().FirstOrDefault() : "root";
            ArquivoDrive pai;
            if (!metadados.ContainsKey("name") || string.IsNullOrEmpty((string)metadados["name"]))
            {
                Erro(pContexto, 400, "The file name is required.");
                return;
            }
            if (pasta != "root" && (pasta == null || !arquivos.TryGetValue(pasta, out pai) || pai.dono != pConta || pai.tipo != TipoPasta))
            {
                Erro(pContexto, 404, "File not found: " + pasta + ".");
                return;
            }
            string tipo = metadados.ContainsKey("mimeType") ? (string)metadados["mimeType"] : "application/octet-stream";
            // A file created from metadata alone is refused here, whereas Drive creates it as an
            // empty file.
            if ((tipo == TipoPasta) != (pDados.Item2 == null))
            {
                Erro(pContexto, 400, tipo == TipoPasta ? "A folder has no content." : "Media content is required to create a file.");
                return;
            }
            var arquivo = new ArquivoDrive { id = Guid.NewGuid().ToString("N").Substring(0, 28), nome = (string)metadados["name"], tipo = tipo, pasta = pasta, dono = pConta, conteudo = pDados.Item2 };
            arquivos[arquivo.id] = arquivo;
            Rest.Responder(pContexto, 200, new { id = arquivo.id });
        }

        /// <summary>
        /// Passa a propriedade do arquivo ao usuário informado (só com transferOwnership=true, como no Drive).
        /// </summary>
        private void Proprietario(HttpListenerContext pContexto, ArquivoDrive pArquivo, Dictionary<string, object> pPermissao, bool pTransferir)
        {
            string email = pPermissao.ContainsKey("emailAddress") ? (string)pPermissao["emailAddress"] : "";
            if (!pPermissao.ContainsKey("role") || (string)pPermissao["role"] != "owner" || !pPermissao.ContainsKey("type") || (string)pPermissao["type"] != "user")
            {
                Erro(pContexto, 400, "Only the owner role for a user can be transferred.");
            }
            else if (!pTransferir)
            {
                Erro(pContexto, 403, "The transferOwnership parameter must be enabled when the permission role is 'owner'.");
            }
            else if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                Erro(pContexto, 400, "Invalid email address: " + email);
            }
            else
            {
                // The former owner loses all access, because every request checks dono; in Drive
                // the previous owner keeps writer access after a transfer.
                pArquivo.dono = email;
                Rest.Responder(pContexto, 200, new { kind = "drive#permission", id = email, type = "user", role = "owner", emailAddress = email });
            }
        }

        /// <summary>
        /// Metadados (JSON) e conteúdo de um upload multipart/related.
        /// </summary>
        private static Tuple<Dictionary<string, object>, byte[]> Multipart(HttpListenerRequest pRequisicao)
        {
            string fronteira = "--" + Regex.Match(pRequisicao.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            byte[] corpo;
            using (var memoria = new MemoryStream())
            {
                pRequisicao.InputStream.CopyTo(memoria);
                corpo = memoria.ToArray();
            }
            var latin = Encoding.GetEncoding("ISO-8859-1");
            var partes = latin.GetString(corpo).Split(new[] { fronteira }, StringSplitOptions.None).Skip(1)
                .TakeWhile(x => !x.StartsWith("--"))
                .Select(x => x.Substring(x.IndexOf("\r\n\r\n") + 4, x.Length - x.IndexOf("\r\n\r\n") - 6)).ToList();
            return Tuple.Create(Rest.Json.Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(latin.GetBytes(partes[0]))), latin.GetBytes(partes[1]));
        }

        private static string Base64Url(string pTexto)
        {
            string base64 = pTexto.Replace('-', '+').Replace('_', '/');
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')));
        }

        private static void Erro(HttpListenerContext pContexto, int pStatus, string pMensagem)
        {
            Rest.Responder(pContexto, pStatus, new { error = new { code = pStatus, message = pMensagem } });
        }
    }
}

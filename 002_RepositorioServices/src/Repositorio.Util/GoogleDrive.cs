using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Repositorio.Util
{
    /// <summary>
    /// Arquivos e pastas no Google Drive (API REST v3), acessados com a conta de serviço da configuração de armazenamento.
    /// O endereço raiz das APIs do Google é o urlGoogleApis do arquivo de configuração (padrão https://www.googleapis.com/).
    /// </summary>
    public class GoogleDrive : IDisposable
    {
        private const string TipoPasta = "application/vnd.google-apps.folder";
        private readonly string cUrl;
        private readonly HttpClient cliente = new HttpClient();

        /// <param name="pContaGoogleWorkspace">1: conta do Google Workspace, a conta de serviço age em nome da conta principal.</param>
        /// <param name="pCertificadoDigital">Certificado (PKCS #12) da conta de serviço.</param>
        public GoogleDrive(string pEmailContaServico, string pEmailContaPrincipal, int pContaGoogleWorkspace, string pSenhaCertificadoDigital, byte[] pCertificadoDigital)
        {
            cUrl = ConfigurationManager.AppSettings["urlGoogleApis"] ?? "https://www.googleapis.com/";
            var certificado = new X509Certificate2(pCertificadoDigital, pSenhaCertificadoDigital, X509KeyStorageFlags.Exportable);
            var credencial = new ServiceAccountCredential(new ServiceAccountCredential.Initializer(pEmailContaServico, cUrl + "oauth2/v4/token")
            {
                Scopes = new[] { "https://www.googleapis.com/auth/drive" },
                User = pContaGoogleWorkspace == 1 ? pEmailContaPrincipal : null
            }.FromCertificate(certificado));
            cliente.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", credencial.GetAccessTokenForRequestAsync().Result);
        }

        /// <summary>
        /// Conteúdo do arquivo de id pId.
        /// </summary>
        public byte[] Download(string pId)
        {
            return Enviar(HttpMethod.Get, "drive/v3/files/" + pId + "?alt=media", null).ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Ids dos arquivos (pArquivo true) ou das pastas (false) de nome pNome, dentro da pasta pIdPasta quando informada.
        /// </summary>
        public List<string> ProcurarArquivoId(string pNome, string pIdPasta, bool pArquivo)
        {
            string consulta = "name = '" + pNome.Replace("'", "\\'") + "' and trashed = false and mimeType " + (pArquivo ? "!=" : "=") + " '" + TipoPasta + "'";
            if (!string.IsNullOrEmpty(pIdPasta))
            {
                consulta += " and '" + pIdPasta + "' in parents";
            }
            var resposta = JObject.Parse(Enviar(HttpMethod.Get, "drive/v3/files?fields=files(id)&q=" + Uri.EscapeDataString(consulta), null).ReadAsStringAsync().Result);
            return resposta["files"].Select(x => (string)x["id"]).ToList();
        }

        /// <summary>
        /// Indica se o arquivo (ou pasta) de id pId existe e não está na lixeira.
        /// </summary>
        public bool ArquivoExiste(string pId)
        {
            using (var resposta = cliente.GetAsync(cUrl + "drive/v3/files/" + pId + "?fields=id,trashed").Result)
            {
                if (resposta.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                return !(bool)JObject.Parse(Conteudo(resposta).ReadAsStringAsync().Result)["trashed"];
            }
        }

        /// <summary>
        /// Cria a pasta pNome dentro de pIdPasta e retorna o seu id.
        /// </summary>
        public string CriarDiretorio(string pNome, string pIdPasta)
        {
            string metadados = JsonConvert.SerializeObject(new { name = pNome, mimeType = TipoPasta, parents = new[] { pIdPasta } });
            var resposta = Enviar(HttpMethod.Post, "drive/v3/files?fields=id", new StringContent(metadados, Encoding.UTF8, "application/json"));
            return (string)JObject.Parse(resposta.ReadAsStringAsync().Result)["id"];
        }

        /// <summary>
        /// Grava o arquivo pNome, com a extensão e o conteúdo informados, na pasta pIdPasta e retorna o seu id.
        /// </summary>
        public string UpLoad(string pNome, string pExtensao, byte[] pConteudo, string pIdPasta)
        {
            var multipart = new MultipartContent("related");
            multipart.Add(new StringContent(JsonConvert.SerializeObject(new { name = pNome, parents = new[] { pIdPasta } }), Encoding.UTF8, "application/json"));
            var arquivo = new ByteArrayContent(pConteudo);
            arquivo.Headers.ContentType = new MediaTypeHeaderValue(System.Web.MimeMapping.GetMimeMapping("." + pExtensao));
            multipart.Add(arquivo);
            var resposta = Enviar(HttpMethod.Post, "upload/drive/v3/files?uploadType=multipart&fields=id", multipart);
            return (string)JObject.Parse(resposta.ReadAsStringAsync().Result)["id"];
        }

        /// <summary>
        /// Exclui o arquivo de id pId.
        /// </summary>
        public void Deletar(string pId)
        {
            Enviar(HttpMethod.Delete, "drive/v3/files/" + pId, null);
        }

        /// <summary>
        /// Transfere a propriedade do arquivo de id pId para a conta pEmail.
        /// </summary>
        public void PermissaoProprietario(string pId, string pEmail)
        {
            string permissao = JsonConvert.SerializeObject(new { role = "owner", type = "user", emailAddress = pEmail });
            Enviar(HttpMethod.Post, "drive/v3/files/" + pId + "/permissions?transferOwnership=true", new StringContent(permissao, Encoding.UTF8, "application/json"));
        }

        private HttpContent Enviar(HttpMethod pMetodo, string pCaminho, HttpContent pConteudo)
        {
            return Conteudo(cliente.SendAsync(new HttpRequestMessage(pMetodo, cUrl + pCaminho) { Content = pConteudo }).Result);
        }

        /// <summary>
        /// Conteúdo da resposta; a recusa do Google Drive vira exceção com a mensagem que ele devolveu.
        /// </summary>
        private static HttpContent Conteudo(HttpResponseMessage pResposta)
        {
            if (!pResposta.IsSuccessStatusCode)
            {
                string texto = pResposta.Content.ReadAsStringAsync().Result;
                string mensagem = texto.StartsWith("{") ? (string)JObject.Parse(texto).SelectToken("error.message") : texto;
                throw new Exception($"Google Drive recusou ({(int)pResposta.StatusCode}): {mensagem}");
            }
            return pResposta.Content;
        }

        public void Dispose()
        {
            cliente.Dispose();
        }
    }
}

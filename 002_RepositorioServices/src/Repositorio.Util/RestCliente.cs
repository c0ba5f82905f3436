/*
 * Builds and sends one HTTP request with HttpWebRequest from state set up beforehand: the
 * constructors fix address, verb and content type, login stores an Authorization value, and
 * adicionaParametro queues header, form-body or file parameters. MakeRequest reads all of that
 * state when it runs, so login and parameters must be set first; it never clears parametros, so a
 * second call sends them again. The body is postDados, else the RequestBody parameters
 * URL-encoded, else a multipart body when the content type is exactly multipart/form-data.
 * WebException failures come back inside the RestRetorno instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Repositorio.Util
{
    /// <summary>
    /// Requisição REST: endereço, verbo, tipo de conteúdo, autenticação, parâmetros (cabeçalho ou corpo) e certificado do cliente.
    /// </summary>
    public class RestCliente
    {
        /// <summary>
        /// Base address; it may already carry a query string, which the header-to-URL step accounts
        /// for.
        /// </summary>
        private readonly string cUrl;
        private readonly HttpVerb verbo;
        private readonly string cContentType;
        /// <summary>
        /// Not readonly because MakeRequest replaces it whenever the certificado bytes are set.
        /// </summary>
        private X509Certificate2 certificadoCliente;
        /// <summary>
        /// Complete Authorization header value built by login; null means no Authorization header
        /// is sent.
        /// </summary>
        private string cAutorizacao;
        /// <summary>
        /// Set by login; when true, header parameters go into the query string instead of HTTP
        /// headers.
        /// </summary>
        private bool bParametrosNaUrl;
        private readonly bool bIgnorarCertificadoServidor;

        /// <summary>
        /// Chains to the full constructor with no client certificate and no override of server
        /// certificate checking.
        /// </summary>
        public RestCliente(string pUrl, HttpVerb pVerbo)
            : this(pUrl, pVerbo, null, (X509Certificate2)null, false)
        {
        }

        public RestCliente(string pUrl, HttpVerb pVerbo, string pContentType)
            : this(pUrl, pVerbo, pContentType, (X509Certificate2)null, false)
        {
        }

        /// <param name="pRecurso">Recurso do serviço, acrescentado ao endereço (por exemplo "EncryptUrl").</param>
        public RestCliente(string pUrl, HttpVerb pVerbo, string pContentType, string pRecurso)
            : this(pUrl + pRecurso, pVerbo, pContentType, (X509Certificate2)null, false)
        {
        }

        /// <summary>
        /// Every other constructor ends here, so parametros is always created before
        /// adicionaParametro can run.
        /// </summary>
        public RestCliente(string pUrl, HttpVerb pVerbo, string pContentType, X509Certificate2 pCertificado, bool pIgnorarCertificadoServidor)
        {
            cUrl = pUrl;
            verbo = pVerbo;
            cContentType = pContentType;
            certificadoCliente = pCertificado;
            bIgnorarCertificadoServidor = pIgnorarCertificadoServidor;
            parametros = new List<RestParametro>();
        }

        /// <summary>
        /// Corpo da requisição; quando vazio, os parâmetros RequestBody vão no corpo como formulário.
        /// </summary>
        public string postDados { get; set; }
        /// <summary>
        /// MakeRequest reads only Header, HEADER, RequestBody and ARQUIVO_BINARIO entries; it does
        /// not send entries of any other type.
        /// </summary>
        public List<RestParametro> parametros { get; set; }
        /// <summary>
        /// Certificado do cliente (PKCS #12) e a sua senha.
        /// </summary>
        public byte[] certificado { get; set; }
        public string senhaCertificado { get; set; }

        /// <summary>
        /// Keeps the Basic/Bearer prefix and sends header parameters as headers.
        /// </summary>
        public void login(TipoAutenticacao pTipo, string pUsuario, string pSenha)
        {
            login(pTipo, pUsuario, pSenha, true, false);
        }

        /// <param name="pIncluirTipo">Inclui o tipo (Basic/Bearer) antes das credenciais no cabeçalho Authorization.</param>
        /// <param name="pParametrosNaUrl">Os parâmetros de cabeçalho vão na URL (query string).</param>
        public void login(TipoAutenticacao pTipo, string pUsuario, string pSenhaToken, bool pIncluirTipo, bool pParametrosNaUrl)
        {
            // Set before the switch, so it takes effect even when the type gets no authorization.
            bParametrosNaUrl = pParametrosNaUrl;
            switch (pTipo)
            {
                case TipoAutenticacao.BASIC:
                    // Example: user "a" and password "b" become "a:b", Base64 "YTpi", giving
                    // "Basic YTpi".
                    cAutorizacao = (pIncluirTipo ? "Basic " : "") + Convert.ToBase64String(Encoding.UTF8.GetBytes(pUsuario + ":" + pSenhaToken));
                    break;
                // Both types send the token as given; pUsuario is not used.
                case TipoAutenticacao.BearerToken:
                case TipoAutenticacao.OAuth2:
                    cAutorizacao = (pIncluirTipo ? "Bearer " : "") + pSenhaToken;
                    break;
                // Clears any earlier login, so no Authorization header is sent.
                default:
                    cAutorizacao = null;
                    break;
            }
        }

        public void adicionaParametro(string pNome, string pValor, TipoParametro pTipo)
        {
            adicionaParametro(new RestParametro { nome = pNome, valor = pValor, tipo = pTipo });
        }

        /// <summary>
        /// Duplicates are kept; for headers with the same name the last one wins when they are
        /// applied.
        /// </summary>
        public void adicionaParametro(RestParametro pParametro)
        {
            parametros.Add(pParametro);
        }

        public RestRetorno MakeRequest(bool pDefinirProtocolo)
        {
            return MakeRequest(TipoClient.HttpWebRequest, pDefinirProtocolo, SecurityProtocolType.Tls12);
        }

        public RestRetorno MakeRequest(TipoClient pTipo)
        {
            return MakeRequest(pTipo, false, SecurityProtocolType.Tls12);
        }

        /// <summary>
        /// Envia a requisição (um endereço de fora passa pelo EnderecoExterno). descricaoRetorno e responseValue trazem o corpo
        /// da resposta; situacao Sucesso (2xx) ou Erro, quando descricaoRetorno traz a mensagem da falha se não houve resposta.
        /// </summary>
        /// <param name="pTipo">Todos os tipos de cliente são atendidos pela mesma requisição HTTP.</param>
        /// <param name="pDefinirProtocolo">Usa o protocolo de segurança pProtocolo nas conexões.</param>
        public RestRetorno MakeRequest(TipoClient pTipo, bool pDefinirProtocolo, SecurityProtocolType pProtocolo)
        {
            // Combines pProtocolo with the process-wide setting using OR, so protocols are only
            // added, and every later connection in the process is affected.
            if (pDefinirProtocolo)
            {
                ServicePointManager.SecurityProtocol |= pProtocolo;
            }

            // Both spellings of the header type are treated the same.
            var cabecalhos = parametros.Where(x => x.tipo == TipoParametro.Header || x.tipo == TipoParametro.HEADER).ToList();
            string url = cUrl;
            if (bParametrosNaUrl && cabecalhos.Any())
            {
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", cabecalhos.Select(x => Uri.EscapeDataString(x.nome) + "=" + Uri.EscapeDataString(x.valor ?? "")));
                // Only the local copy is cleared, so these parameters are not also sent as
                // headers.
                cabecalhos.Clear();
            }

            var requisicao = (HttpWebRequest)WebRequest.Create(EnderecoExterno.Url(url));
            // The HttpVerb member name is used as the HTTP method text.
            requisicao.Method = verbo.ToString();
            requisicao.Accept = cContentType;
            if (bIgnorarCertificadoServidor)
            {
                // Accepts any server certificate, for this request only.
                requisicao.ServerCertificateValidationCallback = (remetente, certificadoServidor, cadeia, erros) => true;
            }
            if (cAutorizacao != null)
            {
                requisicao.Headers[HttpRequestHeader.Authorization] = cAutorizacao;
            }
            // Applied after Authorization, so a header parameter named Authorization replaces the
            // value from login.
            cabecalhos.ForEach(x => requisicao.Headers[x.nome] = x.valor);
            if (certificado != null)
            {
                // Bytes from certificado take precedence over the constructor's certificate and
                // stay in place for later calls.
                certificadoCliente = new X509Certificate2(certificado, senhaCertificado);
            }
            if (certificadoCliente != null)
            {
                requisicao.ClientCertificates.Add(certificadoCliente);
            }

            string corpo = postDados;
            var formulario = parametros.Where(x => x.tipo == TipoParametro.RequestBody).ToList();
            // postDados wins when it is not empty; otherwise form fields such as a=1 and b="x&y"
            // give "a=1&b=x%26y".
            if (string.IsNullOrEmpty(corpo) && formulario.Any())
            {
                corpo = string.Join("&", formulario.Select(x => Uri.EscapeDataString(x.nome) + "=" + Uri.EscapeDataString(x.valor ?? "")));
            }
            // A boundary of 32 hex digits from a new GUID, used only when the content type is
            // exactly multipart/form-data.
            string limite = cContentType == "multipart/form-data" ? Guid.NewGuid().ToString("N") : null;
            // GET never sends a body. Multipart builds its body from the parameters and ignores
            // corpo, and an empty postDados with no form fields still writes a zero-length body.
            if (verbo != HttpVerb.GET && (corpo != null || limite != null))
            {
                requisicao.ContentType = limite == null ? cContentType : cContentType + "; boundary=" + limite;
                byte[] dados = limite == null ? Encoding.UTF8.GetBytes(corpo) : CorpoMultipart(limite);
                try
                {
                    using (var envio = requisicao.GetRequestStream())
                    {
                        envio.Write(dados, 0, dados.Length);
                    }
                }
                catch (WebException ex)
                {
                    // If the body cannot be sent, the call returns at once without reading any
                    // response.
                    return new RestRetorno { situacao = SituacaoRetorno.Erro, descricaoRetorno = ex.Message };
                }
            }

            var retorno = new RestRetorno();
            try
            {
                using (var resposta = (HttpWebResponse)requisicao.GetResponse())
                {
                    retorno.responseValue = Ler(resposta);
                    // On success both fields hold the same response text.
                    retorno.descricaoRetorno = retorno.responseValue;
                    retorno.situacao = SituacaoRetorno.Sucesso;
                }
            }
            catch (WebException ex)
            {
                retorno.situacao = SituacaoRetorno.Erro;
                // The exception message is kept only when the server sent no response; otherwise
                // it is replaced by the error body that follows.
                retorno.descricaoRetorno = ex.Message;
                if (ex.Response != null)
                {
                    using (var resposta = (HttpWebResponse)ex.Response)
                    {
                        retorno.responseValue = Ler(resposta);
                        retorno.descricaoRetorno = retorno.responseValue;
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Corpo multipart/form-data: os parâmetros RequestBody como campos e os ARQUIVO_BINARIO como arquivos (nome do arquivo no valor).
        /// </summary>
        private byte[] CorpoMultipart(string pLimite)
        {
            // Each part is a boundary line, headers, a blank line, the content and CRLF; file
            // parts use the arquivo bytes and name the file from valor, or from nome when valor is
            // null.
            var partes = new List<byte[]>();
            foreach (var parametro in parametros.Where(x => x.tipo == TipoParametro.RequestBody || x.tipo == TipoParametro.ARQUIVO_BINARIO))
            {
                bool bArquivo = parametro.tipo == TipoParametro.ARQUIVO_BINARIO;
                partes.Add(Encoding.UTF8.GetBytes("--" + pLimite + "\r\nContent-Disposition: form-data; name=\"" + parametro.nome + "\""
                    + (bArquivo ? "; filename=\"" + (parametro.valor ?? parametro.nome) + "\"\r\nContent-Type: application/octet-stream" : "") + "\r\n\r\n"));
                partes.Add(bArquivo ? parametro.arquivo : Encoding.UTF8.GetBytes(parametro.valor ?? ""));
                partes.Add(Encoding.UTF8.GetBytes("\r\n"));
            }
            // The closing boundary ends with "--" to mark the end of the multipart body.
            partes.Add(Encoding.UTF8.GetBytes("--" + pLimite + "--\r\n"));
            return partes.SelectMany(x => x).ToArray();
        }

        private static string Ler(HttpWebResponse pResposta)
        {
            // Always decoded as UTF-8, whatever charset the response declares.
            using (var leitor = new StreamReader(pResposta.GetResponseStream(), Encoding.UTF8))
            {
                return leitor.ReadToEnd();
            }
        }
    }
}

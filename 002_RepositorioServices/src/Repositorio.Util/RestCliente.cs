using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Repositorio.Util
{
    public class RestCliente
    {
        public RestCliente()
        {
        }

        public RestCliente(string pStrUrl, object pPOST)
        {
        }

        public RestCliente(object p1, object pPOST, string p3)
            : this(Convert.ToString(p1), (HttpVerb)pPOST, p3, null, false)
        {
        }

        public RestCliente(string pSUrl, object pPOST, string p3, string p4)
        {
        }

        private string cUrl;
        private HttpVerb verbo;
        private string cContentType;

        /// <param name="pContentType">Tipo do conteúdo enviado e aceito na resposta.</param>
        /// <param name="pCertificado">Certificado do cliente, quando o serviço o exige.</param>
        public RestCliente(string pCUrlWebService, HttpVerb pPOST, string pContentType, X509Certificate2 pCertificado, bool p5)
        {
            cUrl = pCUrlWebService;
            verbo = pPOST;
            cContentType = pContentType;
            certificado = pCertificado;
        }

        public string postDados { get; set; }
        public List<object> parametros { get; set; }
        public X509Certificate2 certificado { get; set; }
        public string senhaCertificado { get; set; }

        public void login(object pBASIC, object pWsoauth2clientid, object pWsoauth2clientsecret)
        {
            throw new NotImplementedException();
        }

        public RestRetorno MakeRequest(TipoClient pTipoClient)
        {
            return MakeRequest(pTipoClient, false, SecurityProtocolType.Tls12);
        }

        /// <summary>
        /// Faz a requisição (com postDados no corpo, em POST) e devolve o corpo da resposta em descricaoRetorno:
        /// situacao Sucesso, ou Erro com a resposta de erro do servidor ou a mensagem da falha.
        /// </summary>
        public RestRetorno MakeRequest(TipoClient pHttp, bool p2, SecurityProtocolType pTls12)
        {
            ServicePointManager.SecurityProtocol |= pTls12;
            var requisicao = (HttpWebRequest)WebRequest.Create(EnderecoExterno.Url(cUrl));
            requisicao.Method = verbo.ToString();
            requisicao.Accept = cContentType;
            if (certificado != null)
            {
                requisicao.ClientCertificates.Add(certificado);
            }
            try
            {
                if (verbo == HttpVerb.POST)
                {
                    requisicao.ContentType = cContentType;
                    byte[] corpo = Encoding.UTF8.GetBytes(postDados ?? "");
                    using (var envio = requisicao.GetRequestStream())
                    {
                        envio.Write(corpo, 0, corpo.Length);
                    }
                }
                using (var resposta = requisicao.GetResponse())
                {
                    string conteudo = Ler(resposta);
                    return new RestRetorno { situacao = SituacaoRetorno.Sucesso, descricaoRetorno = conteudo, responseValue = conteudo };
                }
            }
            catch (WebException ex)
            {
                return new RestRetorno { situacao = SituacaoRetorno.Erro, descricaoRetorno = ex.Response == null ? ex.Message : Ler(ex.Response) };
            }
        }

        private static string Ler(WebResponse pResposta)
        {
            using (var leitor = new StreamReader(pResposta.GetResponseStream(), Encoding.UTF8))
            {
                return leitor.ReadToEnd();
            }
        }

        public void login(object pBearerToken, object p2, object pToken, bool p4, bool p5)
        {
            throw new NotImplementedException();
        }

        public void adicionaParametro(string p1, object pApplicationkey, object pHeader)
        {
            throw new NotImplementedException();
        }

        public void adicionaParametro(RestParametro p1)
        {
            throw new NotImplementedException();
        }

        public RestRetorno MakeRequest(bool p1)
        {
            throw new NotImplementedException();
        }
    }
}

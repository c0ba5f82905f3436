using System;
using System.Collections.Generic;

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
        {
        }

        public RestCliente(string pSUrl, object pPOST, string p3, string p4)
        {
        }

        private string cUrl;
        private HttpVerb eMetodo;
        private string cContentType;
        private System.Security.Cryptography.X509Certificates.X509Certificate2 oCertificado;

        /// <summary>
        /// Requisição a pUrl com o certificado digital do cliente (web services da SEFAZ).
        /// </summary>
        public RestCliente(string pUrl, HttpVerb pMetodo, string pContentType, System.Security.Cryptography.X509Certificates.X509Certificate2 pCertificado, bool p5)
        {
            cUrl = pUrl;
            eMetodo = pMetodo;
            cContentType = pContentType;
            oCertificado = pCertificado;
        }

        public string postDados { get; set; }
        public List<object> parametros { get; set; }
        public string senhaCertificado { get; set; }

        public void login(object pBASIC, object pWsoauth2clientid, object pWsoauth2clientsecret)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Envia postDados e devolve a resposta: situacao Success quando o servidor responde com sucesso (2xx);
        /// senão Erro, com o status e o conteúdo em descricaoRetorno.
        /// </summary>
        public RestRetorno MakeRequest(TipoClient pTipoClient, bool p2, System.Net.SecurityProtocolType pProtocolo)
        {
            System.Net.ServicePointManager.SecurityProtocol = pProtocolo;
            var requisicao = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(cUrl);
            requisicao.Method = eMetodo.ToString();
            requisicao.ContentType = cContentType;
            if (oCertificado != null)
            {
                requisicao.ClientCertificates.Add(oCertificado);
            }
            if (eMetodo == HttpVerb.POST)
            {
                byte[] dados = System.Text.Encoding.UTF8.GetBytes(postDados ?? "");
                using (var corpo = requisicao.GetRequestStream())
                {
                    corpo.Write(dados, 0, dados.Length);
                }
            }
            System.Net.HttpWebResponse resposta;
            try
            {
                resposta = (System.Net.HttpWebResponse)requisicao.GetResponse();
            }
            catch (System.Net.WebException ex) when (ex.Response != null)
            {
                resposta = (System.Net.HttpWebResponse)ex.Response;
            }
            using (resposta)
            using (var leitor = new System.IO.StreamReader(resposta.GetResponseStream()))
            {
                string conteudo = leitor.ReadToEnd();
                bool sucesso = (int)resposta.StatusCode >= 200 && (int)resposta.StatusCode < 300;
                return new RestRetorno
                {
                    situacao = sucesso ? SituacaoRetorno.Success : SituacaoRetorno.Erro,
                    descricaoRetorno = sucesso ? null : string.Format("{0} {1}: {2}", (int)resposta.StatusCode, resposta.StatusDescription, conteudo),
                    responseValue = conteudo
                };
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

/*
 * Posts an object serialized as JSON to a web service and reports the outcome in a
 * retornoRequestJSON. The result holds the sent body, the response body, an error flag and a
 * message. WebServiceTelnetoIntegra sets the flag both for non-success status codes and for
 * exceptions it catches. TransmitirTelnetoIntegra starts that task, spins until it completes and
 * returns its result.
 */
using Repositorio.DAL.Contexto;
using Repositorio.Util;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text;
using System.Net.Http.Headers;
using System;

namespace Repositorio.Services.TaltaRix.TelnetoIntegra
{
    /* Transmitir uma nota telneto-integra */
    public class TelnetoIntegra
    {

        #region RetornoJSON

        /// <summary>
        /// Classe referente a request json para o Web Service
        /// </summary>
        public class retornoRequestJSON
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            /// <summary>
            /// This is filled before the post, so the sent text is kept even when the call fails
            /// afterwards.
            /// </summary>
            public string jsonEnvio { get; set; }
            /// <summary>
            /// This stays null when the response body could not be read or the call threw.
            /// </summary>
            public string jsonRetorno { get; set; }
            public retornoRequestJSON() { }
        }

        #endregion RetornoJSON


        #region Method
        /// <summary>
        /// Transmitir uma nota telneto-integra
        /// </summary>
        /// <param name="pUrlWebService">Url do Web Service</param>
        /// <param name="pToken">Token</param>
        /// <param name="pJsonEnvio">Objetoto (Mensagem Json)</param>
        /// <returns>retorno retornoRequestJSON com a mensagem de erro ou Json do retorno</returns>
        async private Task<retornoRequestJSON> WebServiceTelnetoIntegra(string pUrlWebService, string pToken, object pJsonEnvio)
        {
            retornoRequestJSON retorno = new retornoRequestJSON();
            retorno.erro = false;

            try
            {

                System.Net.Http.HttpClient webClient = new System.Net.Http.HttpClient();
                // 5 * 60 * 1000 ms is 300000 ms, or five minutes; a request that runs longer ends
                // in the catch below with erro set.
                webClient.Timeout = TimeSpan.FromMilliseconds(5 * 60 * 1000);

                HttpResponseMessage response = null;

                // Without a token, the request goes out with no Authorization header.
                if (!string.IsNullOrEmpty(pToken))
                {
                    webClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", pToken);
                }

                var content = new StringContent(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(pJsonEnvio), System.Text.Encoding.UTF8, "application/json");
                // Reading the content back captures the exact UTF-8 text that is posted.
                retorno.jsonEnvio = await content.ReadAsStringAsync();

                response = await webClient.PostAsync(pUrlWebService, content);

                /* Caso o WebService retorne uma response de erro */
                if (!response.IsSuccessStatusCode)
                {
                    // Reading the error body has its own try so that a read failure cannot replace
                    // the status-code message; jsonRetorno is then left empty and the shorter
                    // message is used.
                    try
                    {
                        retorno.jsonRetorno = await response.Content.ReadAsStringAsync();
                    }
                    catch { }

                    retorno.erro = true;

                    // When there is a body, the message also appends two line breaks and "JSON
                    // Retorno:" followed by the body.
                    if (string.IsNullOrEmpty(retorno.jsonRetorno))
                    {
                        retorno.mensagem = string.Format("Não foi possível consumir o Web Service Telneto Integra - status code: {0}, ReasonPhrase: {1}, RequestMessage: {2}.",
                                                 response.StatusCode, response.ReasonPhrase, response.RequestMessage);
                    }
                    else
                    {
                        retorno.mensagem = string.Format("Não foi possível consumir o Web Service Telneto Integra - status code: {0}, ReasonPhrase: {1}, RequestMessage: {2}, {3}.", response.StatusCode, response.ReasonPhrase, response.RequestMessage, Environment.NewLine + Environment.NewLine + "JSON Retorno: " + retorno.jsonRetorno);
                    }
                
                    // This returns early so the success path below does not read the body a second
                    // time.
                    return retorno;
                }

                retorno.erro = false;
                retorno.jsonRetorno = await response.Content.ReadAsStringAsync();
                
            }
            catch (Exception ex)
            {
                /* ERRO TRATADO - PROBLEMAS COM CONEXÃO, NAO FAZER RETORNO */

                string strMsg = ex.Message == null ? "" : ex.Message.ToString();
                if (ex.InnerException != null) ex.InnerException.ToString();
                if (ex.StackTrace != null) ex.StackTrace.ToString();

                retorno.erro = true;
                // Only the top-level exception's Message is reported; the inner exception and
                // stack trace do not reach the caller.
                retorno.mensagem = string.Format("Erro: {0}", strMsg);
            }

            return retorno;
        }


        public retornoRequestJSON TransmitirTelnetoIntegra(string pUrlWebService, string pToken, object pJsonEnvio)
        {
            Task<retornoRequestJSON> resultTask = this.WebServiceTelnetoIntegra(pUrlWebService, pToken, pJsonEnvio);
            // Polls IsCompleted in a tight loop, keeping the calling thread busy until the request
            // finishes or reaches the five-minute timeout; Result then returns without blocking.
            do { } while (!resultTask.IsCompleted);

            return resultTask.Result;
        }

        #endregion Method
    }
}

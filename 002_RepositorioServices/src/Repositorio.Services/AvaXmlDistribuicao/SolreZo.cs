/*
 * Calls a remote service's SincronizarArmazenamento operation for one ID with an HTTP GET and
 * wraps the outcome in a small result object. A success status sets erro to false and keeps the
 * response body as text. A non-success status sets erro to true, builds a message from the status,
 * reason and request, and writes a warning through the log field. An exception inside the call
 * sets erro to true and puts its details into mensagem.
 */
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Globalization;
using System.IO.Compression;
using System.Net.Http;

namespace Repositorio.Services.AvaXmlDistribuicao
{
    public class SolreZo
    {
        private static string EventoWindowsLog = "Ava_XMLDistribuicaoService";
        private static string EventoWindowsFonte = "ServicoCopiaXMLDistribuicao";
        /// <summary>
        /// Per-instance logger with a fixed service code and event log names; only the non-success
        /// status path writes to it.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log = new Maintenance.LogIncluir(enuCodigoServico.AvaRastreamento, EventoWindowsLog, EventoWindowsFonte, null, false, false, false, false, false);
        public async System.Threading.Tasks.Task<retornoWSSolreZo> WebServiceSolreZo(long pID, string pUrlWS)
        {
            var retornoWS = new retornoWSSolreZo();

            try
            {
                HttpClient client = new HttpClient();
                // 300000 ms is five minutes.
                client.Timeout = TimeSpan.FromMilliseconds(300000);

                HttpResponseMessage resposta = null;
                var provider = new CultureInfo("pt-BR");

                // Plain concatenation, so pUrlWS must end with a slash: a base ending in "/" with
                // ID 42 gives ".../Arquivo.svc/SincronizarArmazenamento/42".
                string url = pUrlWS + "Arquivo.svc/SincronizarArmazenamento/" + pID;

                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);

                resposta = await client.SendAsync(httpRequestMessage);

                if (!resposta.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service SincronizarArmazenamento - status code: {0}, ReasonPhrase: {1}, RequestMessage: {2}.", resposta.StatusCode, resposta.ReasonPhrase, resposta.RequestMessage);

                    log.GravarLog(enuTipoLog.Warning, this.ToString() + ".WebServiceSolreZo", retornoWS.mensagem);
                }
                else
                {
                    retornoWS.erro = false;
                    retornoWS.jsonRetorno = await resposta.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                // A null part becomes an empty string, so the message still has all three labelled
                // sections.
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retornoWS.erro = true;
                retornoWS.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", Message, InnerException, StackTrace);
            }

            return retornoWS;
        }

        /// <summary>
        /// Only one outcome is filled per call: mensagem on failure, jsonRetorno on success.
        /// </summary>
        public class retornoWSSolreZo
        {
            public bool erro { get; set; }

            public string mensagem { get; set; }

            public string jsonEnvio { get; set; }

            public string jsonRetorno { get; set; }
        }
    }
}

/*
 * Runs one occurrence import, identified by an ediimportacao id, and supplies the HTTP and token
 * plumbing that platform classes use. ExecutarImportacaoOcorrencia loads the import record, then
 * its cadastrointegracao, then the web-service URL for that integration's environment. It hands
 * off to Plataforma.Comprovei when the integration type matches. The platform calls back into
 * ValidarToken, which may run GerarToken, ProcessarRetornoToken and
 * AtualizarTokenConfiguracaoPlataforma to fetch, save and apply a fresh token. It also calls
 * ConsumirWebService, which waits on ConsumirWS and logs both JSON bodies with secrets masked. The
 * public entry point turns exceptions into a RetornoWS with erro set, while the token helpers
 * throw.
 */
using Google.Apis.Auth;
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.SolreZo.ImportacaoOcorrencia.Plataforma;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo.ImportacaoOcorrencia
{
    /// <summary>
    /// The constructor must run before any other member, because it builds the logger that every
    /// method writes through.
    /// </summary>
    public class AvaImportacao
    {
        /// <summary>
        /// These event-log names are passed to the maintenance objects, the logger and the platform
        /// class, so all of them log to the same place.
        /// </summary>
        private string EventoWindowsLog = null;
        private string EventoWindowsFonte = null;
        private Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Supplies the logDebug, logError, logWarning and logSQL flags that control which levels
        /// the logger records.
        /// </summary>
        private Maintenance.TaltaRix ParametroTaltaRix;
        private LogIncluir log;

        /// <summary>
        /// Masks the string value of any JSON key made of letters or underscores that ends in
        /// lowercase senha or token. For example {"solicitante_senha":"abc","access_token":"x1"}
        /// becomes {"solicitante_senha":"***","access_token":"***"}. Keys such as "Senha" or
        /// "accessToken" do not match, and neither do non-string values. Null or empty input is
        /// returned unchanged, which covers requests that had no body.
        /// </summary>
        internal static string OcultarSegredos(string pJson)
        {
            if (String.IsNullOrEmpty(pJson))
                return pJson;
            return Regex.Replace(pJson, "(\"[A-Za-z_]*(senha|token)\"\\s*:\\s*)\"[^\"]*\"", "$1\"***\"");
        }

        /// <summary>
        /// Always sends a POST to the base URL joined directly to the method name. Exceptions such
        /// as DNS failures or timeouts are caught and reported through erro and mensagem, so
        /// callers check the flag instead of catching.
        /// </summary>
        public async Task<RetConsumoWS> ConsumirWS(object pJsonEnvio, string pMetodo, string pUrlWebService)
        {
            RetConsumoWS retornoWS = new RetConsumoWS();
            try
            {
                string cUrl = pUrlWebService;

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Raises the serializer's length limit so that large payloads do not make
                // Serialize throw.
                serializer.MaxJsonLength = 500000000;

                // With no payload the POST is sent without a body and jsonEnvio stays null.
                HttpContent content = null;
                if (pJsonEnvio != null)
                {
                    content = new StringContent(serializer.Serialize(pJsonEnvio), Encoding.UTF8, "application/json");
                    retornoWS.jsonEnvio = await content.ReadAsStringAsync();
                }

                // The timeout is 5 × 60 × 1000 ms, which is five minutes.
                HttpClient client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(5 * 60 * 1000) };

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The URL is built by plain concatenation, so pUrlWebService must already end with
                // a separator. The callers ensure this by appending "/" and then "prod/" or
                // "dev/".
                var response = await client.PostAsync(cUrl + pMetodo, content);

                // The body is read before the status check so that an error response's text can go
                // into the message.
                retornoWS.jsonRetorno = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;
                    // Uses the response body as the error detail when there is one, and otherwise
                    // the description of the request message.
                    if (!String.IsNullOrEmpty(retornoWS.jsonRetorno))
                        retornoWS.mensagem = String.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, retornoWS.jsonRetorno);
                    else
                        retornoWS.mensagem = String.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, response.RequestMessage);
                }
                else
                    retornoWS.erro = false;
            }
            catch (Exception e)
            {
                var Message = e.Message == null ? "" : e.Message.ToString();
                var InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                var StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                retornoWS.erro = true;
                retornoWS.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", Message, InnerException, StackTrace);
            }
            return retornoWS;
        }

        /// <summary>
        /// Makes the async call synchronous by spinning on IsCompleted until the task finishes,
        /// then logs the request and response bodies through OcultarSegredos. pCadastroIntegracao
        /// must not be null, because its id tags the log entries.
        /// </summary>
        public RetConsumoWS ConsumirWebService(object pJsonEnvio, string pUrl, string pMetodo, cadastrointegracao pCadastroIntegracao)
        {
            var retorno = ConsumirWS(pJsonEnvio, pMetodo, pUrl);
            while (!retorno.IsCompleted)
            {/*NADA*/}

            log.GravarLog(enuTipoLog.Debug, ToString() + ".ConsumirWebService", "Consumo de WebService: Json de envio: " + OcultarSegredos(retorno.Result.jsonEnvio), null, 998, pCadastroIntegracao.id, 35);
            log.GravarLog(enuTipoLog.Debug, ToString() + ".ConsumirWebService", "Consumo de WebService: Json de retorno: " + OcultarSegredos(retorno.Result.jsonRetorno), null, 998, pCadastroIntegracao.id, 35);

            return retorno.Result;
        }

        /// <summary>
        /// Refreshes the token when it is empty, has no expiry, or expires within five minutes. For
        /// example, with an expiry of 10:00:00, a current time of 09:55:00 gives 09:55 &lt;= 09:55,
        /// so a refresh runs; at 09:54:59 the token is kept. The same object is updated in place
        /// and returned, so callers can ignore the return value.
        /// </summary>
        public cadastrointegracao ValidarToken(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, string pMetodo)
        {
            log.GravarLog(enuTipoLog.Debug, ToString() + ".ValidarToken", "Entrou para validar Token", null, 998, pCadastroIntegracao.id, 35);
            var culture = new System.Globalization.CultureInfo("pt-BR");
            RetNovoToken retNovoToken = new RetNovoToken();
            if (String.IsNullOrEmpty(pCadastroIntegracao.token) | (!pCadastroIntegracao.dttokenexpira.HasValue))
                retNovoToken = GerarToken(pTransacao, pCadastroIntegracao, pUrl, pMetodo);
            else
            {
                // Formatting and reparsing with pt-BR drops the fractional seconds from the
                // current time before the comparison.
                DateTime dtAgora = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", culture), culture);
                if (Convert.ToDateTime(pCadastroIntegracao.dttokenexpira).AddMinutes(-5) <= dtAgora)
                    retNovoToken = GerarToken(pTransacao, pCadastroIntegracao, pUrl, pMetodo);
            }
            // retNovoToken starts as an empty instance, so when no refresh runs novoToken is empty
            // and the integration object is left as it is.
            if ((retNovoToken != null) && (!String.IsNullOrEmpty(retNovoToken.novoToken)))
            {
                pCadastroIntegracao.token = retNovoToken.novoToken;
                pCadastroIntegracao.dttokenexpira = retNovoToken.novaValidadeToken;
            }
            // Only "***" is logged in place of the token, so the value itself never reaches the
            // log.
            log.GravarLog(enuTipoLog.Debug, ToString() + ".ValidarToken", "Token: " + (String.IsNullOrEmpty(pCadastroIntegracao.token) ? "" : "***") + " Expiração: " + pCadastroIntegracao.dttokenexpira, null, 998, pCadastroIntegracao.id, 35);
            return pCadastroIntegracao;
        }

        /// <summary>
        /// Requires usuario and senha on the integration and a URL, and throws if any is missing.
        /// The credentials actually sent come from the GerenciadoraRisco_Configuracao row with
        /// grupo 1, empresa 1 and idgerenciadorarisco 12.
        /// </summary>
        private RetNovoToken GerarToken(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, string pMetodo)
        {
            log.GravarLog(enuTipoLog.Debug, ToString() + ".GerarToken", "Entrou para gerar novo Token", null, 998, pCadastroIntegracao.id, 35);
            if (String.IsNullOrEmpty(pCadastroIntegracao.usuario))
                throw new Exception("Usuario não informado nas configurações da integração");
            if (String.IsNullOrEmpty(pCadastroIntegracao.senha))
                throw new Exception("Senha não informado nas configurações da integração");

            if (String.IsNullOrEmpty(pUrl))
                throw new Exception("URL de Produção/Homologação não informada nas URL da integração.");
            GerenciadoraRisco_Configuracao gerenciador = new gerenciadoraRisco_ConfiguracaoRepositorio(pTransacao.getContext()).Get(x => x.grupo == 1 && x.empresa == 1 && x.idgerenciadorarisco == 12).FirstOrDefault();
            if (gerenciador == null)
                throw new Exception("Configurações da plataforma não encontrada");

            // The serialized key solicitante_senha ends in senha, so the debug log of this request
            // shows it masked.
            EnvToken oEnvToken = new EnvToken();
            oEnvToken.solicitante_id = gerenciador.usuariogerenciadorarisco;
            oEnvToken.solicitante_senha = gerenciador.senhagerenciadorarisco;

            var RetornoWs = ConsumirWebService(oEnvToken, pUrl, pMetodo, pCadastroIntegracao);
            return ProcessarRetornoToken(pTransacao, pCadastroIntegracao, RetornoWs);
        }

        /// <summary>
        /// Throws on a transport error or when verify is not "true" in any letter case. A string
        /// token_detail is added to msg for the error text, while an object is converted to
        /// TokenDetail.
        /// </summary>
        private RetNovoToken ProcessarRetornoToken(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, RetConsumoWS pRetornoWS)
        {
            RetNovoToken retToken = null;

            if (!pRetornoWS.erro)
            {
                JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
                RetToken retornoToken = jsSerializer.Deserialize<RetToken>(pRetornoWS.jsonRetorno);

                TokenDetail tokenDetail = null;
                if (retornoToken.token_detail is string)
                {
                    retornoToken.msg = retornoToken.msg + retornoToken.token_detail?.ToString();
                }
                else
                {
                    // The loosely typed token_detail is round-tripped through Json.NET so that
                    // JavaScriptSerializer can bind it to TokenDetail.
                    tokenDetail = jsSerializer.Deserialize<TokenDetail>(JsonConvert.SerializeObject(retornoToken.token_detail));
                }

                if (retornoToken.verify.ToLower() == "true")
                    retToken = AtualizarTokenConfiguracaoPlataforma(pTransacao, pCadastroIntegracao, retornoToken, tokenDetail);
                else
                    throw new Exception("Erro ao obter Token: " + retornoToken.msg);
            }
            else
                throw new Exception("Erro ao obter Token: " + pRetornoWS.mensagem);

            return retToken;
        }

        /// <summary>
        /// Reloads the integration row by id and stores the new access_token with an expiry of now
        /// plus expires_in seconds. For example, expires_in 3600 at 10:00 gives 11:00. It returns
        /// the same pair so that ValidarToken can copy it onto the caller's in-memory object.
        /// Throws if the row no longer exists.
        /// </summary>
        private RetNovoToken AtualizarTokenConfiguracaoPlataforma(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, RetToken pRetToken, TokenDetail pTokenDetail)
        {
            RetNovoToken retTokenPlataforma = new RetNovoToken();

            using (cadastrointegracaoRepositorio repCadastroIntegracao = new cadastrointegracaoRepositorio(pTransacao.getContext()))
            {
                var configuracaoIntegracao = repCadastroIntegracao.Get(x => x.id == pCadastroIntegracao.id).FirstOrDefault();
                if (configuracaoIntegracao != null)
                {
                    var culture = new System.Globalization.CultureInfo("pt-BR");
                    DateTime dtTokenExpira = DateTime.Now.AddSeconds(pTokenDetail.expires_in);

                    configuracaoIntegracao.token = pTokenDetail.access_token;
                    configuracaoIntegracao.dttokenexpira = dtTokenExpira;
                    repCadastroIntegracao.Atualizar(configuracaoIntegracao);

                    retTokenPlataforma.novoToken = configuracaoIntegracao.token;
                    retTokenPlataforma.novaValidadeToken = dtTokenExpira;
                }
                else
                    throw new Exception(String.Format("Cadastro de integração não encontrado"));
            }

            return retTokenPlataforma;
        }

        public AvaImportacao(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // A null parameter is replaced by a new instance built from the event-log names.
            if (pParametroSistema == null)
                this.ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
            else
                this.ParametroSistema = pParametroSistema;

            ParametroTaltaRix = new Maintenance.TaltaRix(EventoWindowsLog, EventoWindowsFonte);
            // The logger is bound to the TaltaRix service code and uses its level flags.
            log = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroTaltaRix.logDebug, ParametroTaltaRix.logError, ParametroTaltaRix.logWarning, ParametroTaltaRix.logSQL);
        }

        /// <summary>
        /// Resolves the record, the integration and then the URL in that order, throwing a
        /// descriptive exception at the first missing piece. All exceptions are caught and returned
        /// as erro = true with message, inner exception and stack trace.
        /// </summary>
        public RetornoWS ExecutarImportacaoOcorrencia(long idImportacao)
        {
            RetornoWS retornoWS = new RetornoWS();
            cadastrointegracao cadastroIntegracao = null;
            try
            {
                using (Transacao repTransacao = new Transacao())
                {
                    // Routes the transaction's own logging into the same logger.
                    repTransacao.SetProcedureLog(log.GravaLog);

                    ediimportacao ediImportacao = null;
                    using (ediimportacaoRepositorio ediimportacaoRep = new ediimportacaoRepositorio(repTransacao.getContext()))
                    {
                        ediImportacao = ediimportacaoRep.Get(x => x.id == idImportacao).FirstOrDefault();
                    }

                    if (ediImportacao == null)
                        throw new Exception(String.Format("Não foi possível localizar um serviço de importação com o ID {0}.", idImportacao));

                    if (!ediImportacao.idcadastrointegracao.HasValue)
                        throw new Exception(String.Format("A importação {0} não possui nenhuma integração vinculada.", idImportacao));

                    using (cadastrointegracaoRepositorio cadastrointegracaoRep = new cadastrointegracaoRepositorio(repTransacao.getContext()))
                    {
                        cadastroIntegracao = cadastrointegracaoRep.Get(x => x.id == ediImportacao.idcadastrointegracao).FirstOrDefault();
                    }

                    if (cadastroIntegracao == null)
                        throw new Exception(String.Format("Não foi possível localizar uma integração com o ID {0}.", ediImportacao.idcadastrointegracao));

                    url urlRecintoGerenciadorRisco = null;
                    using (urlRepositorio urlRep = new urlRepositorio(repTransacao.getContext()))
                    {
                        // Picks the first URL row with tipo 1 whose ambiente equals the
                        // integration's, so production and development use separate rows.
                        urlRecintoGerenciadorRisco = urlRep.Get(x => x.idcadastrointegracao == cadastroIntegracao.id && x.tipo == 1 && x.ambiente == cadastroIntegracao.ambiente).FirstOrDefault();
                    }

                    if (urlRecintoGerenciadorRisco == null || String.IsNullOrEmpty(urlRecintoGerenciadorRisco.urlws))
                        throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");

                    string sURL = urlRecintoGerenciadorRisco.urlws;
                    // Ensures a trailing "/" so that the later prefix and method concatenation
                    // produce a valid path.
                    if (!sURL.EndsWith("/"))
                        sURL = sURL + "/";

                    // Only tipointegracao 39 is dispatched, and its result is returned directly.
                    // Any other type returns erro = true without throwing.
                    if (cadastroIntegracao.tipointegracao == 39)
                    {
                        var comprovei = new Plataforma.Comprovei(log, EventoWindowsLog, EventoWindowsFonte);
                        // The integer ambiente column is cast to the Ambiente enum that selects
                        // the prod/ or dev/ prefix.
                        return comprovei.ImportarOcorrencias(repTransacao, cadastroIntegracao, sURL, (Ambiente)cadastroIntegracao.ambiente);
                    }
                    else
                    {
                        retornoWS.erro = true;
                        retornoWS.mensagem = String.Format("Processo Abortado! Tipo de integração não homologado.");
                    }
                }
            }
            catch (Exception exc)
            {
                // The integration id is logged when the failure happened after it was loaded.
                // Otherwise the overload that takes the exception and the event-log names is used.
                if (cadastroIntegracao != null)
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarImportacao", exc.Message, null, 998, cadastroIntegracao.id, 35);
                else
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarImportacao", exc, true, EventoWindowsLog, EventoWindowsFonte);
                var Message = exc.Message == null ? "" : exc.Message.ToString();
                var InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
                var StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
                retornoWS.erro = true;
                retornoWS.mensagem = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", Message, InnerException, StackTrace);
            }
            return retornoWS;
        }


    }
}

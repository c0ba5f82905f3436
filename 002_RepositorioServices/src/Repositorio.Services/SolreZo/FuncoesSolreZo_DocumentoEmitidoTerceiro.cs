/*
 * Connects a remote document service to local storage of electronic documents issued by third
 * parties. Importa checks the group, company and branch codes, then stores one XML through
 * XmlDocumentoEletronico inside a transaction. Cancela records a cancellation for each access key
 * in the received payload, sharing one transaction. ConsultaDocumento reads the service URL and
 * the per-company access token from the database, then posts one query per calendar day in the
 * requested range. Failures are logged rather than thrown, and ConsultaDocumento also reports them
 * in its return object.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo;
using Repositorio.Services.Helpers.XmlDocumentoEletronico;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo
{
    #region "DocumentoEmitidoTerceiro"
    public class DocumentoEmitidoTerceiro
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
        /// <summary>
        /// Same setup as the other SolreZo wrappers: the system parameters are built locally when
        /// none are passed, and the logger takes its debug, error, warning and SQL flags from them.
        /// </summary>
        public DocumentoEmitidoTerceiro(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null)
            {
                //Caso a chamada ocorra de forma externa
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte,
                    null,
                    false,//Passar false para LogIncluir indicando que não irá executar no inicio por conta da transação
                    null);
            }
            else
            {
                //Caso a chamada ocorra de forma interna
                ParametroSistema = pParametroSistema;
            }

            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }
        /// <summary>
        /// Returns nothing, so the outcome is visible only in the log. The codes are checked in the
        /// order group, company, branch, and the first one equal to zero aborts with a warning
        /// before any transaction is opened; only that first missing code is reported.
        /// </summary>
        public void Importa(
            int pGrupo,
            int pEmpresa,
            int pFilial,
            string pConteudoXML)
        {
            try
            {
                if(pGrupo == 0)
                {
                    log.GravarLog(enuTipoLog.Warning, this.ToString() + "Importa", "Processo Abortado! Código do grupo não definido.", (string)null);

                    return;
                }

                if(pEmpresa == 0)
                {
                    log.GravarLog(enuTipoLog.Warning, this.ToString() + "Importa", "Processo Abortado! Código da empresa não definido.", (string)null);

                    return;
                }

                if(pFilial == 0)
                {
                    log.GravarLog(enuTipoLog.Warning, this.ToString() + "Importa", "Processo Abortado! Código da filial não definido.", (string)null);

                    return;
                }

                // The transaction's log procedure is pointed at this logger, so database work
                // inside it writes to the same LogIncluir.
                using (Transacao tr = new Transacao())
                {
                    tr.SetProcedureLog(log.GravaLog);

                    XmlDocumentoEletronico func = new XmlDocumentoEletronico(log, EventoWindowsLog, EventoWindowsFonte);

                    var ret = func.IncluirXMLDocumentoEletronico(tr, 
                        pGrupo, 
                        pEmpresa, 
                        pFilial, 
                        pConteudoXML,
                        14);

                    // An error reported by the inclusion is only logged as a warning; Importa
                    // neither throws nor retries.
                    if (ret.erro)
                    {
                        log.GravarLog(enuTipoLog.Warning, this.ToString() + "Importa", String.Format("Processo Abortado! Ocorreu um erro ao incluir o xml: {0}", ret.mensagem), (string)null);
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, $"{ToString()}.{"Importa"}", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Walks every entry in validateFiscalDocument.accessKeyInfo. A null payload or null nested
        /// member throws inside the try, which logs the error and ends the whole batch.
        /// </summary>
        public void Cancela(
           Entidades.SolreZo.DocumentoEmitidoTerceiro.DadosCancelamento pDadosCancelamento)
        {
            try
            {
                using (Transacao tr = new Transacao())
                {
                    tr.SetProcedureLog(log.GravaLog);

                    XmlDocumentoEletronico func = new XmlDocumentoEletronico(log, EventoWindowsLog, EventoWindowsFonte);

                    // All entries share the single transaction tr and the single
                    // XmlDocumentoEletronico instance created above.
                    foreach (var cancelamento in pDadosCancelamento.validateFiscalDocument.accessKeyInfo)
                    {
                        string chaveAcesso = cancelamento.accessKey;
                        // An entry with no date is skipped with a warning and the loop continues,
                        // so one incomplete entry does not stop the rest.
                        if (string.IsNullOrEmpty(cancelamento.zValDatetime))
                        {
                            log.GravarLog(enuTipoLog.Warning, this.ToString() + "Cancela", String.Format("Processo Abortado! Data de cancelamento não informada para chave de acesso " + chaveAcesso), (string)null);
                            continue;
                        }
                        // Convert.ToDateTime parses using the current culture. An unparseable
                        // value throws out of the loop to the outer catch, so entries after it are
                        // not processed.
                        DateTime dataCancelamento = Convert.ToDateTime(cancelamento.zValDatetime);

                        // Every cancellation recorded through this path gets protocol number 0, a
                        // null event XML and the same fixed description.
                        long? numProtocolo = 0;
                        string discriminacaoEvento = "Documento cancelado via integração Updocs";
                        string xmlEvento = null;

                        var ret = func.IncluirCancelamentoXmlDocumentoEletronico(tr, 
                            chaveAcesso, 
                            dataCancelamento, 
                            numProtocolo, 
                            discriminacaoEvento, 
                            xmlEvento);

                        // Failures are logged per entry and the loop moves on to the next access
                        // key.
                        if (ret.erro)
                        {
                            log.GravarLog(enuTipoLog.Warning, this.ToString() + "Cancela", String.Format("Processo Abortado! Ocorreu um erro ao incluir o xml: {0}", ret.mensagem), (string)null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, $"{ToString()}.{"Cancela"}", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// The result's erro is true when a request, a service reply or an exception fails, with
        /// mensagem holding the reason. The missing-URL and missing-token aborts return erro false
        /// with an explanatory mensagem, and so does success, so mensagem distinguishes those
        /// cases.
        /// </summary>
        public Entidades.SolreZo.DocumentoEmitidoTerceiro.retornoWs ConsultaDocumento(
            int pGrupo,
            int pEmpresa,
            string pToken,
            string pCnpjFilial,
            string pDataInicial,
            string pDataFinal)
        {
            Entidades.SolreZo.DocumentoEmitidoTerceiro.retornoWs ret = new Entidades.SolreZo.DocumentoEmitidoTerceiro.retornoWs();
            try
            {
                using (Transacao ctx = new Transacao())
                {
                    ctx.SetProcedureLog(log.GravaLog);

                    // Both dates are parsed before any request is made. An invalid format throws
                    // and is reported through the outer catch with erro true.
                    DateTime dtInicio = Convert.ToDateTime(pDataInicial);
                    DateTime dtFim = Convert.ToDateTime(pDataFinal);

                    // Reads the urlUpDocs parameter for the SolreZo service within this
                    // transaction, passing a fallback value for BuscarParametro to use.
                    string urlWebService = (string)ParametroSistema.BuscarParametro(ctx, enuCodigoServico.SolreZo, enuFormatoCampo.Varchar, "urlUpDocs", "https://updocs.example/backend/api");

                    if (string.IsNullOrEmpty(urlWebService))
                    {
                        ret.erro = false;
                        ret.mensagem = "Processo abortado! URL do WS não definida.";
                        return ret;
                    }

                    #region Busca token acesso
                    string tokenAcesso = null;

                    // Takes the first configuration row for the group and company. If there is no
                    // row or its token is empty, the method aborts before any request is made.
                    using (avacorpi_empresa_configuracaoRepositorio repEmpConfiguracao = new avacorpi_empresa_configuracaoRepositorio(ctx.getContext()))
                    {
                        var empConfiguracao = repEmpConfiguracao.Get(x => x.grupo == pGrupo
                                && x.empresa == pEmpresa)
                            .FirstOrDefault();

                        if (empConfiguracao == null || string.IsNullOrEmpty(empConfiguracao.tokenacessoupdocs))
                        {
                            ret.erro = false;
                            ret.mensagem = "Processo abortado! Não foi possível identificar o token de acesso a Updocs.";
                            return ret;
                        }

                        tokenAcesso = empConfiguracao.tokenacessoupdocs;
                    }
                    #endregion Busca token acesso

                    #region Configurações extras de conexão
                    // The branch identifier goes in as client_id and the stored token as
                    // client_secret. Because the same conexao is reused, both headers accompany
                    // every daily request below.
                    conexao conexao = new conexao();

                    conexao.addHeader("client_id", pCnpjFilial);
                    conexao.addHeader("client_secret", tokenAcesso);
                    #endregion Configurações extras de conexão

                    // The range is inclusive at both ends: equal start and end dates give one
                    // request, and a start after the end gives none, so the method reports
                    // success. Each step adds a whole day and keeps any time of day from
                    // pDataInicial. For example, a start at 10:00 with an end at 08:00 on the last
                    // day leaves that last day out.
                    for (DateTime d = dtInicio; d <= dtFim; d = d + TimeSpan.FromDays(1))
                    {
                        Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs.BodyEnvio body = new Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs.BodyEnvio();
                        Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs.dataConsulta data = new Entidades.SolreZo.DocumentoEmitidoTerceiro.WebServiceUpdocs.dataConsulta();
                        // Only body.data is sent, carrying the day formatted as yyyyMMdd.
                        data.data = d.ToString("yyyyMMdd");
                        body.data = data;

                        try
                        {
                            // This blocking call posts to urlWebService +
                            // "/consultaDocumentosPorData".
                            retornoWsUpdocs retorno = conexao.TransmitirUpDocs(body.data, "consultaDocumentosPorData", urlWebService);

                            if (!retorno.erro)
                            {
                                // A successful HTTP status is still checked against the service's
                                // success flag; a false flag turns into an error carrying the
                                // service's message. Only the success and message fields of the
                                // reply are read here.
                                retornoWsConsultaDocumento retornoDesserialize = new JavaScriptSerializer().Deserialize<retornoWsConsultaDocumento>(retorno.jsonRetorno);

                                if (retornoDesserialize.success == false)
                                {
                                    retorno.mensagem = retornoDesserialize.message;
                                    retorno.erro = true;
                                }
                            }

                            // The first failing day stops the loop and returns, so later days are
                            // not queried.
                            if (retorno.erro)
                            {
                                ret.erro = true;
                                ret.mensagem = retorno.mensagem;
                                return ret;
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }

                // Reached only when every day in the range succeeded, or when the range was empty.
                ret.erro = false;
                ret.mensagem = "Realizado consulta de documento!";
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, $"{ToString()}.{"ConsultaDocumento"}", ex, true, EventoWindowsLog, EventoWindowsFonte);
                // Any exception, including a date parse failure or a failed wait on the request
                // task, is logged and returned as erro true with its message.
                ret.erro = true;
                ret.mensagem = ex.Message;
            }
            return ret;
        }
        /// <summary>
        /// Result of one POST. JsonEnvio holds the serialized request; jsonRetorno holds the
        /// response body only on a success status; mensagem is filled only on failure.
        /// </summary>
        public class retornoWsUpdocs
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string JsonEnvio { get; set; }
            public string jsonRetorno { get; set; }
        }
        /// <summary>
        /// Only these two fields of the service reply are deserialized and checked.
        /// </summary>
        public class retornoWsConsultaDocumento
        {
            public bool success { get; set; }
            public string message { get; set; }
        }
        /// <summary>
        /// Headers added before sending apply to every later request made through this instance.
        /// Dictionary.Add throws on a repeated key, so each header name can be added only once per
        /// instance.
        /// </summary>
        public class conexao
        {
            private System.Collections.Generic.Dictionary<string, string> headerParametro { get; set; }
            public conexao()
            {
                headerParametro = new System.Collections.Generic.Dictionary<string, string>();
            }
            public void addHeader(string pKey, string pValue)
            {
                headerParametro.Add(pKey, pValue);
            }
            /// <summary>
            /// Creates a new HttpClient for each call, with a timeout of 300000 ms (five minutes).
            /// It never throws: any exception is turned into erro true with the message, inner
            /// exception and stack trace.
            /// </summary>
            public async Task<retornoWsUpdocs> Enviar(
                object pJsonEnvio,
                string pMetodo,
                string pUrlWebService)
            {

                retornoWsUpdocs retornoWS = new retornoWsUpdocs();
                try
                {
                    System.Net.Http.HttpClient httpclientEnvio = new System.Net.Http.HttpClient();
                    httpclientEnvio.Timeout = TimeSpan.FromMilliseconds(300000);

                    System.Net.Http.HttpResponseMessage responseMensagemEnvio = null;
                    // A base of "host/api" and method "consultaDocumentosPorData" give
                    // "host/api/consultaDocumentosPorData".
                    string URLMetodo = pUrlWebService + "/" + pMetodo;
                    var JsonEnvioTransmissao = new JavaScriptSerializer().Serialize(pJsonEnvio);
                    retornoWS.JsonEnvio = JsonEnvioTransmissao;
                    System.Net.Http.StringContent content = new System.Net.Http.StringContent(JsonEnvioTransmissao, System.Text.Encoding.UTF8, "application/json");

                    // The stored headers are copied into this client's default headers, so they go
                    // out with the POST below.
                    foreach (var i in headerParametro)
                    {
                        httpclientEnvio.DefaultRequestHeaders.Add(i.Key, i.Value);
                    }

                    responseMensagemEnvio = await httpclientEnvio.PostAsync(URLMetodo, content);

                    // A non-success status is returned as an error built from the status code,
                    // reason phrase and request description; the response body is not read in that
                    // case.
                    if (!responseMensagemEnvio.IsSuccessStatusCode)
                    {
                        retornoWS.erro = true;
                        retornoWS.mensagem = String.Format("Não foi possível consumir o Web Service {0} - status code: {1}, ReasonPhrase: {2}, RequestMessage: {3}.",
                                                    pMetodo, responseMensagemEnvio.StatusCode, responseMensagemEnvio.ReasonPhrase, responseMensagemEnvio.RequestMessage);
                    }
                    else
                    {
                        retornoWS.erro = false;
                        retornoWS.jsonRetorno = await responseMensagemEnvio.Content.ReadAsStringAsync();
                    }
                }
                catch (Exception e)
                {
                    string Message = e.Message == null ? "" : e.Message.ToString();
                    string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                    string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                    retornoWS.erro = true;
                    retornoWS.mensagem = String.Format("Message: {0}," + Environment.NewLine +
                                           " InnerException: {1}," + Environment.NewLine +
                                           " StackTrace: {2}.", Message, InnerException, StackTrace);
                }
                return retornoWS;
            }
            /// <summary>
            /// Waits synchronously on Enviar with Wait and Result. Because Enviar catches its own
            /// exceptions, the task normally completes with a result rather than faulting.
            /// </summary>
            public retornoWsUpdocs TransmitirUpDocs(
                object pJson,
                string pMetodo,
                string pUrl)
            {
                Task<retornoWsUpdocs> taskProcess = Enviar(
                    pJson,
                    pMetodo,
                    pUrl);

                taskProcess.Wait();

                return taskProcess.Result;
            }
        }
    }
    #endregion "DocumentoEmitidoTerceiro"
}

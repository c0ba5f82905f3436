/*
 * Sends temperature-controlled cargo records to a remote REST service, updates them and pulls
 * readings back, keeping the local management records in step. EnviarTemperatura and
 * AtualizarTemperatura each load a row from a database function, map it into a payload and
 * transmit it through TransmitirTemperatura, which blocks on the async WebServiceTemperatura. They
 * then hand the reply to a processor that logs request and reply through GravaJson and updates
 * status columns. The id returned by the POST in EnviarTemperatura is saved as the management
 * number, and AtualizarTemperatura appends that number to its PUT URL, so an update relies on an
 * earlier send having stored it. ConsultarTemperatura does a GET and turns each usable reading
 * into a tracking event, and all database work shares the context of the ITransacao given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura;
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm;
using Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.NeoKohm.Conexão;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.Services.SolreZo.GerenciadoraTemperatura
{
    public class Neokohm
    {
        #region ATRIBUTOS

        /// <summary>
        /// Only state of the class: each repository and database function built by the methods
        /// below takes its context from this transaction.
        /// </summary>
        private readonly ITransacao transacao;

        #endregion

        #region ATUALIZAR TEMPERATURA

        /// <summary>
        /// Runs four guarded stages in order: load data, build payload, PUT, process reply. It
        /// returns at the first stage that throws, with Erro set and the exception text as
        /// Mensagem. pGerenciadoraTemperatura is not read; only the configuration's token and the
        /// management's id and number are used.
        /// </summary>
        public RetornoWS AtualizarTemperatura(gerenciamentotemperatura pGerenciamentotemperatura, gerenciadoratemperatura pGerenciadoraTemperatura, gerenciadoratemperatura_configuracao pGerenciadoraTemperaturaConfiguracao)
        {
            #region DECLARAÇÃO

            var retorno                           = new RetornoWS();
            // The last path segment is numerogerenciamentotemperatura, which
            // ProcessaRetornoWSEnvio fills from the id returned by the earlier POST; string.Format
            // writes a null number as an empty segment.
            var url                               = string.Format("https://dimo.com.br/kohmnect/public/transcargasveiculos/{0}", pGerenciamentotemperatura.numerogerenciamentotemperatura);
            AtualizarTemperatura atualizarTemperatura = null;
            fnc_gerenciamentotemperatura_retornadados_atualizartemperatura dadosGerados = null;
            retornoWS retornoTransmissao          = null;

            #endregion

            #region BUSCA OS DADOS GERADOS PARA O GERENCIAMENTO

            try
            {
                // The database function is keyed by the management id and reports its own
                // erro/mensagem pair; a reported error goes straight back to the caller and
                // nothing is built or sent.
                dadosGerados = new fnc_gerenciamentotemperatura_retornadados_atualizartemperaturaFuncao(transacao.getContext()).Executar(pGerenciamentotemperatura.id);
                if (dadosGerados.erro)
                {
                    retorno.Erro    = true;
                    retorno.Mensagem = dadosGerados.mensagem;
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                // Every catch in this class builds the same text: the message, the inner
                // exception's full ToString and the outer stack trace, separated by line breaks.
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region CONSTRÓI A CLASSE PARA ENVIO

            try
            {
                atualizarTemperatura = MontaDadosAtualizar(dadosGerados);
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region ENVIA O REGISTRO

            try
            {
                // Blocks until the HTTP call finishes. The id and method name are stamped
                // afterwards because GravaJson uses that pair to find or create the log row for
                // this call.
                retornoTransmissao = TransmitirTemperatura(TipoWS.put, atualizarTemperatura, url, pGerenciadoraTemperaturaConfiguracao.token, "AtualizarTemperatura");
                retornoTransmissao.idGerenciamentoTemperatura = pGerenciamentotemperatura.id;
                retornoTransmissao.metodo = "AtualizarTemperatura";
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region PROCESSA RETORNO DA CONEXÃO WEBSERVICE

            try
            {
                // fim_carga from the payload decides whether a 200 reply also closes the trip
                // through AtualizarEvento.
                var msg = ProcessaRetornoWSAtualizar(retornoTransmissao, atualizarTemperatura.fim_carga);

                // Erro mirrors the transport flag as left by the processor, so a 2xx HTTP reply
                // whose body codigo is not 200 comes back with Erro false and a "Falhou" message.
                retorno.Erro = retornoTransmissao.erro;
                retorno.Mensagem = msg;

                return retorno;
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion
        }

        #region MONTAR CLASSE PARA ENVIO ATUALIZAR TEMPERATURA

        /// <summary>
        /// Copies the function's row into the PUT payload. Both dates become pt-BR text as
        /// day/month/year and 24-hour hours:minutes, so seconds are dropped. origens and destinos
        /// arrive as JSON text and are expanded into lists, and an empty or null string gives an
        /// empty list.
        /// </summary>
        private AtualizarTemperatura MontaDadosAtualizar(fnc_gerenciamentotemperatura_retornadados_atualizartemperatura pDadosGerados)
        {
            #region DECLARAÇÃO

            var retorno        = new AtualizarTemperatura();
            var culture        = new CultureInfo("pt-BR");

            #endregion

            #region CONSTRÓI A CLASSE

            retorno = new AtualizarTemperatura
            {
                data_final        = pDadosGerados.datafinal.ToString("dd/MM/yyyy HH:mm", culture),
                data_inicial      = pDadosGerados.datainicial.ToString("dd/MM/yyyy HH:mm", culture),
                inicio_carga      = pDadosGerados.iniciocarga,
                fim_carga         = pDadosGerados.fimcarga,
                placa             = pDadosGerados.placa,
                numcarga          = pDadosGerados.numcarga,
                tempminima        = pDadosGerados.tempminima,
                tempmaxima        = pDadosGerados.tempmaxima,
                temperatura_cet   = pDadosGerados.temperaturacet,
                seca              = pDadosGerados.seca,
                origens           = GeraDadosOrigens(pDadosGerados.origens),
                destinos          = GeraDadosDestinos(pDadosGerados.destinos)
            };

            #endregion

            return retorno;
        }

        #endregion

        #region PROCESSAR RETORNO ATUALIZAR

        /// <summary>
        /// Turns the transport result into a readable message and logs it; pEncerrarViagem only
        /// matters when the body's codigo is 200.
        /// </summary>
        private string ProcessaRetornoWSAtualizar(retornoWS pRetornoWS, bool pEncerrarViagem = false)
        {
            #region DECLARAÇÃO

            var retornoJson          = new RetAtualizarTemperatura();
            var javaScriptSerializer = new JavaScriptSerializer();            

            // Raises the serializer's character limit to 500,000,000 so large reply bodies are not
            // rejected for length.
            javaScriptSerializer.MaxJsonLength = 500000000;

            #endregion

            #region PROCESSA RETORNO

            if (pRetornoWS != null)
            {
                #region PROCESSA O RETORNO ENVIO DA CONEXÃO

                if (pRetornoWS.erro)
                {
                    // On an HTTP failure the body is read for title, status and detail. This parse
                    // sits outside any try, so an empty or non-JSON body makes it throw, and the
                    // exception surfaces through the last catch of AtualizarTemperatura.
                    retornoJson           = javaScriptSerializer.Deserialize<RetAtualizarTemperatura>(pRetornoWS.jsonRetorno);
                    pRetornoWS.mensagem = "Falhou. Titulo " + retornoJson.title + ", código retorno: " + retornoJson.status + "; Mensagem: " + retornoJson.detail + ".";

                    // The composed message is stored as the detailed message of the log row.
                    GravaJson(pRetornoWS, pRetornoWS.mensagem);
                }
                else
                {
                    try
                    {
                        // A 2xx reply is still judged by the body's own codigo; only 200 counts as
                        // success in the message.
                        retornoJson = javaScriptSerializer.Deserialize<RetAtualizarTemperatura>(pRetornoWS.jsonRetorno);
                        if (retornoJson.codigo == 200)
                            pRetornoWS.mensagem = string.Format("Sucesso. Código retorno: {0}; NumCarga: {1}; ID: {2}.", retornoJson.codigo, retornoJson.numcarga, retornoJson.id);
                        else
                            pRetornoWS.mensagem = string.Format("Falhou. Código retorno: {0}.", retornoJson.codigo);

                        // Logged before any trip closing, so the reply is recorded even if
                        // AtualizarEvento then throws.
                        GravaJson(pRetornoWS, pRetornoWS.mensagem);

                        // The trip is closed only for a final-load payload that the service
                        // accepted with codigo 200.
                        if (pEncerrarViagem && retornoJson.codigo == 200)
                            AtualizarEvento(pRetornoWS.idGerenciamentoTemperatura);
                    }
                    catch (Exception ex)
                    {
                        // A parse or database failure here is folded into the result by flipping
                        // erro, which AtualizarTemperatura then copies into Erro; if the parse
                        // itself failed, GravaJson has not run for this reply.
                        var message = ex.Message == null ? "" : ex.Message.ToString();
                        var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                        pRetornoWS.erro = true;
                        pRetornoWS.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                    }
                }

                #endregion

                return pRetornoWS.mensagem;
            }

            #endregion

            return pRetornoWS.mensagem;
        }
        #region ATUALIZAR EVENTO

        /// <summary>
        /// Closes a trip in two steps. The first event of this management with situacao 1 and
        /// tipoevento 2 moves to situacao 3 with authorization and change dates, and then the
        /// management gets its trip end date. The two updates are independent and saved separately,
        /// so the end date is set even when no matching event exists.
        /// </summary>
        private void AtualizarEvento(long pIdGerenciamento)
        {
            #region DECLARAÇÃO

            gerenciamentotemperatura_evento gerenciamentoEvento = null;
            var culture                                         = new CultureInfo("pt-BR");

            #endregion

            using (var gerenciamentoEventoRepositorio = new gerenciamentotemperatura_eventoRepositorio(transacao.getContext()))
            using (var gerenciamentoTemperaturaRepositorio = new gerenciamentotemperaturaRepositorio(transacao.getContext()))
            {
                // If several open events match, FirstOrDefault takes whichever comes first from
                // Get.
                gerenciamentoEvento = gerenciamentoEventoRepositorio.Get(x => x.idgerenciamentotemperatura == pIdGerenciamento &&
                                                                              x.situacao               == 1 &&
                                                                              x.tipoevento             == 2).FirstOrDefault();
                if (gerenciamentoEvento != null)
                {
                    gerenciamentoEvento.situacao      = 3;
                    // The current time is turned into text and parsed back with pt-BR rules, which
                    // drops fractions of a second; every timestamp in this class is produced the
                    // same way.
                    gerenciamentoEvento.dtautorizacao = DateTime.Parse(DateTime.Now.ToString(), culture);
                    gerenciamentoEvento.dtalt         = DateTime.Parse(DateTime.Now.ToString(), culture);

                    // Only the three changed column names are passed to Atualizar before saving.
                    gerenciamentoEventoRepositorio.Atualizar(gerenciamentoEvento, new string[] { "situacao", "dtautorizacao", "dtalt" });
                    gerenciamentoEventoRepositorio.SaveAll();
                }

                var gerenciamentoTemperatura = gerenciamentoTemperaturaRepositorio.Get(x => x.id == pIdGerenciamento).FirstOrDefault();
                if (gerenciamentoTemperatura != null)
                {
                    gerenciamentoTemperatura.dtencerramentoviagem = DateTime.Parse(DateTime.Now.ToString(), culture);

                    gerenciamentoTemperaturaRepositorio.Atualizar(gerenciamentoTemperatura, new string[] { "dtencerramentoviagem" });
                    gerenciamentoTemperaturaRepositorio.SaveAll();
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region CONEXÃO WEBSERVICE

        /// <summary>
        /// Performs one HTTP call and reports failures through the result instead of throwing. A
        /// timeout, a network error or a TipoWS other than post, get or put (which leaves response
        /// null) all end in the catch with erro true. jsonEnvio and jsonRetorno keep the raw
        /// request and reply for GravaJson.
        /// </summary>
        public async Task<retornoWS> WebServiceTemperatura(TipoWS pTipoWS, object pJsonEnvio, string pMetodo, string pToken, string pUrlWebService)
        {
            #region DECLARAÇÃO

            var retorno = new retornoWS();

            #endregion

            try
            {
                #region CONEXÃO WEBSERVICE

                var url                    = Repositorio.Util.EnderecoExterno.Url(pUrlWebService);
                var javaScriptSerializer   = new JavaScriptSerializer();
                javaScriptSerializer.MaxJsonLength = 500000000;
                HttpContent conteudoEnvio = null;
                var httpClient             = new HttpClient();

                if (pJsonEnvio != null)
                {
                    // The payload is serialized once to UTF-8 JSON, and reading the content back
                    // gives the exact text sent, which is kept for logging. For a GET no body is
                    // built, so jsonEnvio stays unset.
                    conteudoEnvio = new StringContent(javaScriptSerializer.Serialize(pJsonEnvio), Encoding.UTF8, "application/json");
                    retorno.jsonEnvio = await conteudoEnvio.ReadAsStringAsync();
                }

                // 300000 ms gives a five-minute timeout; when it is exceeded the resulting
                // exception lands in the catch below.
                httpClient.Timeout = TimeSpan.FromMilliseconds(300000);

                // The bearer header is added only when a token is given; otherwise the request
                // goes out without Authorization.
                if (!string.IsNullOrEmpty(pToken))
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", pToken);
                }
                // Accept is cleared before JSON is added, so only application/json is requested.
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                HttpResponseMessage response = null;
                if (pTipoWS == TipoWS.post)
                    response = await httpClient.PostAsync(url, conteudoEnvio);
                else if (pTipoWS == TipoWS.get)
                    response = await httpClient.GetAsync(url);
                else if (pTipoWS == TipoWS.put)
                    response = await httpClient.PutAsync(url, conteudoEnvio);
                // The body is read for every status, so error replies are kept too, both for
                // logging and for the processors that parse their title, status and detail.
                retorno.jsonRetorno = await response.Content.ReadAsStringAsync();

                #endregion

                #region AVALIA O RETORNO DA CONEXÃO

                // IsSuccessStatusCode covers 200 to 299. A failure's message quotes the body, or
                // the request description when the body is empty.
                if (!response.IsSuccessStatusCode)
                {
                    retorno.erro = true;

                    if (!string.IsNullOrEmpty(retorno.jsonRetorno))
                        retorno.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, retorno.jsonRetorno);
                    else
                        retorno.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, response.RequestMessage);
                }
                else
                    retorno.erro = false;

                #endregion
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", message, innerException, stackTrace);
            }

            return retorno;
        }
        #endregion

        #region CONSULTAR DADOS

        /// <summary>
        /// Fetches readings with a GET and turns them into tracking events; only the
        /// configuration's token is used. Erro is raised only from the transport flag, after the
        /// processor has run and set Mensagem.
        /// </summary>
        public RetornoWS ConsultarTemperatura(gerenciadoratemperatura_configuracao pGerenciadoraTemperaturaConfiguracao)
        {
            #region DECLARAÇÃO

            var retorno = new RetornoWS();
            var retornoWS = new retornoWS();

            #endregion

            #region CONEXAO WEB SERVICE

            try
            {
                // No management id is set on this result, unlike the send and update paths, so
                // GravaJson's log row for this method carries no management id.
                retornoWS = TransmitirTemperatura(TipoWS.get, null, "https://integra.dimo.com.br/tec/neokohm/api/v1/rpc/integracao-unida", pGerenciadoraTemperaturaConfiguracao.token, "integracao-unida");
                retornoWS.metodo = "integracao-unida";
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }
            #endregion

            #region PROCESSA RETORNO DA CONEXÃO WEBSERVICE

            try
            {
                // Any exception from logging or event building, such as a body that is not a JSON
                // array of readings, ends up in the catch below.
                string msg = ProcessaRetornoWSConsulta(retornoWS);

                retorno.Mensagem = msg;

                // An HTTP error still runs the processor, which logs it and also tries to build
                // events from the error body.
                if (retornoWS.erro)
                    retorno.Erro = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }
            #endregion

            return retorno;
        }

        #region PROCESSAR RETORNO CONSULTA

        /// <summary>
        /// Logs the reply, keeping WebServiceTemperatura's own message on error and using "Sucesso"
        /// otherwise, and then passes the reply to GravarEvento in both cases.
        /// </summary>
        private string ProcessaRetornoWSConsulta(retornoWS pRetornoWS)
        {
            if (pRetornoWS != null)
            {
                #region PROCESSA O RETORNO CONSULTA DA CONEXÃO

                // Passing null makes GravaJson fall back to the result's mensagem as the detailed
                // message.
                if (pRetornoWS.erro)
                        GravaJson(pRetornoWS, null);
                    else
                    {
                        pRetornoWS.mensagem = "Sucesso";
                        GravaJson(pRetornoWS, pRetornoWS.mensagem);
                    }

                #endregion

                // Grava Eventos = Movimentação e Temperatura para nossa Rastreadora
                GravarEvento(pRetornoWS);

                return pRetornoWS.mensagem;
            }

            return pRetornoWS.mensagem;
        }
        #endregion

        #region GRAVA EVENTO

        /// <summary>
        /// Reads the body as a list of readings. For each usable reading whose plate has an open
        /// management, it calls the tracking-event function with a TEMPERATURA event. Readings
        /// whose plate has no open management are dropped.
        /// </summary>
        private void GravarEvento(retornoWS pRetornoWS)
        {
            #region DECLARACAO

            // One parameter object is reused across readings; each call overwrites every field set
            // below before executing.
            var parametros = new fnc_rastreadora_processareventoParametros();
            var listaEventos = new List<RetConsultaTemperaturas>();
            var javaScriptSerializer = new JavaScriptSerializer();

            javaScriptSerializer.MaxJsonLength = 500000000;

            #endregion

            #region MONTA DADOS PARA ENVIO

            // With an empty body the list stays empty and no event is written.
            if (!string.IsNullOrEmpty(pRetornoWS.jsonRetorno))
            {
                listaEventos = javaScriptSerializer.Deserialize<List<RetConsultaTemperaturas>>(pRetornoWS.jsonRetorno);
            }

            foreach (var item in listaEventos)
            {

                #region VERIFICA LATITUDE/LONGITUDE E AR DE RETORNO

                // The first test passes when equipamento is empty or anything other than
                // "Desligado", so only readings marked "Desligado" are skipped. The second test
                // requires latitude, longitude and ar_retorno all present, because they are parsed
                // into numbers below.
                if (string.IsNullOrEmpty(item.equipamento)         || 
                    (!string.IsNullOrEmpty(item.equipamento)  && item.equipamento != "Desligado"))
                if (!string.IsNullOrEmpty(item.latitude)          && 
                    !string.IsNullOrEmpty(item.longitude)         &&
                    !string.IsNullOrEmpty(item.ar_retorno))
                {
                // Repository and function are created for each qualifying reading and disposed
                // after it, all on the shared transaction context.
                using (var gerenciamentotemperaturaRepositorio = new gerenciamentotemperaturaRepositorio(transacao.getContext()))
                using (var fnc_rastreadora_processareventoFuncao = new fnc_rastreadora_processareventoFuncao(transacao.getContext()))
                {
                    // The event is tied to the latest open management for the reading's plate,
                    // which supplies grupo, empresa and id.
                    var gerenciamentoTemperaturaEmAberto = gerenciamentotemperaturaRepositorio.RetornaOUltimoGerenciamentoEmAbertoDaPlaca(item.placa);
                    if (gerenciamentoTemperaturaEmAberto != null)
                    {
                        parametros.pnGrupo                    = gerenciamentoTemperaturaEmAberto.grupo;
                        parametros.pnEmpresa                  = gerenciamentoTemperaturaEmAberto.empresa;
                        parametros.pcVeiculo                  = item.placa;
                        parametros.pcCodigoEvento             = "TEMPERATURA";
                        parametros.pdDataHoraEvento           = item.data;
                        // Each '.' is replaced by ',' before decimal.Parse with the current
                        // culture; for example "-23.55" becomes "-23,55", which a culture using a
                        // comma as decimal separator reads as -23.55.
                        parametros.pnLatitudeRastreadora      = item.latitude   != null ? decimal.Parse(item.latitude.Replace(".", ","))    : 0;
                        parametros.pnLongitudeRastreadora     = item.longitude  != null ? decimal.Parse(item.longitude.Replace(".", ","))   : 0;
                        // The event's value is ar_retorno, parsed the same way as the coordinates.
                        parametros.pnValorEvento              = item.ar_retorno != null ? decimal.Parse(item.ar_retorno.Replace(".", ",")) : 0;
                        parametros.pnIdGerenciamentoTemperatura = gerenciamentoTemperaturaEmAberto.id;

                        fnc_rastreadora_processareventoFuncao.Executar(parametros);
                    }
                        }
                }
                #endregion
            }

            #endregion
        }
        #endregion
        #endregion

        /// <summary>
        /// Every database call made by the methods runs on this transaction's context, so they all
        /// share one context.
        /// </summary>
        public Neokohm(ITransacao pTransacao)
        {
            transacao = pTransacao;
        }

        #region ENVIAR TEMPERATURA

        /// <summary>
        /// Mirrors AtualizarTemperatura but POSTs a new record to the collection URL. The processor
        /// then stores the returned id as the management number and sets the management's situacao,
        /// whether or not the service accepted it.
        /// </summary>
        public RetornoWS EnviarTemperatura(gerenciamentotemperatura pGerenciamentotemperatura, gerenciadoratemperatura pGerenciadoraTemperatura, gerenciadoratemperatura_configuracao pGerenciadoraTemperaturaConfiguracao)
        {
            #region DECLARAÇÃO

            var retorno = new RetornoWS();
            EnvioTemperatura enviarTemperatura = null;
            fnc_gerenciamentotemperatura_retornadados_enviartemperatura dadosGerados = null;
            retornoWS retornoTransmissao = null;

            #endregion

            #region BUSCA OS DADOS GERADOS PARA O GERENCIAMENTO

            try
            {
                // Same staged pattern as the update: a database-reported error stops the method
                // before anything is built or sent.
                dadosGerados = new fnc_gerenciamentotemperatura_retornadados_enviartemperaturaFuncao(transacao.getContext()).Executar(pGerenciamentotemperatura.id);
                if (dadosGerados.erro)
                {
                    retorno.Erro = true;
                    retorno.Mensagem = dadosGerados.mensagem;
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region CONSTRÓI A CLASSE PARA ENVIO

            try
            {
                enviarTemperatura = MontaDadosEnviar(dadosGerados);
            }
            catch (Exception ex)
            {
                var message = ex.Message == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.Erro = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region ENVIA O REGISTRO

            try
            {
                // Unlike the update, the URL carries no number; the service assigns one and
                // returns it as id.
                retornoTransmissao = TransmitirTemperatura(TipoWS.post, enviarTemperatura, "https://dimo.com.br/kohmnect/public/transcargasveiculos", pGerenciadoraTemperaturaConfiguracao.token, "EnviarTemperatura");
                retornoTransmissao.idGerenciamentoTemperatura = pGerenciamentotemperatura.id;
                retornoTransmissao.metodo = "EnviarTemperatura";
            }
            catch (Exception ex)
            {
                var message = ex.Message         == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace = ex.StackTrace   == null ? "" : ex.StackTrace.ToString();

                retorno.Erro     = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};",message, innerException, stackTrace);
                return retorno;
            }

            #endregion

            #region PROCESSA RETORNO DA CONEXÃO WEBSERVICE

            try
            {
                // No trip closing follows here; instead the management row itself is updated
                // inside the processor.
                var msg = ProcessaRetornoWSEnvio(retornoTransmissao);

                retorno.Erro = retornoTransmissao.erro;
                retorno.Mensagem = msg;

                return retorno;
            }
            catch (Exception ex)
            {
                var message        = ex.Message        == null ? "" : ex.Message.ToString();
                var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var stackTrace     = ex.StackTrace     == null ? "" : ex.StackTrace.ToString();

                retorno.Erro     = true;
                retorno.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};",message, innerException, stackTrace);
                return retorno;
            }

            #endregion
        }

        #region MONTAR CLASSE PARA ENVIO ENVIAR TEMPERATURA

        /// <summary>
        /// Same mapping as MontaDadosAtualizar, without the load start and end flags and with
        /// observacao added.
        /// </summary>
        private EnvioTemperatura MontaDadosEnviar(fnc_gerenciamentotemperatura_retornadados_enviartemperatura pDadosGerados)
        {
            #region DECLARAÇÃO

            var retorno = new EnvioTemperatura();
            var culture = new CultureInfo("pt-BR");

            #endregion

            #region CONSTRÓI A CLASSE

            retorno = new EnvioTemperatura
            {
                data_final      = pDadosGerados.datafinal.ToString("dd/MM/yyyy HH:mm", culture),
                data_inicial    = pDadosGerados.datainicial.ToString("dd/MM/yyyy HH:mm", culture),
                placa           = pDadosGerados.placa,
                numcarga        = pDadosGerados.numcarga,
                tempminima      = pDadosGerados.tempminima,
                tempmaxima      = pDadosGerados.tempmaxima,
                temperatura_cet = pDadosGerados.temperaturacet,
                seca            = pDadosGerados.seca,
                observacao      = pDadosGerados.observacao,
                origens         = GeraDadosOrigens(pDadosGerados.origens),
                destinos        = GeraDadosDestinos(pDadosGerados.destinos)
            };

            #endregion

            return retorno;
        }
        #region GERA DADOS ORIGENS

        /// <summary>
        /// An empty or null string yields an empty list rather than null, so an absent value still
        /// sends an empty array. Non-empty text must deserialize as a list of Origem, or the
        /// exception reaches the caller's catch; this serializer keeps its default length limit.
        /// </summary>
        private List<Origem> GeraDadosOrigens(string pDadosOrigens)
        {
            #region DECLARAÇÃO

            var retorno = new List<Origem>();

            #endregion

            #region VERIFICA DADOS

            if (string.IsNullOrEmpty(pDadosOrigens))
                return retorno;

            #endregion

            var javaScriptSerializer = new JavaScriptSerializer();
            retorno = javaScriptSerializer.Deserialize<List<Origem>>(pDadosOrigens);

            return retorno;
        }
        #endregion

        #region GERA DADOS DESTINOS

        /// <summary>
        /// Same rules as GeraDadosOrigens, applied to destinations.
        /// </summary>
        private List<Destino> GeraDadosDestinos(string pDadosDestinos)
        {
            #region DECLARAÇÃO

            var retorno = new List<Destino>();

            #endregion

            #region VERIFICA DADOS

            if (string.IsNullOrEmpty(pDadosDestinos))
                return retorno;

            #endregion

            var javaScriptSerializer = new JavaScriptSerializer();
            retorno = javaScriptSerializer.Deserialize<List<Destino>>(pDadosDestinos);

            return retorno;

        }
        #endregion

        #endregion

        #region TRANSMISSÃO PARA WEBSERVICE

        /// <summary>
        /// Bridges the async call to a synchronous caller by spinning on IsCompleted, which keeps
        /// the thread busy until the task ends, and then reading Result. WebServiceTemperatura
        /// catches its own exceptions, so Result normally holds a filled retornoWS.
        /// </summary>
        private retornoWS TransmitirTemperatura(TipoWS pTipoWS, object pJsonTemperatura, string pUrl, string pToken, string pMetodo)
        {
            var webServiceEnvioEvento = WebServiceTemperatura(pTipoWS, pJsonTemperatura, pMetodo, pToken, pUrl);
            while (!webServiceEnvioEvento.IsCompleted) { }

            return webServiceEnvioEvento.Result;
        }
        #endregion

        #region PROCESSAR RETORNO ENVIAR

        /// <summary>
        /// Logs the POST reply and then updates the management row with the reply's id.
        /// atualizarGerenciamentoTemperatura starts true, becomes false only on codigo 200, and is
        /// passed on as the rejected flag.
        /// </summary>
        private string ProcessaRetornoWSEnvio(retornoWS pRetornoWS)
        {
            #region DECLARAÇÃO

            var retornoJson = new RetEnvioTemperatura();
            var atualizarGerenciamentoTemperatura = true;
            var javaScriptSerializer = new JavaScriptSerializer();

            javaScriptSerializer.MaxJsonLength = 500000000;

            #endregion

            #region PROCESSA RETORNO

            if (pRetornoWS != null)
            {
                #region PROCESSA O RETORNO ENVIO DA CONEXÃO

                if (pRetornoWS.erro)
                {
                    // Error replies are read for title, status and detail outside any try, so an
                    // unparsable body throws up to EnviarTemperatura's last catch, and the
                    // management row is then not updated.
                    retornoJson         = javaScriptSerializer.Deserialize<RetEnvioTemperatura>(pRetornoWS.jsonRetorno);
                    pRetornoWS.mensagem = string.Format("Falhou. Titulo {0}, código retorno: {1}; Mensagem: {2}. ID Gerenciamento Temperatura: {3}.", retornoJson.title, retornoJson.status, retornoJson.detail, pRetornoWS.idGerenciamentoTemperatura);

                    GravaJson(pRetornoWS, pRetornoWS.mensagem);
                }
                else
                {
                    try
                    {
                        retornoJson = javaScriptSerializer.Deserialize<RetEnvioTemperatura>(pRetornoWS.jsonRetorno);
                        // Only codigo 200 clears the rejected flag; any other code in a 2xx reply
                        // still counts as rejected.
                        if (retornoJson.codigo == 200)
                        {
                            pRetornoWS.mensagem = string.Format("Sucesso. Código retorno: {0}; NumCarga: {1}; ID: {2}. ID Gerenciamento Temperatura: {3}.", retornoJson.codigo, retornoJson.numcarga, retornoJson.id, pRetornoWS.idGerenciamentoTemperatura);
                            atualizarGerenciamentoTemperatura = false;
                        }
                        else
                            pRetornoWS.mensagem = string.Format("Falhou. Código retorno: {0}. ID Gerenciamento Temperatura: {1}.", retornoJson.codigo, pRetornoWS.idGerenciamentoTemperatura);

                        // Set before GravaJson so that the returned id is also written to the log
                        // row's idcarga.
                        pRetornoWS.idCarga = retornoJson.id.ToString();

                        GravaJson(pRetornoWS, pRetornoWS.mensagem);
                    }
                    catch (Exception ex)
                    {
                        var message = ex.Message == null ? "" : ex.Message.ToString();
                        var innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        var stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                        pRetornoWS.erro = true;
                        pRetornoWS.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", message, innerException, stackTrace);
                    }
                }

                #endregion

                // Runs after both branches, so a failed send still stores retornoJson.id as the
                // management number with situacao 2; only codigo 200 gives situacao 3 with an
                // authorization date.
                AtualizarGerenciamentoTemperatura(pRetornoWS.idGerenciamentoTemperatura, atualizarGerenciamentoTemperatura, retornoJson.id.ToString());

                return pRetornoWS.mensagem;
            }

            #endregion

            return pRetornoWS.mensagem;
        }

        #region SALVAR JSON DO ENVIO E RETORNO

        /// <summary>
        /// Keeps one log row per management id and method name. The first call inserts it with a
        /// new sequence id; later calls overwrite the request, reply, detailed message and idcarga
        /// and set dtalt. The detailed message falls back to the result's mensagem when none is
        /// given.
        /// </summary>
        private void GravaJson(retornoWS pRetornoWS, string pMensagemDetalhada)
        {
            #region DECLARAÇÃO

            var culture = new CultureInfo("pt-BR");
            gerenciamentotemperatura_xml gerenciamentoXml = null;

            #endregion

            using(var gerenciamentoXmlRepositorio = new gerenciamentotemperatura_xmlRepositorio(transacao.getContext()))
            {
                #region PROCESSA O XML

                // Verifica se o registro do xml foi criado
                gerenciamentoXml = gerenciamentoXmlRepositorio.Get(x => x.idgerenciamentotemperatura == pRetornoWS.idGerenciamentoTemperatura && 
                                                                        x.metodo                    == pRetornoWS.metodo).FirstOrDefault();

                // Se não foi criado cria um novo
                if (gerenciamentoXml == null)
                {
                    gerenciamentoXml = new gerenciamentotemperatura_xml();
                    // The key is taken from the named database sequence before the insert.
                    gerenciamentoXml.id = (long)gerenciamentoXmlRepositorio.Sequence("gerenciamentotemperatura_xml");
                    // A zero id, as on the consultation path, leaves idgerenciamentotemperatura
                    // unassigned on the new row.
                    if (pRetornoWS.idGerenciamentoTemperatura != 0)
                        gerenciamentoXml.idgerenciamentotemperatura = pRetornoWS.idGerenciamentoTemperatura;
                    gerenciamentoXml.metodo                     = pRetornoWS.metodo;
                    gerenciamentoXml.jsonxmlenvio               = pRetornoWS.jsonEnvio;
                    gerenciamentoXml.jsonxmlretorno             = pRetornoWS.jsonRetorno;
                    gerenciamentoXml.mensagemretornodetalhada   = string.IsNullOrEmpty(pMensagemDetalhada) ? pRetornoWS.mensagem : pMensagemDetalhada;
                    gerenciamentoXml.idcarga                    = pRetornoWS.idCarga;
                    gerenciamentoXml.dtinc                      = DateTime.Parse(DateTime.Now.ToString(), culture);

                    gerenciamentoXmlRepositorio.Adicionar(gerenciamentoXml);
                    gerenciamentoXmlRepositorio.SaveAll();
                }
                // Se foi criado atualiza o registro
                else
                {
                    gerenciamentoXml.jsonxmlenvio                = pRetornoWS.jsonEnvio;
                    gerenciamentoXml.jsonxmlretorno              = pRetornoWS.jsonRetorno;
                    gerenciamentoXml.mensagemretornodetalhada    = string.IsNullOrEmpty(pMensagemDetalhada) ? pRetornoWS.mensagem : pMensagemDetalhada;
                    gerenciamentoXml.idcarga                     = pRetornoWS.idCarga;
                    gerenciamentoXml.dtalt                       = DateTime.Parse(DateTime.Now.ToString(), culture);

                    gerenciamentoXmlRepositorio.Atualizar(gerenciamentoXml, new string[] { "jsonxmlenvio", "jsonxmlretorno", "mensagemretornodetalhada", "idcarga", "dtalt" });
                    gerenciamentoXmlRepositorio.SaveAll();
                }

                #endregion
            }
        }
        #endregion

        #region ATUALIZAR GERENCIAMENTO DE TEMPERATURA

        /// <summary>
        /// pRejeitou true sets situacao 2; false sets 3 and also stamps dtautorizacao. In both
        /// cases the number and dtalt are written. Example: a reply with codigo 200 and id 55 gives
        /// situacao 3 and number "55".
        /// </summary>
        private void AtualizarGerenciamentoTemperatura(long pIdGerenciamento, bool pRejeitou, string pNumeroGerenciamentoTemperatura)
        {
            #region DECLARAÇÃO

            gerenciamentotemperatura gerenciamentoTemperatura = null;
            var culture = new CultureInfo("pt-BR");

            #endregion

            using (var gerenciamentoTemperaturaRepositorio = new gerenciamentotemperaturaRepositorio(transacao.getContext()))
            {
                // A missing management row makes this method do nothing.
                gerenciamentoTemperatura = gerenciamentoTemperaturaRepositorio.Get(x => x.id == pIdGerenciamento).FirstOrDefault();
                if (gerenciamentoTemperatura != null)
                {
                    gerenciamentoTemperatura.situacao   = pRejeitou ? 2 : 3;
                    gerenciamentoTemperatura.numerogerenciamentotemperatura = pNumeroGerenciamentoTemperatura;
                    gerenciamentoTemperatura.dtalt      = DateTime.Parse(DateTime.Now.ToString(), culture);

                    if (!pRejeitou)
                        gerenciamentoTemperatura.dtautorizacao = DateTime.Parse(DateTime.Now.ToString(), culture);

                    gerenciamentoTemperaturaRepositorio.Atualizar(gerenciamentoTemperatura, new string[] { "situacao", "numerogerenciamentotemperatura", "dtautorizacao", "dtalt" });
                    gerenciamentoTemperaturaRepositorio.SaveAll();
                }
            }
        }

        #endregion

        #endregion
        #endregion
    }
}

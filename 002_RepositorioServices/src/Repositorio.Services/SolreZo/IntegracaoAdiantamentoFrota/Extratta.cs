/*
 * Registers a fleet-advance trip with a remote JSON web service, builds each request from database
 * rows, sends it over HTTP and records every exchange. IntegrarViagem is the main path. It loads
 * the configuration, then registers the branch, clients, owners with their card links, vehicles
 * and driver, in that order, and then posts the trip and maps the returned ids onto the payment
 * rows. LiquidarViagem and ConsultarPagamento later reuse the stored trip id, parcel ids and
 * payment tokens to release one installment and to query its payment. All requests read the
 * Configuracao and cURLExtratta fields that CarregarConfiguracao fills, so that method must run on
 * the instance before anything is built or sent. Each exchange writes a return row, and every
 * operation except the payment query also writes an archive row holding the JSON sent and
 * received.
 */
using DrateVio.Helpers;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta;

namespace Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota
{
    /// <summary>
    /// One instance serves one configuration at a time. Each CarregarConfiguracao call replaces the
    /// token and base URL that every later request on the instance reads, so calls for different
    /// administradoras on one instance see whichever values were loaded last.
    /// </summary>
    public class Extratta
    {
        #region Declaração

        /// <summary>
        /// The event log name and source are passed to the logger in the constructor and to every
        /// GravarLog call that records a full exception object.
        /// </summary>
        private string EventoWindowsLog { get; set; }
        private string EventoWindowsFonte { get; set; }
        /// <summary>
        /// Only the log-level flags of this object are read here, when the constructor builds the
        /// logger.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema { get; set; }
        /// <summary>
        /// The constructor creates this logger. Every catch block in the class writes through it,
        /// with either a short text message or the exception object plus the event log name and
        /// source.
        /// </summary>
        private LogIncluir log = null;

        /// <summary>
        /// This is the row matched by administradora code, grupo and empresa. Its senhawebservice
        /// becomes the token field of every request and the GET query, and its ambienteemissaopef
        /// chooses which base URL is stored in cURLExtratta.
        /// </summary>
        private administradorapef_configuracao Configuracao;
        /// <summary>
        /// This is the base URL that every operation passes to Transmitir. It is set together with
        /// Configuracao and holds either the production or the homologation address from the URL
        /// row.
        /// </summary>
        private string cURLExtratta;

        /// <summary>
        /// Synchronous entry point used by every operation in the class. The parameter order
        /// differs from TransmitirWSEnvio, which takes the URL before the method name, so this call
        /// reorders them. Transport problems and HTTP failures come back in Erro and Mensagem
        /// rather than as exceptions, because TransmitirWSEnvio catches them.
        /// </summary>
        public retWSTransmissao Transmitir(object pJsonEnvio, string pMetodo, string pUrlWS, string pOperacao = "POST", string pParametroGET = null)
        {
            // The calling thread spins on IsCompleted until the request finishes, so Result is
            // read only after completion. The call therefore blocks for as long as the request
            // takes, up to the client timeout.
            var task = TransmitirWSEnvio(pJsonEnvio, pUrlWS, pMetodo, pOperacao, pParametroGET); while (!task.IsCompleted) { }
            return task.Result;
        }

        /// <summary>
        /// Sends one request and fills a retWSTransmissao. JsonEnvio holds the serialized body.
        /// JsonRetorno holds the response text on a 2xx or 400 status and an empty string after an
        /// exception. Erro marks exceptions and the other non-success statuses. Callers in this
        /// class pass JsonRetorno straight to their Processar methods without checking Erro, so
        /// those methods decide success from the reply text alone.
        /// </summary>
        private async Task<retWSTransmissao> TransmitirWSEnvio(object pJsonEnvio, string pUrlWS, string pMetodo, string pOperacao = "POST", string pParametroGET = null)
        {
            retWSTransmissao retorno = new retWSTransmissao();

            // The result starts with Erro false, and each branch below sets Erro again explicitly.
            retorno.Erro = false;

            try
            {
                string cUrl;
                // A slash is added only when the base lacks one. Base "srv/api" or "srv/api/" with
                // method "Viagem/Integrar" both give "srv/api/Viagem/Integrar".
                if (pUrlWS.EndsWith("/"))
                {
                    cUrl = pUrlWS;
                }
                else
                {
                    cUrl = pUrlWS + "/";
                }

                cUrl += pMetodo;

                // A new HttpClient is created and disposed for each request, so no connection
                // settings carry over between calls through the client object.
                using (var client = new System.Net.Http.HttpClient())
                {
                    // 300000 ms is 300 seconds, a five-minute limit. When it expires, HttpClient
                    // cancels the request with a TaskCanceledException, which lands in the generic
                    // Exception branch below rather than the WebException Timeout case.
                    client.Timeout = TimeSpan.FromMilliseconds(300000);

                    // ServicePointManager is process-wide, so this assignment enables TLS 1.0, 1.1
                    // and 1.2 for every later connection in the process, not just this client.
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                                     SecurityProtocolType.Tls11 |
                                                                     SecurityProtocolType.Tls12;

                    HttpResponseMessage response = null;

                    // The body is built for every verb, including GET, whose caller passes null as
                    // the object. GET sends no body, but JsonEnvio still records the serialized
                    // text.
                    var content = new StringContent(new JavaScriptSerializer().Serialize(pJsonEnvio), Encoding.UTF8, "application/json");

                    using (content)
                    {
                        // Reading the content back captures the exact JSON that is sent, which
                        // GravarArquivoWS later stores as arquivoenvio.
                        retorno.JsonEnvio = await content.ReadAsStringAsync();

                        // The verb comparison ignores case through ToUpper. Any value other than
                        // POST or GET falls through to PUT.
                        if (pOperacao.ToUpper() == "POST")
                        {
                            response = await client.PostAsync(cUrl, content);
                        }
                        else if (pOperacao.ToUpper() == "GET")
                        {
                            // The query string is appended to the URL as given. When it is null,
                            // the bare method path is requested.
                            response = await client.GetAsync(cUrl + (pParametroGET != null ? pParametroGET : ""));
                        }
                        else
                        {
                            response = await client.PutAsync(cUrl, content);
                        }

                        // Any non-2xx status first sets Erro and builds a message from the status
                        // code, reason phrase and request description.
                        if (!response.IsSuccessStatusCode)
                        {
                            retorno.Erro = true;
                            retorno.Mensagem = String.Format("Não foi possível consumir o Web Service {0} - status code: {1}, ReasonPhrase: {2}, RequestMessage: {3}.", "Extratta", response.StatusCode, response.ReasonPhrase, response.RequestMessage);

                            // A 400 status is treated as a reply rather than a transport failure.
                            // Erro is cleared and the body is read, so the Processar methods can
                            // parse the service's own sucesso and mensagem. Other failure statuses
                            // leave JsonRetorno unassigned and keep Erro set.
                            if (response.StatusCode == HttpStatusCode.BadRequest)
                            {
                                retorno.Erro = false;
                                retorno.Sucesso = false;
                                retorno.JsonRetorno = await response.Content.ReadAsStringAsync();
                            }
                        }
                        else
                        {
                            // On the 2xx path, Sucesso mirrors IsSuccessStatusCode, which is true
                            // here, and the body text becomes JsonRetorno.
                            retorno.Erro = false;
                            retorno.Sucesso = response.IsSuccessStatusCode;
                            retorno.JsonRetorno = await response.Content.ReadAsStringAsync();
                        }
                    }
                }
            }
            catch (WebException wexp)
            {
                // A WebException always sets Erro and an empty JsonRetorno. Connection failures
                // and timeouts log a short fixed text, and every other status logs the full
                // exception with the event log details and uses the exception message.
                retorno.Erro = true;
                retorno.JsonRetorno = "";

                switch (wexp.Status)
                {
                    case WebExceptionStatus.ConnectFailure:

                        log.GravarLog(enuTipoLog.Error, ToString() + ".TransmitirWSEnvio", wexp.Message, "Falha na conexao com a Extratta.");
                        retorno.Mensagem = "Falha na conexao com a Extratta.";
                        break;

                    case WebExceptionStatus.Timeout:

                        log.GravarLog(enuTipoLog.Error, ToString() + ".TransmitirWSEnvio", wexp.Message, "Sistema Extratta não pode realizar a pesquisa.");
                        retorno.Mensagem = "Sistema Extratta nao pode realizar a pesquisa.";
                        break;

                    default:

                        log.GravarLog(enuTipoLog.Error, ToString() + ".TransmitirWSEnvio", wexp, true, EventoWindowsLog, EventoWindowsFonte);
                        retorno.Mensagem = wexp.Message;
                        break;
                }
            }
            catch (Exception exp)
            {
                // Any other exception is logged with the event log details and returned as an
                // error with an empty body. This includes the cancellation HttpClient raises on
                // timeout and serialization errors from the request object.
                log.GravarLog(enuTipoLog.Error, ToString() + ".TransmitirWSEnvio", exp, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.Erro = true;
                retorno.Mensagem = exp.Message;
                retorno.JsonRetorno = "";
            }

            return retorno;
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Sets up the logger that every catch block in the class depends on, so the constructor
        /// must complete before any operation runs.
        /// </summary>
        public Extratta(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // A null parameter object is replaced by a new Maintenance.SolreZo built from the same
            // event log name and source, so the log flags below always come from some parameter
            // instance.
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            // The debug, error, warning and SQL log levels come from the parameter object and are
            // fixed for the life of this instance.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Loads the two rows every request needs and stores them in fields: the configuration for
        /// the pef's administradora, grupo and empresa, and the URL row for that administradora
        /// with operacao 1. If either lookup finds nothing, the member access on the null row
        /// throws. Only IntegrarViagem, LiquidarViagem and ConsultarPagamento call this method; the
        /// other public operations read the fields it leaves behind.
        /// </summary>
        private void CarregarConfiguracao(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pef)
        {
            using (var administradorapefconfiguracaoRepositorio = new administradorapef_configuracaoRepositorio(transacao.getContext()))
            {
                // When several rows match, FirstOrDefault keeps the first one the repository
                // returns.
                this.Configuracao = administradorapefconfiguracaoRepositorio.Get(x => x.codigo == pef.codigoadministradora && x.grupo == pef.grupo && x.empresa == pef.empresa).FirstOrDefault();

                var administradorapefurlwsRepositorio = new administradorapef_urlwebserviceRepositorio(transacao.getContext());
                var _administradorapef_urlws = administradorapefurlwsRepositorio.Get(x => x.codigo == pef.codigoadministradora && x.operacao == 1).FirstOrDefault();

                // Value 1 selects the field named for production, and any other value, including
                // 0, selects the homologation URL.
                if (this.Configuracao.ambienteemissaopef == 1)
                {
                    cURLExtratta = _administradorapef_urlws.urlwebserviceproducao;
                }
                else
                {
                    cURLExtratta = _administradorapef_urlws.urlwebservicehomologacao;
                }
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Registers every party and vehicle of one pef and then the trip. It stops at the first
        /// failed step and returns that step's message, prefixed with the step name and key, for
        /// example "IntegrarCliente: &lt;remetente code&gt;, Retorno: &lt;service message&gt;".
        /// Steps that succeeded before a failure stay registered remotely and their exchanges stay
        /// recorded. An exception inside the try becomes "Processo Abortado! Mensagem: ..."
        /// followed by the exception message.
        /// </summary>
        public RetornoWSAdiantamentoFrota IntegrarViagem(Transacao transacao, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            RetornoWSAdiantamentoFrota respostaMetodo = new RetornoWSAdiantamentoFrota();

            // This call runs before the try block, so an exception from it reaches the caller
            // instead of being turned into a failure message. Every step below reads the
            // configuration it loads.
            this.CarregarConfiguracao(transacao, pPef);

            try
            {
                // The parcels are read once with flag value 1. The same list builds the trip
                // events and later maps the returned event ids, so both sides see the same parcels
                // in the same order.
                var pefParcelasSelect = new fnc_pef_adiantamento_frotapropria_select_parcelasFuncao(transacao.getContext()).Executar(pPef.grupo, pPef.empresa, pPef.sequenciapef, 1);

                //caso a filial do pef for diferente da filial matriz do sistema
                if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
                {
                    //cadastrar a Filial
                    var filial = this.IntegrarFilial(pPef, transacao);
                    // The branch step runs only when the contracting branch differs from the head
                    // office. GerarIntegrarViagem uses the same condition to decide whether to
                    // send CNPJFilial.
                    if (!filial.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarFilial: {0}, Retorno: {1}", pPef.cnpjfilialcontratante, filial.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar remetente
                if (!string.IsNullOrEmpty(pPef.cnpjcpfcodigoremetente))
                {
                    // Sender, receiver and freight payer are each sent only when their code is
                    // non-empty. A code that appears in two roles is sent once per role.
                    var remetente = this.IntegrarCliente(pPef, pPef.cnpjcpfcodigoremetente, transacao);
                    if (!remetente.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarCliente: {0}, Retorno: {1}", pPef.cnpjcpfcodigoremetente, remetente.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar destinatario
                if (!string.IsNullOrEmpty(pPef.cnpjcpfcodigodestinatario))
                {
                    var destinatario = this.IntegrarCliente(pPef, pPef.cnpjcpfcodigodestinatario, transacao);
                    if (!destinatario.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarCliente: {0}, Retorno: {1}", pPef.cnpjcpfcodigodestinatario, destinatario.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar pagadorfrete, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.cnpjcpfcodigopagadorfrete))
                {
                    var pagadorfrete = this.IntegrarCliente(pPef, pPef.cnpjcpfcodigopagadorfrete, transacao);
                    if (!pagadorfrete.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarCliente: {0}, Retorno: {1}", pPef.cnpjcpfcodigopagadorfrete, pagadorfrete.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar proprietario de veiculo, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.proprietarioveiculo))
                {
                    // The vehicle owner is registered with the tractor plate and then gets a card
                    // link. Both calls must succeed before any trailer owner is handled.
                    var veiculoProprietario = this.IntegrarProprietario(pPef, pPef.proprietarioveiculo, pPef.veiculo, transacao);
                    if (!veiculoProprietario.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarProprietario: {0}, Retorno: {1}", pPef.proprietarioveiculo, veiculoProprietario.mensagem);
                        return respostaMetodo;
                    }

                    // Card linking runs right after each owner registration, so the holder exists
                    // in the preceding call before its card is linked.
                    var proprietarioveiculoVinculoCartao = this.VincularCartao(pPef, pPef.proprietarioveiculo, transacao);
                    if (!proprietarioveiculoVinculoCartao.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("VincularCartao: {0}, Retorno: {1}", pPef.proprietarioveiculo, proprietarioveiculoVinculoCartao.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar proprietario de carreta 1, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.proprietariocarreta1) && pPef.proprietariocarreta1 != pPef.proprietarioveiculo)
                {
                    // A trailer owner equal to the vehicle owner is skipped, because that owner
                    // and card link were already sent above. The comparison is only against the
                    // vehicle owner, so one owner on two trailers is sent once per trailer.
                    var carreta1Proprietario = this.IntegrarProprietario(pPef, pPef.proprietariocarreta1, pPef.carreta1, transacao);
                    if (!carreta1Proprietario.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarProprietario: {0}, Retorno: {1}", pPef.proprietariocarreta1, carreta1Proprietario.mensagem);
                        return respostaMetodo;
                    }

                    var proprietariocarreta1VinculoCartao = this.VincularCartao(pPef, pPef.proprietariocarreta1, transacao);
                    if (!proprietariocarreta1VinculoCartao.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("VincularCartao: {0}, Retorno: {1}", pPef.proprietariocarreta1, proprietariocarreta1VinculoCartao.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar proprietario de carreta 2, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.proprietariocarreta2) && pPef.proprietariocarreta2 != pPef.proprietarioveiculo)
                {
                    var carreta2Proprietario = this.IntegrarProprietario(pPef, pPef.proprietariocarreta2, pPef.carreta2, transacao);
                    if (!carreta2Proprietario.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarProprietario: {0}, Retorno: {1}", pPef.proprietariocarreta2, carreta2Proprietario.mensagem);
                        return respostaMetodo;
                    }

                    var proprietariocarreta2VinculoCartao = this.VincularCartao(pPef, pPef.proprietariocarreta2, transacao);
                    if (!proprietariocarreta2VinculoCartao.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("VincularCartao: {0}, Retorno: {1}", pPef.proprietariocarreta2, proprietariocarreta2VinculoCartao.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar proprietario de carreta 3, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.proprietariocarreta3) && pPef.proprietariocarreta3 != pPef.proprietarioveiculo)
                {
                    var carreta3Proprietario = this.IntegrarProprietario(pPef, pPef.proprietariocarreta3, pPef.carreta3, transacao);
                    if (!carreta3Proprietario.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarProprietario: {0}, Retorno: {1}", pPef.proprietariocarreta3, carreta3Proprietario.mensagem);
                        return respostaMetodo;
                    }

                    var proprietariocarreta3VinculoCartao = this.VincularCartao(pPef, pPef.proprietariocarreta3, transacao);
                    if (!proprietariocarreta3VinculoCartao.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("VincularCartao: {0}, Retorno: {1}", pPef.proprietariocarreta3, proprietariocarreta3VinculoCartao.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar veiculo, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.veiculo))
                {
                    // Vehicles follow all the owner steps. GerarIntegrarVeiculo fills each
                    // vehicle's owner from the vehicle row's own proprietario field, not from the
                    // pef.
                    var veiculo = this.IntegrarVeiculo(pPef, pPef.veiculo, transacao);
                    if (!veiculo.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarVeiculo: {0}, Retorno: {1}", pPef.veiculo, veiculo.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar carreta1, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.carreta1))
                {
                    // Each trailer is registered through the same IntegrarVeiculo call as the
                    // tractor. A blank slot is skipped, and the later slots are still checked.
                    var carreta1 = this.IntegrarVeiculo(pPef, pPef.carreta1, transacao);
                    if (!carreta1.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarVeiculo: {0}, Retorno: {1}", pPef.carreta1, carreta1.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar carreta2, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.carreta2))
                {
                    var carreta2 = this.IntegrarVeiculo(pPef, pPef.carreta2, transacao);
                    if (!carreta2.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarVeiculo: {0}, Retorno: {1}", pPef.carreta2, carreta2.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar carreta3, caso esteja preenchido
                if (!string.IsNullOrEmpty(pPef.carreta3))
                {
                    var carreta3 = this.IntegrarVeiculo(pPef, pPef.carreta3, transacao);
                    if (!carreta3.sucesso)
                    {
                        respostaMetodo.sucesso = false;
                        respostaMetodo.mensagem = string.Format("IntegrarVeiculo: {0}, Retorno: {1}", pPef.carreta3, carreta3.mensagem);
                        return respostaMetodo;
                    }
                }

                //cadastrar motorista
                //motorista sempre será obrigatório
                var motorista = this.IntegrarMotorista(pPef, transacao);
                // The driver call is unconditional, unlike the other steps. A blank driver code
                // still produces a request, with only the credential fields filled.
                if (!motorista.sucesso)
                {
                    respostaMetodo.sucesso = false;
                    respostaMetodo.mensagem = string.Format("IntegrarMotorista: {0}, Retorno: {1}", pPef.cnpjcpfcodigomotorista, motorista.mensagem);
                    return respostaMetodo;
                }

                //cadastrar viagem
                object envioJson = null;
                // The trip is built, sent, parsed and then recorded. Both Gravar calls run before
                // the success check, so a failed integration leaves its return and archive rows as
                // well.
                envioJson = this.GerarIntegrarViagem(pPef, transacao, pefParcelasSelect);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Viagem/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                var retPEF = this.ProcessarRetornoIntegrarViagem(transacao, retornoWS.JsonRetorno, pPef, pefParcelasSelect);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, retPEF, TipoProcessamento.Novo, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.Novo, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
                // When the reply parse or the parcel mapping failed, retPEF.mensagem holds the raw
                // response text, not a short message.
                if (!retPEF.sucesso)
                {
                    respostaMetodo.sucesso = false;
                    respostaMetodo.mensagem = string.Format("IntegrarViagem {0}, Retorno: {1}", pPef.sequenciapef, retPEF.mensagem);
                    return respostaMetodo;
                }
                respostaMetodo.sucesso = true;
                respostaMetodo.mensagem = "Adiantamento de frota própria realizado com sucesso!";
            }
            catch (Exception ex)
            {
                // Exceptions here are not logged; they are returned only as the message text.
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = "Processo Abortado! Mensagem: " + ex.Message;
            }

            return respostaMetodo;
        }

        /// <summary>
        /// Appends one archive row with the exact JSON sent and received, tagged with the operation
        /// and numbered by GeraSequencia within grupo, empresa and pef sequence. tipoarquivo is 1
        /// for every row written here. Exceptions are logged and swallowed, so a failed archive
        /// write does not change the result of the operation that called it.
        /// </summary>
        private void GravarArquivoWS(Transacao pTransacao, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef, string pArquivoEnvio, string pArquivoRetorno)
        {
            try
            {
                using (pagamentoeletronicofrete_arquivoRepositorio repositorio = new pagamentoeletronicofrete_arquivoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_arquivo();

                    // The number is generated inside this call, just before the insert, so each
                    // archive row for a pef takes the next value in that pef's own series.
                    pef.sequenciaarquivo = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.operacao = (int)pTipoProcessamento;
                    pef.arquivoenvio = pArquivoEnvio;
                    pef.arquivoretorno = pArquivoRetorno;
                    pef.tipoarquivo = 1;
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarArquivoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Parses the trip reply, stores the returned idViagem on the pagamentoeletronicofrete row
        /// and hands the events to ProcessarRetornoAtualizarParcelas. Any failure lands in the bare
        /// catch, which sets sucesso false and replaces mensagem with the whole raw reply text.
        /// This covers a parse error, a reply with sucesso false and a parcel error rethrown from
        /// the mapping.
        /// </summary>
        private retIntegrarViagem ProcessarRetornoIntegrarViagem(Transacao pTransacao, string pJsonRetorno, fnc_pef_adiantamento_frotapropria_select pPef, List<fnc_pef_adiantamento_frotapropria_select_parcelas> pListaPefParcelas)
        {
            retIntegrarViagem retorno = new retIntegrarViagem();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The limit is raised to 500,000,000 characters so a large reply is not rejected by
            // the serializer's length limit.
            serializer.MaxJsonLength = 500000000;

            // These defaults survive only when Deserialize itself throws. A successful Deserialize
            // replaces retorno with a new object, and its lists are whatever the reply held.
            retorno.objeto = new objIntegrarViagem();
            retorno.objeto.eventos = new List<retViagemEvento>();
            retorno.objeto.idsViagemDocumento = new List<retDocumentoFiscal>();
            retorno.objeto.pedagio = new retPedagio();
            retorno.objeto.ciot = new retCIOT();

            try
            {
                retorno = serializer.Deserialize<retIntegrarViagem>(pJsonRetorno);
                // A reply the service marks as unsuccessful is turned into an exception, so it
                // takes the same catch path as a parse failure and reports the raw text.
                if (!retorno.sucesso)
                    throw new Exception("Ocorreu erro ao consumir o webservice: " + retorno.mensagem);

                using (pagamentoeletronicofreteRepositorio repositorio = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                {
                    // When the pef row is missing, nothing is stored and the parcel mapping is
                    // skipped, yet the method still reports the service's success.
                    var pef = repositorio.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef).FirstOrDefault();
                    if (pef != null)
                    {
                        // The trip id is stored as text. GerarIntegrarViagem and
                        // GerarLiquidarViagem convert it back to Int64 on later calls.
                        pef.idviagemadministradora = retorno.objeto.idViagem.ToString();

                        // The trip id is saved before the parcels are mapped, so it stays stored
                        // even if a parcel update then fails and the method reports failure.
                        repositorio.Atualizar(pef);
                        repositorio.SaveAll();

                        this.ProcessarRetornoAtualizarParcelas(pTransacao, pPef, retorno, pListaPefParcelas);
                    }
                }
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Builds the trip request from the pef row, its fiscal documents and its parcels. Gross
        /// freight is freight plus INSS, IRRF and SEST SENAT, for example 1000 + 110 + 15 + 25 =
        /// 1150, and integrarViagemRegra sends the same sum again as totalFrete. Cargo value and
        /// quantity are sums over all fiscal documents, while the cargo nature comes from the first
        /// document only.
        /// </summary>
        private envIntegrarViagem GerarIntegrarViagem(fnc_pef_adiantamento_frotapropria_select pPef, Transacao transacao, List<fnc_pef_adiantamento_frotapropria_select_parcelas> pListaPefParcelas)
        {
            // The document query must return at least one row, because naturezaCarga below reads
            // the first row without a null check. With none, the member access throws and
            // IntegrarViagem reports the process as aborted.
            var documentoFiscalSelect = new fnc_pef_adiantamento_frotapropria_select_documentosFuncao(transacao.getContext()).Executar(pPef.grupo, pPef.empresa, pPef.sequenciapef);

            envIntegrarViagem enviarViagem = new envIntegrarViagem();
            enviarViagem.CNPJAplicacao = pPef.cnpjfilialmatriz;
            // Every request carries the configured senhawebservice as its token and the
            // head-office CNPJ as both the application and the company.
            enviarViagem.token = this.Configuracao.senhawebservice;
            enviarViagem.CNPJEmpresa = pPef.cnpjfilialmatriz;
            // When the pef already has a trip id from an earlier reply, it is converted to Int64
            // and included. Non-numeric text throws a FormatException. Otherwise idViagem stays
            // unset.
            if (!string.IsNullOrEmpty(pPef.idviagemadministradora))
            {
                enviarViagem.idViagem = Convert.ToInt64(pPef.idviagemadministradora);
            }
            enviarViagem.CPFCNPJClienteOrigem = pPef.cnpjcpfcodigoremetente;
            enviarViagem.CPFCNPJClienteDestino = pPef.cnpjcpfcodigodestinatario;
            if (!string.IsNullOrEmpty(pPef.cnpjcpfcodigopagadorfrete))
            {
                enviarViagem.CPFCNPJClienteTomador = pPef.cnpjcpfcodigopagadorfrete;
            }
            enviarViagem.CPFCNPJProprietario = pPef.proprietarioveiculo;
            enviarViagem.nomeProprietario = pPef.nomeproprietarioveiculo;
            enviarViagem.RNTRC = pPef.numerorntrcproprietarioveiculo;
            // Branch fields are sent under the same condition that triggers IntegrarFilial in
            // IntegrarViagem, so the branch is registered before the trip names it.
            if (pPef.cnpjfilialmatriz != pPef.cnpjfilialcontratante)
            {
                enviarViagem.CNPJFilial = pPef.cnpjfilialcontratante;
                enviarViagem.razaoSocialFilial = pPef.razaosocialcontratante;
            }
            enviarViagem.idCarga = null; // INT OBRIGATÓRIO QUANDO ATIVIDADE = 1,3 E SUBTIPO = 3,4,5,6, no caso da viagem, não obrigatório
            enviarViagem.CPFMotorista = pPef.cnpjcpfcodigomotorista;
            enviarViagem.placa = pPef.veiculo;
            // Issue, pickup and expected delivery dates are copied unchanged from the pef row,
            // with no conversion or default.
            enviarViagem.dataEmissao = pPef.dtinclusaopagamentoeletronicofrete;
            enviarViagem.dataColeta = pPef.dtprevisaosaida;
            enviarViagem.dataPrevisaoEntrega = pPef.dtprevisaochegada;
            enviarViagem.statusViagem = 1; //1 - Aberta
            enviarViagem.statusIntegracao = 2; //2 - Pedente
            enviarViagem.habilitarDeclaracaoCiot = false;
            enviarViagem.forcarCiotNaoEquiparado = false;
            // The cargo nature code of the first document is converted to an int. A code that is
            // not numeric makes Convert throw.
            enviarViagem.naturezaCarga = Convert.ToInt32(documentoFiscalSelect.FirstOrDefault().codigoNaturezaMercadoria);
            enviarViagem.documentoCliente = pPef.documentoViagem;
            enviarViagem.numeroControle = pPef.sequenciapef.ToString(); //identificação do cliente
            enviarViagem.carretas = null;
            // Trailers go out as an ordered list only when carreta1 is set. carreta2 and carreta3
            // are appended inside that branch, so with carreta1 blank no trailer is listed even if
            // the other slots are filled.
            if (!string.IsNullOrEmpty(pPef.carreta1))
            {
                enviarViagem.carretas = new List<string>();
                enviarViagem.carretas.Add(pPef.carreta1);
                if (!string.IsNullOrEmpty(pPef.carreta2))
                {
                    enviarViagem.carretas.Add(pPef.carreta2);
                }
                if (!string.IsNullOrEmpty(pPef.carreta3))
                {
                    enviarViagem.carretas.Add(pPef.carreta3);
                }
            }
            // This sum must stay equal to totalFrete in integrarViagemRegra, which repeats it. A
            // change to one formula needs the same change in the other.
            enviarViagem.valorFrete = pPef.valortotalfrete + pPef.valortotalinss + pPef.valortotalirrf + pPef.valortotalsestsenat;
            // Each tax field is sent only when its value is nonzero, so a zero tax is left unset
            // rather than sent as 0.
            if (pPef.valortotalirrf != 0)
            {
                enviarViagem.IRRPF = pPef.valortotalirrf;
            }
            if (pPef.valortotalinss != 0)
            {
                enviarViagem.INSS = pPef.valortotalinss;
            }
            if (pPef.valortotalsestsenat != 0)
            {
                enviarViagem.SESTSENAT = pPef.valortotalsestsenat;
            }
            enviarViagem.pesoSaida = pPef.pesototalcarga;
            // This sums over all fiscal documents; the quantity on the next line is summed the
            // same way and converted to an int.
            enviarViagem.valorMercadoria = documentoFiscalSelect.Sum(x => x.valorMercadoria);
            enviarViagem.quantidade = Convert.ToInt32(documentoFiscalSelect.Sum(x => x.quantidade));
            enviarViagem.produto = null;
            enviarViagem.unidade = 0; //0 - KG
            enviarViagem.coleta = null;
            enviarViagem.entrega = null;
            enviarViagem.numeroDocumento = null;
            enviarViagem.numeroCartao = null;
            // Establishments, other discounts and other additions are sent as empty lists, not
            // null.
            enviarViagem.viagemEstabelecimentos = new List<envViagemEstabelecimento>();
            enviarViagem.viagemOutrosDescontos = new List<envViagemOutroDesconto>();
            enviarViagem.viagemOutrosAcrescimos = new List<envViagemOutroAcrescimo>();
            // The rule list always has exactly one element, built from the same pef totals.
            enviarViagem.viagemRegra = this.integrarViagemRegra(pPef);
            // This is null when no parcel maps to an event, because integrarViagemEventos creates
            // its list only when it handles the first parcel.
            enviarViagem.viagemEventos = this.integrarViagemEventos(pListaPefParcelas, pPef);
            enviarViagem.pedagio = new envPedagio();
            enviarViagem.pedagio.fornecedor = 0;
            enviarViagem.valorPedagio = null;
            enviarViagem.pedagioBaixado = null;

            return enviarViagem;
        }

        /// <summary>
        /// Appends one return row per exchange, numbered by GeraSequencia within grupo, empresa and
        /// pef sequence. situacao is fixed at 2 and codigoretornoadministradora at null whatever
        /// the outcome; only mensagem and operacao vary. Each reply type has its own overload with
        /// the same body, so a change to the row layout must be repeated in all of them. Exceptions
        /// are logged and swallowed.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarViagem pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    // The sequence is generated per pef just before the insert, so return rows for
                    // one pef are numbered in the order the exchanges happened.
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Turns each parcel into a trip event. Adiantamento becomes tipoEvento 1,
        /// ComplementoNormal 4 and Saldo 0, and any other calculation type is skipped. The status
        /// depends on pPef.integracao. Value 2 gives status 2 with the due date. Value 1 gives
        /// status 0 with the due date when tipoEfetivacaoParcela is 1, and status 2 without a date
        /// otherwise. Any other integracao value leaves status and date unset. Card payment is
        /// disabled only for integracao 2.
        /// </summary>
        private List<envViagemEvento> integrarViagemEventos(List<fnc_pef_adiantamento_frotapropria_select_parcelas> pListaPefParcelas, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            // The list stays null for empty input, and the request then carries no event list at
            // all rather than an empty one.
            List<envViagemEvento> viagemEventos = null;
            foreach (fnc_pef_adiantamento_frotapropria_select_parcelas viagemEvento in pListaPefParcelas)
            {
                if (viagemEventos == null)
                {
                    viagemEventos = new List<envViagemEvento>();
                }
                envViagemEvento item = new envViagemEvento();

                // This is the same type mapping that ViagemEventosLiquidarParcela uses, so the two
                // must stay in step when a calculation type is added.
                switch (viagemEvento.tipoCalculo)
                {
                    case TipoCalculo.Adiantamento:
                        item.tipoEvento = 1;
                        break;
                    case TipoCalculo.ComplementoNormal:
                        item.tipoEvento = 4;
                        break;
                    case TipoCalculo.Saldo:
                        item.tipoEvento = 0;
                        break;
                    default:
                        // Here continue applies to the foreach, so the parcel is dropped without
                        // adding an event and the loop moves to the next parcel.
                        continue;
                }
                item.idViagemEvento = null;
                item.numeroControle = viagemEvento.idParcelaPef.ToString(); //id da parcela no sistema
                item.valorPagamento = viagemEvento.valor;
                if (pPef.integracao == 2) //somente condutor
                {
                    item.status = 2; //2=aguardando liberação para pagamento
                    item.dataValidade = viagemEvento.dtVencimento;
                }
                else if (pPef.integracao == 1)
                {
                    if (viagemEvento.tipoEfetivacaoParcela == 1)
                    {
                        item.status = 0; //0=pendente
                        item.dataValidade = viagemEvento.dtVencimento;
                    }
                    else
                    {
                        item.status = 2; //2=aguardando liberação para pagamento
                    }
                }

                item.valorBruto = null;
                item.idMotivo = null;
                if (pPef.integracao == 2) //somente condutor
                {
                    item.habilitarPagamentoCartao = false;
                }
                else
                {
                    item.habilitarPagamentoCartao = true;
                }
                item.IRRPF = null;
                item.INSS = null;
                item.SESTSENAT = null;
                viagemEventos.Add(item);
            }

            return viagemEventos;
        }

        /// <summary>
        /// Maps each fiscal document to the request shape: CTe to 1, NFe to 2, NFSe to 3, NFAvulsa
        /// to 4, and any other type to 0. It returns one item per document in input order, and a
        /// new empty list for empty input. Series, number, weight and goods value are copied
        /// unchanged, and the remote document id is left null.
        /// </summary>
        private List<envDocumentoFiscal> integrarDocumentosFiscais(List<fnc_pef_adiantamento_frotapropria_select_documentos> pListaPefDocumentos)
        {
            List<envDocumentoFiscal> documentoFiscal = new List<envDocumentoFiscal>();
            foreach (var doc in pListaPefDocumentos)
            {
                envDocumentoFiscal item = new envDocumentoFiscal();

                switch (doc.tipoDocumento)
                {
                    case TipoDocumento.CTe:
                        item.tipoDocumento = 1;
                        break;
                    case TipoDocumento.NFe:
                        item.tipoDocumento = 2;
                        break;
                    case TipoDocumento.NFSe:
                        item.tipoDocumento = 3;
                        break;
                    case TipoDocumento.NFAvulsa:
                        item.tipoDocumento = 4;
                        break;
                    default:
                        item.tipoDocumento = 0;
                        break;

                }
                item.idViagemDocumentoFiscal = null;
                item.serie = doc.serieSigla;
                item.numeroDocumento = doc.numero;
                item.pesoSaida = doc.peso;
                item.valor = doc.valorMercadoria;
                documentoFiscal.Add(item);
            }
            return documentoFiscal;
        }

        /// <summary>
        /// Always returns a one-element list with zero anticipation fee, zero weight tolerance,
        /// zero per-ton tariff and the Integral break type.
        /// </summary>
        private List<envViagemRegra> integrarViagemRegra(fnc_pef_adiantamento_frotapropria_select pPef)
        {
            List<envViagemRegra> viagemRegra = new List<envViagemRegra>();
            envViagemRegra item = new envViagemRegra();
            item.idViagemRegra = null;
            item.taxaAntecipacao = 0;
            item.toleranciaPeso = 0;
            item.tarifaTonelada = 0;
            // This is the same four-term sum as valorFrete in GerarIntegrarViagem. With freight
            // 1000 and taxes 110, 15 and 25, both fields carry 1150.
            item.totalFrete = pPef.valortotalfrete + pPef.valortotalinss + pPef.valortotalirrf + pPef.valortotalsestsenat;
            item.tipoQuebraMercadoria = "Integral";
            viagemRegra.Add(item);

            return viagemRegra;
        }

        /// <summary>
        /// Assumes the events come back in the order the parcels were sent: the i-th event is
        /// paired with the i-th parcel of pListaPefParcelas. For each pair it finds the payable by
        /// the parcel's sequenciaContaaPagar, then the pef parcel whose numerodocumentoorigem
        /// equals that payable's sequence, and stores the event id as text in
        /// idparcelaadministradora. Each parcel is saved on its own, so earlier updates remain if a
        /// later one throws. Any exception is logged and rethrown, so the caller reports failure.
        /// </summary>
        private void ProcessarRetornoAtualizarParcelas(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, retIntegrarViagem retPEF, List<fnc_pef_adiantamento_frotapropria_select_parcelas> pListaPefParcelas)
        {
            try
            {
                using (pagamentoeletronicofrete_parcelaRepositorio repositorioparcelas = new pagamentoeletronicofrete_parcelaRepositorio(pTransacao.getContext()))
                {
                    // The index walks the parcel list in step with the events. When there are more
                    // events than parcels, the index runs past the list and throws.
                    int i = 0;
                    foreach (retViagemEvento item in retPEF.objeto.eventos)
                    {
                        //os eventos voltam na ordem das parcelas enviadas
                        long sequenciaContaaPagar = pListaPefParcelas[i++].sequenciaContaaPagar;
                        // The payable is matched on grupo, empresa, filial, unidade, pef sequence
                        // and its own sequence. When it is not found, contaparpagar is null and
                        // the lookup on the next line throws.
                        var contaparpagar = new contaapagarRepositorio(pTransacao.getContext()).Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.filial == pPef.filial && x.unidade == pPef.unidade && x.sequenciapef == pPef.sequenciapef && x.sequencia == sequenciaContaaPagar).FirstOrDefault();
                        // The pef parcel is tied to its payable through numerodocumentoorigem, the
                        // same key that liquidation and the payment query use.
                        var pefparcela = repositorioparcelas.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef && x.numerodocumentoorigem == contaparpagar.sequencia).FirstOrDefault();
                        if (pefparcela != null)
                        {
                            // An event without an id is rejected with an exception rather than
                            // stored as an empty value.
                            if (item.idViagemEvento != null)
                                pefparcela.idparcelaadministradora = item.idViagemEvento.ToString();
                            else
                                throw (new Exception("idViagemEvento é inválido!"));
                            repositorioparcelas.Atualizar(pefparcela);
                            repositorioparcelas.SaveAll();
                        }
                        else
                        {
                            throw (new Exception("Parcela do pagamento eletrônico de frete não encontrada!"));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarRetornoAtualizarParcelas", exp, true, EventoWindowsLog, EventoWindowsFonte);
                throw;
            }
        }

        /// <summary>
        /// Releases one installment of a trip that is already integrated. It reloads the pef for
        /// the payable, loads the configuration, and posts the stored trip id with the single event
        /// for this payable to the same Viagem/Integrar method that created the trip. The reply
        /// tokens become the parcel's payment protocol, which ConsultarPagamento later sends.
        /// Exchanges are recorded under TipoProcessamento.Alterar, and any exception is logged and
        /// returned as a failure message.
        /// </summary>
        public RetornoWSAdiantamentoFrota LiquidarViagem(Transacao pTransacao, contaapagar pContaaPagar)
        {
            RetornoWSAdiantamentoFrota respostaMetodo = new RetornoWSAdiantamentoFrota();

            try
            {
                // Value on sequenciapef throws when the payable has no pef sequence. The catch
                // below turns that exception into a failed result.
                var pef = new fnc_pef_adiantamento_frotapropria_selectFuncao(pTransacao.getContext()).Executar(pContaaPagar.grupo, pContaaPagar.empresa, pContaaPagar.sequenciapef.Value);
                this.CarregarConfiguracao(pTransacao, pef);

                object envioGerarJson = null;
                // The request holds only credentials, the trip id and at most one event, the one
                // for this payable.
                envioGerarJson = this.GerarLiquidarViagem(pTransacao, pef, pContaaPagar);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioGerarJson, "Viagem/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                var retPEF = this.ProcessarRetornoLiquidarViagem(retornoWS.JsonRetorno, pTransacao, pef, pContaaPagar);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(pTransacao, retPEF, TipoProcessamento.Alterar, pef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(pTransacao, TipoProcessamento.Alterar, pef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
                // Both Gravar calls run before this check, so a rejected liquidation is recorded
                // as well. The prefix reads IntegrarViagem here too, followed by the payable's pef
                // sequence.
                if (!retPEF.sucesso)
                {
                    respostaMetodo.sucesso = false;
                    respostaMetodo.mensagem = string.Format("IntegrarViagem {0}, Retorno: {1}", pContaaPagar.sequenciapef, retPEF.mensagem);
                    return respostaMetodo;
                }
                respostaMetodo.sucesso = true;
                respostaMetodo.mensagem = "Liquidação de parcela realizada com sucesso!";
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".LiquidarViagem", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// On a successful reply, each returned event writes its token to the same parcel, the one
        /// whose numerodocumentoorigem is the payable's sequence. When several events come back,
        /// the last token is the one kept. A missing parcel is skipped without error. Any failure
        /// sets sucesso false with the raw reply as mensagem, as the trip parse does.
        /// </summary>
        private retIntegrarViagem ProcessarRetornoLiquidarViagem(string pJsonRetorno, Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            retIntegrarViagem retorno = new retIntegrarViagem();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarViagem>(pJsonRetorno);
                if (!retorno.sucesso)
                    throw new Exception("Ocorreu erro ao consumir o webservice: " + retorno.mensagem);

                using (pagamentoeletronicofrete_parcelaRepositorio repositorioparcelas = new pagamentoeletronicofrete_parcelaRepositorio(pTransacao.getContext()))
                {
                    // The loop does not read anything from the event except its token. The parcel
                    // match depends only on the payable passed in.
                    foreach (retViagemEvento item in retorno.objeto.eventos)
                    {
                        // The lookup does not depend on the loop item, so every iteration updates
                        // the same row.
                        pagamentoeletronicofrete_parcela pefparcela = repositorioparcelas.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef && x.numerodocumentoorigem == pContaaPagar.sequencia).FirstOrDefault();
                        if (pefparcela != null)
                        {
                            pefparcela.protocolopagamento = item.token;
                            repositorioparcelas.Atualizar(pefparcela);
                            repositorioparcelas.SaveAll();
                        }
                    }
                }
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Builds the liquidation request from credentials, the stored trip id and the single-event
        /// list for the given payable.
        /// </summary>
        private envLiquidarParcela GerarLiquidarViagem(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            envLiquidarParcela enviarliquidarparcela = new envLiquidarParcela();
            enviarliquidarparcela.CNPJAplicacao = pPef.cnpjfilialmatriz;
            enviarliquidarparcela.token = this.Configuracao.senhawebservice;
            enviarliquidarparcela.CNPJEmpresa = pPef.cnpjfilialmatriz;
            // The trip id comes from the text that ProcessarRetornoIntegrarViagem stored.
            // Convert.ToInt64 throws on non-numeric text, and LiquidarViagem catches the
            // exception.
            enviarliquidarparcela.idViagem = Convert.ToInt64(pPef.idviagemadministradora);
            enviarliquidarparcela.viagemEventos = this.ViagemEventosLiquidarParcela(pTransacao, pPef, pContaaPagar);

            return enviarliquidarparcela;
        }

        /// <summary>
        /// Among the pef's parcels read with flag 1, selects the one whose grupo, empresa, filial,
        /// unidade and payable sequence match the payable, and builds a single event for it. No
        /// match gives an empty list. The event type follows the mapping in integrarViagemEventos,
        /// except that an unmapped type leaves tipoEvento unassigned instead of skipping the
        /// parcel. The status is always 2.
        /// </summary>
        private List<envViagemEvento> ViagemEventosLiquidarParcela(Transacao pTransacao, fnc_pef_adiantamento_frotapropria_select pPef, contaapagar pContaaPagar)
        {
            List<envViagemEvento> lListaViagemEvento = new List<envViagemEvento>();

            // The function returns every parcel of the pef, and the filter below narrows them to
            // the payable being liquidated.
            var viagemParEvento = new fnc_pef_adiantamento_frotapropria_select_parcelasFuncao(pTransacao.getContext())
                .Executar(pPef.grupo, pPef.empresa, pPef.sequenciapef, 1)
                .Where(x => x.grupo == pContaaPagar.grupo && x.empresa == pContaaPagar.empresa && x.filial == pContaaPagar.filial &&
                            x.unidade == pContaaPagar.unidade && x.sequenciaContaaPagar == pContaaPagar.sequencia)
                .FirstOrDefault();

            // With no matching parcel the list stays empty, and the request still goes out with no
            // events.
            if (viagemParEvento != null)
            {
                envViagemEvento item = new envViagemEvento();

                switch (viagemParEvento.tipoCalculo)
                {
                    case TipoCalculo.Adiantamento:
                        item.tipoEvento = 1;
                        break;
                    case TipoCalculo.ComplementoNormal:
                        item.tipoEvento = 4;
                        break;
                    case TipoCalculo.Saldo:
                        item.tipoEvento = 0;
                        break;
                    default:
                        break;

                }
                // The stored administradora parcel id is converted back to a number, so the event
                // refers to the one created during integration. Non-numeric text throws a
                // FormatException.
                item.idViagemEvento = Convert.ToInt64(viagemParEvento.idParcelaAdministradora); //id da parcela na administradora
                item.numeroControle = viagemParEvento.idParcelaPef.ToString(); //id da parcela no sistema
                item.valorPagamento = viagemParEvento.valor;
                item.status = 2; //2=aguardando liberação para pagamento
                item.valorBruto = null;
                item.idMotivo = null;
                if (pPef.integracao == 2) //somente condutor
                {
                    item.habilitarPagamentoCartao = false;
                }
                else
                {
                    item.habilitarPagamentoCartao = true;
                }
                item.IRRPF = null;
                item.INSS = null;
                item.SESTSENAT = null;
                lListaViagemEvento.Add(item);
            }

            return lListaViagemEvento;
        }

        #region Métodos Inicializar Viagem

        /// <summary>
        /// Follows the same pattern as the other Integrar methods: it builds the request, posts it
        /// to Motorista/Integrar, parses the reply, and writes a return row and an archive row,
        /// both tagged ManutencaoMotorista. The reply's own sucesso is passed through unchecked for
        /// IntegrarViagem to test. Exceptions are logged and returned as sucesso false with the
        /// exception message.
        /// </summary>
        public retIntegrarMotorista IntegrarMotorista(fnc_pef_adiantamento_frotapropria_select pPef, Transacao transacao)
        {
            retIntegrarMotorista respostaMetodo = new retIntegrarMotorista();

            try
            {
                object envioJson = null;
                envioJson = this.GerarIntegrarMotorista(pPef, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Motorista/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoIntegrarMotorista(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.ManutencaoMotorista, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.ManutencaoMotorista, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarMotorista", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// Deserializes the reply as it stands, and an unsuccessful reply stays unsuccessful for
        /// the caller to test. Only a parse failure is converted, into sucesso false with the raw
        /// text as mensagem.
        /// </summary>
        private retIntegrarMotorista ProcessarRetornoIntegrarMotorista(string pJsonRetorno)
        {
            retIntegrarMotorista retorno = new retIntegrarMotorista();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarMotorista>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for driver replies; its row layout matches the trip overload.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarMotorista pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Fills the driver request from the cadastro row whose codigo equals the pef's driver
        /// code. With no such row, only the credential fields are set. Each optional part comes
        /// from a separate lookup and is applied only when its row exists: issuing body, licence
        /// data, contract type, country, state and city codes.
        /// </summary>
        private envIntegrarMotorista GerarIntegrarMotorista(fnc_pef_adiantamento_frotapropria_select pPef, Transacao transacao)
        {
            envIntegrarMotorista enviar = new envIntegrarMotorista();

            using (var cadastroRepositorio = new cadastroRepositorio(transacao.getContext()))
            {
                enviar.CNPJAplicacao = pPef.cnpjfilialmatriz;
                enviar.token = this.Configuracao.senhawebservice;
                enviar.CNPJEmpresa = pPef.cnpjfilialmatriz;

                // The driver code is matched against cadastro.codigo exactly, with no formatting
                // removed.
                var cadastro = cadastroRepositorio.Get(x => x.codigo == pPef.cnpjcpfcodigomotorista).FirstOrDefault();

                if (cadastro != null)
                {
                    enviar.nome = cadastro.razaosocial;
                    enviar.RG = cadastro.identidade;
                    enviar.RGOrgaoExpedidor = null;

                    // The issuing body is looked up by id and sent by its description. The field
                    // stays null when the id is unset or has no row.
                    if (cadastro.idOrgaoExpedidorIdentidade.HasValue)
                    {
                        using (var orgaorep = new orgaoexpedidoridentidadeRepositorio(transacao.getContext()))
                        {
                            var orgao = orgaorep.SelectById(cadastro.idOrgaoExpedidorIdentidade.Value);
                            if (orgao != null)
                            {
                                enviar.RGOrgaoExpedidor = orgao.descricao;
                            }
                        }
                    }

                    enviar.CPF = cadastro.codigo;
                    enviar.sexo = null;
                    // Sex code 1 becomes M and 2 becomes F, and any other value leaves the field
                    // null.
                    if (cadastro.sexo == 1)
                    {
                        enviar.sexo = "M";
                    }
                    else if (cadastro.sexo == 2)
                    {
                        enviar.sexo = "F";
                    }

                    // The licence number, category and expiry come from the continuation row for
                    // the same code and are left unset when that row is absent.
                    var cadastrocontinuaRepositorio = new cadastro_continuaRepositorio(transacao.getContext());
                    var _cadastrocontinua = cadastrocontinuaRepositorio.Get(x => x.cnpjcpfcodigo == cadastro.codigo).FirstOrDefault();
                    if (_cadastrocontinua != null)
                    {
                        enviar.CNH = _cadastrocontinua.numeroregistrocarteirahabilitacao;
                        enviar.CNHCategoria = _cadastrocontinua.categoriacarteirahabilitacao;
                        enviar.validadeCNH = _cadastrocontinua.dtvencimentocarteirahabilitacao;
                    }

                    var vinculoRepositorio = new cadastro_vinculoRepositorio(transacao.getContext());
                    // Only the link row with vinculo 3 for this grupo and empresa is read.
                    // funcionario values 1, 3 and 4 pass through unchanged as tipoContrato, and
                    // any other value leaves it unset.
                    var _vinculo = vinculoRepositorio.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.cnpjcpfcodigo == cadastro.codigo && x.vinculo == 3).FirstOrDefault();
                    if (_vinculo != null)
                    {
                        if (_vinculo.funcionario == 1)
                        {
                            enviar.tipoContrato = 1;
                        }
                        else
                        {
                            if (_vinculo.funcionario == 3)
                            {
                                enviar.tipoContrato = 3;
                            }
                            else if (_vinculo.funcionario == 4)
                            {
                                enviar.tipoContrato = 4;
                            }
                        }
                    }

                    // Every non-digit is stripped, so DDD "(11)" with number "9999-0000" gives
                    // "1199990000". Without a DDD only the number is used, and without a number
                    // the field stays unset.
                    Regex rgx = new Regex("[^\\d]");
                    if (!string.IsNullOrEmpty(cadastro.celularsemddd))
                    {
                        if (!string.IsNullOrEmpty(cadastro.dddcelular))
                        {
                            enviar.celular = rgx.Replace(cadastro.dddcelular, "") + rgx.Replace(cadastro.celularsemddd, "");
                        }
                        else
                        {
                            enviar.celular = rgx.Replace(cadastro.celularsemddd, "");
                        }
                    }
                    enviar.email = cadastro.email;

                    var paisRepositorio = new paisRepositorio(transacao.getContext());
                    // The country, state and city are matched from the cadastro's pais, uf and
                    // cidade name. Each code is set only when its row exists, and the city must
                    // match the stored name exactly.
                    var pais = paisRepositorio.Get(x => x.codigo == cadastro.pais).FirstOrDefault();
                    if (pais != null)
                    {
                        enviar.BACENPais = pais.codigobancocentral;
                    }

                    var estadoRepositorio = new estadoRepositorio(transacao.getContext());
                    var estado = estadoRepositorio.Get(x => x.pais == cadastro.pais && x.sigla == cadastro.uf).FirstOrDefault();
                    if (estado != null)
                    {
                        enviar.IBGEEstado = estado.codigoibge;
                    }

                    var cidadeRepositorio = new cidade_parametroRepositorio(transacao.getContext());
                    var cidade = cidadeRepositorio.Get(x => x.pais == cadastro.pais && x.uf == cadastro.uf && x.nome == cadastro.cidade).FirstOrDefault();
                    if (cidade != null)
                    {
                        enviar.IBGECidade = cidade.codigoibge;
                    }

                    // The CEP is sent only when the cadastro has one, turned to text and passed to
                    // LPad with length 8 and '0'.
                    if (cadastro.cep != null)
                    {
                        enviar.CEP = cadastro.cep.Value.ToString().LPad(8, '0');
                    }
                    enviar.endereco = cadastro.endereco;
                    // A null numero formats as an empty string here. The check below then replaces
                    // it with S/N, so that override must stay after this assignment.
                    enviar.numero = cadastro.numero.ToString();
                    enviar.bairro = cadastro.bairro;
                    enviar.complemento = cadastro.complemento;
                    enviar.nomeMae = cadastro.nomemae;
                    enviar.nomePai = cadastro.nomepai;
                    enviar.dataNascimento = cadastro.dtnascimento;
                    if (cadastro.numero == null)
                    {
                        enviar.numero = "S/N";
                    }
                } 
            }

            return enviar;
        }

        /// <summary>
        /// Enviar dados do Proprietário ao WS da administradora
        /// </summary>
        public retIntegrarProprietario IntegrarProprietario(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfProprietario, string pPlacaVeiculo, Transacao transacao)
        {
            // Posts to Proprietario/Integrar and records both rows under ManutencaoFilial, the
            // same operation value that IntegrarFilial uses. As with the driver, the reply's
            // sucesso is passed through for IntegrarViagem to test, and exceptions become a failed
            // result carrying the exception message.
            retIntegrarProprietario respostaMetodo = new retIntegrarProprietario();

            try
            {
                object envioJson = null;
                envioJson = this.GerarIntegrarProprietario(pPef, pCnpjCpfProprietario, pPlacaVeiculo, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Proprietario/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoIntegrarProprietario(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.ManutencaoFilial, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.ManutencaoFilial, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarProprietario", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// The owner reply is deserialized unchanged. A parse failure returns sucesso false with
        /// the raw text.
        /// </summary>
        private retIntegrarProprietario ProcessarRetornoIntegrarProprietario(string pJsonRetorno)
        {
            retIntegrarProprietario retorno = new retIntegrarProprietario();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarProprietario>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for owner replies; its row layout matches the other return
        /// overloads.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarProprietario pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the owner request from the cadastro row for the given code and from the vehicle
        /// with the given plate. The vehicle is used only to derive the contract type. With no
        /// cadastro row, only credentials are sent.
        /// </summary>
        private envIntegrarProprietario GerarIntegrarProprietario(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfProprietario, string pPlacaVeiculo, Transacao transacao)
        {
            envIntegrarProprietario enviar = new envIntegrarProprietario();

            using (var cadastroRepositorio = new cadastroRepositorio(transacao.getContext()))
            {
                enviar.CNPJAplicacao = pPef.cnpjfilialmatriz;
                enviar.token = this.Configuracao.senhawebservice;
                enviar.CNPJEmpresa = pPef.cnpjfilialmatriz;

                // The owner code is matched against cadastro.codigo exactly. A missing row leaves
                // every owner field, contact and address unset.
                var cadastro = cadastroRepositorio.Get(x => x.codigo == pCnpjCpfProprietario).FirstOrDefault();

                if (cadastro != null)
                {
                    enviar.CnpjCpf = cadastro.codigo;
                    enviar.razaoSocial = cadastro.razaosocial;
                    enviar.nomeFantasia = cadastro.nomefantasia;
                    enviar.RG = cadastro.identidade;
                    // Here the issuing body is the free-text field on cadastro, whereas the driver
                    // request looks it up by id.
                    enviar.RGOrgaoExpedidor = cadastro.orgaoexpedicaoidentidade;
                    int rntrc;
                    // The RNTRC is sent only when it parses as an Int32. A value containing
                    // letters or separators, or one beyond the Int32 range, leaves it unset.
                    if (Int32.TryParse(cadastro.numerorntrc, out rntrc))
                    {
                        enviar.RNTRC = rntrc;
                    }
                    enviar.IE = cadastro.inscricaoestadual;
                    enviar.dataNascimento = cadastro.dtnascimento;
                    enviar.INSS = cadastro.inscricaoinss;

                    // The tipofrota mapping is 1 to 1, 2 to 4 and 3 to 3, with any other value
                    // leaving tipoContrato unset. GerarIntegrarVeiculo uses the same mapping.
                    var veiculoRepositorio = new veiculoRepositorio(transacao.getContext());
                    var veiculo = veiculoRepositorio.Get(x => x.placa == pPlacaVeiculo).FirstOrDefault();
                    if (veiculo != null)
                    {
                        if (veiculo.tipofrota == 1)
                        {
                            enviar.tipoContrato = 1;
                        }
                        else if (veiculo.tipofrota == 2)
                        {
                            enviar.tipoContrato = 4;
                        }
                        else if (veiculo.tipofrota == 3)
                        {
                            enviar.tipoContrato = 3;
                        }
                    }

                    // Contacts and addresses each go out as a one-element list built from the same
                    // cadastro row.
                    enviar.contatos = this.Contatos(cadastro, transacao);
                    enviar.enderecos = this.Enderecos(cadastro, transacao);
                    enviar.referencia1 = null;
                    enviar.referencia2 = null;
                }
            }

            return enviar;
        }

        /// <summary>
        /// Builds a single contact with the email, a phone made of dddfone plus fonesemddd, and a
        /// mobile made of dddcelular plus celularsemddd, each stripped to digits. A phone or mobile
        /// is null when its number part is empty. A missing DDD only drops the prefix.
        /// </summary>
        private List<envContatoProprietario> Contatos(cadastro pCadastro, Transacao transacao)
        {
            List<envContatoProprietario> contatos = new List<envContatoProprietario>();
            envContatoProprietario contato = new envContatoProprietario();

            contato.email = pCadastro.email;
            Regex rgx = new Regex("[^\\d]");
            contato.telefone = null;
            // The phone follows the same digit-stripping rule as the mobile below, so "(11)" and
            // "3333-0000" become "1133330000".
            if (!string.IsNullOrEmpty(pCadastro.fonesemddd))
            {
                if (!string.IsNullOrEmpty(pCadastro.dddfone))
                {
                    contato.telefone = rgx.Replace(pCadastro.dddfone, "") + rgx.Replace(pCadastro.fonesemddd, "");
                }
                else
                {
                    contato.telefone = rgx.Replace(pCadastro.fonesemddd, "");
                }
            }
            contato.celular = null;
            if (!string.IsNullOrEmpty(pCadastro.celularsemddd))
            {
                if (!string.IsNullOrEmpty(pCadastro.dddcelular))
                {
                    contato.celular = rgx.Replace(pCadastro.dddcelular, "") + rgx.Replace(pCadastro.celularsemddd, "");
                }
                else
                {
                    contato.celular = rgx.Replace(pCadastro.celularsemddd, "");
                }
            }
            contatos.Add(contato);

            return contatos;
        }

        /// <summary>
        /// Builds a single address. The CEP is set only when present. The country, state and city
        /// codes are set only when their lookup rows exist, matched on the cadastro's pais, uf and
        /// exact cidade name.
        /// </summary>
        private List<envEnderecoProprietario> Enderecos(cadastro pCadastro, Transacao transacao)
        {
            List<envEnderecoProprietario> enderecos = new List<envEnderecoProprietario>();
            envEnderecoProprietario endereco = new envEnderecoProprietario();

            // A null CEP leaves the address CEP unset, rather than sending a zero-filled value as
            // the client request does.
            if (pCadastro.cep.HasValue)
            {
                endereco.CEP = pCadastro.cep.Value.ToString().LPad(8, '0');
            }
            endereco.endereco = pCadastro.endereco;
            endereco.complemento = pCadastro.complemento;
            endereco.bairro = pCadastro.bairro;
            endereco.nomeMae = pCadastro.nomemae;
            endereco.nomePai = pCadastro.nomepai;

            var paisRepositorio = new paisRepositorio(transacao.getContext());
            var pais = paisRepositorio.Get(x => x.codigo == pCadastro.pais).FirstOrDefault();
            if (pais != null)
            {
                endereco.BACENPais = pais.codigobancocentral;
            }

            var estadoRepositorio = new estadoRepositorio(transacao.getContext());
            var estado = estadoRepositorio.Get(x => x.pais == pCadastro.pais && x.sigla == pCadastro.uf).FirstOrDefault();
            if (estado != null)
            {
                endereco.IBGEEstado = estado.codigoibge;
            }

            var cidadeRepositorio = new cidade_parametroRepositorio(transacao.getContext());
            // The city must match pais, uf and the stored name exactly. A spelling difference
            // leaves IBGECidade unset without error.
            var cidade = cidadeRepositorio.Get(x => x.pais == pCadastro.pais && x.uf == pCadastro.uf && x.nome == pCadastro.cidade).FirstOrDefault();
            if (cidade != null)
            {
                endereco.IBGECidade = cidade.codigoibge;
            }
            enderecos.Add(endereco);

            return enderecos;
        }

        public retIntegrarVeiculo IntegrarVeiculo(fnc_pef_adiantamento_frotapropria_select pPef, string pPlaca, Transacao transacao)
        {
            // Posts to Veiculo/Integrar and records both rows under ManutencaoVeiculo.
            // IntegrarViagem calls it once for the tractor and once for each filled trailer slot.
            retIntegrarVeiculo respostaMetodo = new retIntegrarVeiculo();

            try
            {
                object envioJson = null;
                envioJson = this.GerarIntegrarVeiculo(pPef, pPlaca, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Veiculo/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoIntegrarVeiculo(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.ManutencaoVeiculo, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.ManutencaoVeiculo, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarVeiculo", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// The vehicle reply is deserialized as it stands. A parse failure becomes sucesso false
        /// with the raw reply text.
        /// </summary>
        private retIntegrarVeiculo ProcessarRetornoIntegrarVeiculo(string pJsonRetorno)
        {
            retIntegrarVeiculo retorno = new retIntegrarVeiculo();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarVeiculo>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for vehicle replies; its row layout matches the other return
        /// overloads.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarVeiculo pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the vehicle request from the veiculo row with the given plate. When the plate is
        /// unknown, only credentials are set. Brand and model are sent as descriptions, and the
        /// model is sent only when the brand was found. Traction is true only when
        /// tipoveiculo.tracao is 1. The axle count is sent only when known.
        /// </summary>
        private envIntegrarVeiculo GerarIntegrarVeiculo(fnc_pef_adiantamento_frotapropria_select pPef, string pPlacaVeiculo, Transacao transacao)
        {
            envIntegrarVeiculo veiculoEnviar = new envIntegrarVeiculo();

            using (var veiculoRepositorio = new veiculoRepositorio(transacao.getContext()))
            {
                veiculoEnviar.CNPJAplicacao = pPef.cnpjfilialmatriz;
                veiculoEnviar.token = this.Configuracao.senhawebservice;
                veiculoEnviar.CNPJEmpresa = pPef.cnpjfilialmatriz;
                // The plate is matched exactly against veiculo.placa, and the first matching row
                // is used.
                var veiculo = veiculoRepositorio.Get(x => x.placa == pPlacaVeiculo).FirstOrDefault();
                if (veiculo != null)
                {
                    veiculoEnviar.CPFCNPJProprietario = veiculo.proprietario;
                    veiculoEnviar.CPFMotorista = null;
                    veiculoEnviar.chassi = veiculo.numerochassi;
                    veiculoEnviar.placa = veiculo.placa;
                    Regex rgx = new Regex("[^\\d]");
                    // Only digits are kept, with null treated as empty. An invented
                    // "0012.345.678-9" becomes "00123456789" and is sent as 123456789. An
                    // all-separator value gives an empty string and leaves renavam unset.
                    string renavam = rgx.Replace(veiculo.codigorenavam ?? "", "");
                    if (!String.IsNullOrEmpty(renavam))
                    {
                        veiculoEnviar.renavam = Convert.ToInt64(renavam);
                    }
                    veiculoEnviar.anoFabricacao = veiculo.anofabricacao;
                    veiculoEnviar.anoModelo = veiculo.anomodelo;
                    // The model lookup needs both the brand code and the model code, so a model is
                    // never sent without its brand.
                    if (!string.IsNullOrEmpty(veiculo.marcaveiculo))
                    {
                        var marcaveiculoRepositorio = new marcaveiculoRepositorio(transacao.getContext());
                        var marcaveiculo = marcaveiculoRepositorio.Get(x => x.codigo == veiculo.marcaveiculo).FirstOrDefault();
                        if (marcaveiculo != null)
                        {
                            veiculoEnviar.marca = marcaveiculo.descricao;
                            if (!string.IsNullOrEmpty(veiculo.modeloveiculo))
                            {
                                var modeloveiculoRepositorio = new marcaveiculo_modeloRepositorio(transacao.getContext());
                                var modeloveiculo = modeloveiculoRepositorio.Get(x => x.marcaveiculo == veiculo.marcaveiculo && x.codigo == veiculo.modeloveiculo).FirstOrDefault();
                                if (modeloveiculo != null)
                                {
                                    veiculoEnviar.modelo = modeloveiculo.descricao;
                                }
                            }
                        }
                    }

                    var tipoveiculoRepositorio = new tipoveiculoRepositorio(transacao.getContext());
                    // The vehicle type row supplies traction and axles. Without that row, both
                    // fields stay unset rather than false or zero.
                    var tipoveiculo = tipoveiculoRepositorio.Get(x => x.codigo == veiculo.tipoveiculo).FirstOrDefault();
                    if (tipoveiculo != null)
                    {
                        if (tipoveiculo.tracao == 1)
                        {
                            veiculoEnviar.comTracao = true;
                        }
                        else
                        {
                            veiculoEnviar.comTracao = false;
                        }
                        if (tipoveiculo.quantidadeeixos != null)
                        {
                            veiculoEnviar.quantidadeEixos = (int)tipoveiculo.quantidadeeixos;
                        }
                    }

                    // This is the same tipofrota mapping as the owner request: 1 to 1, 2 to 4 and
                    // 3 to 3, with other values leaving it unset.
                    if (veiculo.tipofrota == 1)
                    {
                        veiculoEnviar.tipoContrato = 1;
                    }
                    else
                    {
                        if (veiculo.tipofrota == 2)
                        {
                            veiculoEnviar.tipoContrato = 4;
                        }
                        else
                        {
                            if (veiculo.tipofrota == 3)
                            {
                                veiculoEnviar.tipoContrato = 3;
                            }
                        }
                    }
                    int num;
                    // A fleet number that is not a plain Int32, such as one with letters, is left
                    // unset.
                    if (Int32.TryParse(veiculo.numerofrota, out num))
                    {
                        veiculoEnviar.numeroFrota = num;
                    }
                    veiculoEnviar.codigoDaOperacao = null;
                    veiculoEnviar.CNPJFilial = null;
                    // The registration city is sent by name in município. When a matching row
                    // exists for the plate's country and state, its IBGE code is sent as well.
                    veiculoEnviar.município = veiculo.cidadeemplacamento;
                    if (!string.IsNullOrEmpty(veiculo.cidadeemplacamento))
                    {
                        var cidadeRepositorio = new cidade_parametroRepositorio(transacao.getContext());
                        var cidade = cidadeRepositorio.Get(x => x.pais == veiculo.paisemplacamento && x.uf == veiculo.ufemplacamento && x.nome == veiculo.cidadeemplacamento).FirstOrDefault();
                        if (cidade != null)
                        {
                            veiculoEnviar.IBGECidade = cidade.codigoibge;
                        }
                    }
                    veiculoEnviar.idTipoCavalo = null;
                    veiculoEnviar.idTipoCarreta = null;
                    veiculoEnviar.idTecnologia = null;
                    veiculoEnviar.tecnologiaRastreamento = null;   
                }
            }
            return veiculoEnviar;
        }

        #endregion

        #region Métodos Vincular Cartão

        public retVincularCartao VincularCartao(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfCodigo, Transacao transacao)
        {
            // Posts to Cartoes/VincularCartao and records both rows under
            // TipoProcessamento.VincularCartao. Its log entries carry the name IntegrarVeiculo, so
            // card-link errors appear under that name.
            retVincularCartao respostaMetodo = new retVincularCartao();

            try
            {
                object envioJson = null;
                envioJson = this.GerarVincularCartao(pPef, pCnpjCpfCodigo, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Cartoes/VincularCartao", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoVincularCartao(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.VincularCartao, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.VincularCartao, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarVeiculo", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// The card-link reply is deserialized unchanged. A parse failure returns sucesso false
        /// with the raw text.
        /// </summary>
        private retVincularCartao ProcessarRetornoVincularCartao(string pJsonRetorno)
        {
            retVincularCartao retorno = new retVincularCartao();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retVincularCartao>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for card-link replies; its row layout matches the other return
        /// overloads.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retVincularCartao pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Picks the holder's card for this pef's administradora with padrao 1, ativoinativo 1 and
        /// utilizacao 1 or 2, and takes the first match. With no such card, the request carries
        /// only credentials and no number or document.
        /// </summary>
        private envVincularCartao GerarVincularCartao(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfCodigo, Transacao transacao)
        {
            envVincularCartao enviarvinculocartao = new envVincularCartao();

            enviarvinculocartao.CNPJAplicacao = pPef.cnpjfilialmatriz;
            enviarvinculocartao.token = this.Configuracao.senhawebservice;
            enviarvinculocartao.CNPJEmpresa = pPef.cnpjfilialmatriz;
            var cadastrocartaoRepositorio = new cadastro_cartaoRepositorio(transacao.getContext());
            // The card is filtered by holder code, administradora and the three flags above. When
            // several cards qualify, FirstOrDefault keeps the first one the repository returns.
            var cadcartao = cadastrocartaoRepositorio
                .Get(x => x.cnpjcpfcodigo == pCnpjCpfCodigo && x.administradora == pPef.codigoadministradora && x.padrao == 1 && x.ativoinativo == 1 && new List<int> { 1, 2 }.Contains(x.utilizacao)).FirstOrDefault();
            if (cadcartao != null)
            {
                enviarvinculocartao.numeroCartao = Convert.ToInt64(cadcartao.numero);
                enviarvinculocartao.documento = pCnpjCpfCodigo;
            }
            return enviarvinculocartao;
        }

        #endregion

        /// <summary>
        /// Consultar Pagamento - Web Service via GET
        /// </summary>
        public RetornoWSAdiantamentoFrota ConsultarPagamento(Transacao pTransacao, contaapagar pContaaPagar, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            // Queries the payment of one installment with a GET to PagamentoFrete/Consultar, using
            // a query built from the stored payment protocol. Here CarregarConfiguracao runs
            // inside the try, and only a return row is written; no archive row is stored. On
            // success, the remote status is translated through ObterSituacaoAdministradora into
            // the internal code returned in codigoSituacaoAdministradora.
            RetornoWSAdiantamentoFrota respostaMetodo = new RetornoWSAdiantamentoFrota();

            try
            {
                this.CarregarConfiguracao(pTransacao, pPef);

                string parametros = null;
                // When no parcel matches, GerarConsultarPagamento logs and returns null, and the
                // GET then goes to the method path with no query.
                parametros = this.GerarConsultarPagamento(pTransacao, pContaaPagar, pPef);
                //transmissão de dados/consumo do webservice

                retWSTransmissao retornoWS = this.Transmitir(null, "PagamentoFrete/Consultar", cURLExtratta, "GET", parametros);
                //processar retorno json em um objeto tipado

                var retPEF = this.ProcessarRetornoConsultarPagamento(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef

                this.GravarRetornoWS(pTransacao, retPEF, TipoProcessamento.ConsultarPagamento, pPef);

                // The prefix reads IntegrarViagem here as well. retPEF.mensagem holds the raw
                // reply when parsing failed.
                if (!retPEF.sucesso)
                {
                    respostaMetodo.sucesso = false;
                    respostaMetodo.mensagem = string.Format("IntegrarViagem {0}, Retorno: {1}", pContaaPagar.sequenciapef, retPEF.mensagem);
                    return respostaMetodo;
                }
                respostaMetodo.sucesso =  true;
                respostaMetodo.mensagem = "Consulta de pagamento realizada com sucesso!";
                // The lookup uses tipo 2 and version "1.0" with the remote status as an int. The
                // result is null when no mapping row exists, and success is still reported.
                respostaMetodo.codigoSituacaoAdministradora = this.ObterSituacaoAdministradora(pTransacao, pPef.codigoadministradora, 2, (int)retPEF.objeto.status, "1.0");

            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarPagamento", exp, true, EventoWindowsLog, EventoWindowsFonte);
                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }
            return respostaMetodo;
        }

        /// <summary>
        /// Obter a correspondencia da situação da administradora
        /// </summary>
        private string ObterSituacaoAdministradora(Transacao transacao, int pAdministradora, int pTipo, int pSituacaoAdm, string pVersao)
        {
            // Maps a remote status to the internal code through administradorapef_situacao,
            // matching the administradora, tipo, the status as text and the version. It returns
            // the internal code as text, or null when no row matches or the lookup throws. Errors
            // are logged under the name GravarRetornoWS.
            try
            {
                using (var administradorapefsituacaoRepositorio = new administradorapef_situacaoRepositorio(transacao.getContext()))
                {
                    var situacao = administradorapefsituacaoRepositorio.Get(x => 
                        x.codigo == pAdministradora && 
                        x.tipo == pTipo && 
                        x.codigosituacao == pSituacaoAdm.ToString() && 
                        x.versao == pVersao).FirstOrDefault();

                    // The null-conditional operator returns null instead of throwing when no
                    // mapping row matched.
                    return situacao?.codigosituacaointerna.ToString();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
            return null;
        }


        private retConsultarPagamento ProcessarRetornoConsultarPagamento(string pJsonRetorno)
        {
            // The payment reply is deserialized as it stands. A parse failure becomes sucesso
            // false with the raw reply text.
            retConsultarPagamento retorno = new retConsultarPagamento();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retConsultarPagamento>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        private void GravarRetornoWS(Transacao pTransacao, retConsultarPagamento pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    // Only this overload turns a null mensagem into an empty string before storing
                    // it. A successful query reply may carry no message.
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem != null ? pRetornoWS.mensagem : "";
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the query that follows the method path, giving
        /// base/PagamentoFrete/Consultar/?CNPJAplicacao=...&amp;Token=...&amp;TokenPagamento=....
        /// The parcel is found by the payable's sequence in numerodocumentoorigem. When none
        /// exists, the exception is logged under the name GravarRetornoWS and null is returned.
        /// </summary>
        private string GerarConsultarPagamento(Transacao transacao, contaapagar pContaaPagar, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (var repositorio = new pagamentoeletronicofrete_parcelaRepositorio(transacao.getContext()))
                {
                    var pefParcela = repositorio.Get(x => x.grupo == pPef.grupo && x.empresa == pPef.empresa && x.sequencia == pPef.sequenciapef && x.numerodocumentoorigem == pContaaPagar.sequencia).FirstOrDefault();
                    if (pefParcela != null)
                    {
                        // TokenPagamento is the protocolopagamento that
                        // ProcessarRetornoLiquidarViagem stored, so it is filled only after
                        // LiquidarViagem has received a token for this installment.
                        return $"/?CNPJAplicacao={pPef.cnpjfilialmatriz}&Token={this.Configuracao.senhawebservice}&TokenPagamento={pefParcela.protocolopagamento}";
                    }
                    else
                        throw new Exception("Parcela não identificada");

                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
            return null;
        }

        #region Métodos Integrar Cliente

        /// <summary>
        /// Enviar dados do Cliente ao WS da administradora
        /// </summary>
        /// <param name="pCnpjCpfCodigo">Cnpj, Cpf ou código do cliente</param>
        public retIntegrarCliente IntegrarCliente(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfCodigo, Transacao transacao)
        {
            // Posts to Cliente/Integrar and records both rows under ImportarCliente.
            // IntegrarViagem uses this one method for the sender, the receiver and the freight
            // payer.
            retIntegrarCliente respostaMetodo = new retIntegrarCliente();

            try
            {

                object envioJson = null;
                envioJson = this.GerarIntegrarCliente(pPef, pCnpjCpfCodigo, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Cliente/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoIntegrarCliente(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.ImportarCliente, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.ImportarCliente, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarCliente", exp, true, EventoWindowsLog, EventoWindowsFonte);

                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }

            return respostaMetodo;
        }


        private retIntegrarCliente ProcessarRetornoIntegrarCliente(string pJsonRetorno)
        {
            // The client reply is deserialized unchanged. A parse failure returns sucesso false
            // with the raw text.
            retIntegrarCliente retorno = new retIntegrarCliente();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarCliente>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for client replies; its row layout matches the other return
        /// overloads.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarCliente pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the client request from the cadastro row for the given code. When the row is
        /// missing, every field except the credentials stays unset. The confirmation, CPF,
        /// date-change and barcode options are all sent as false, and radius and print model as
        /// null.
        /// </summary>
        private envIntegrarCliente GerarIntegrarCliente(fnc_pef_adiantamento_frotapropria_select pPef, string pCnpjCpfCodigo, Transacao transacao)
        {
            envIntegrarCliente enviar = new envIntegrarCliente();

            using (var cadastroRepositorio = new cadastroRepositorio(transacao.getContext()))
            {
                enviar.CNPJAplicacao = pPef.cnpjfilialmatriz;
                enviar.token = this.Configuracao.senhawebservice;
                enviar.CNPJEmpresa = pPef.cnpjfilialmatriz;

                var cadastro = cadastroRepositorio.Get(x => x.codigo == pCnpjCpfCodigo).FirstOrDefault();

                if (cadastro != null)
                {
                    enviar.cnpjcpf = cadastro.codigo;
                    enviar.idCliente = null;
                    // tipoPessoa is 1 when cadastro.tipo is 1 and 2 for any other value, including
                    // null.
                    enviar.tipoPessoa = cadastro.tipo == 1 ? 1 : 2;
                    enviar.razaoSocial = cadastro.razaosocial;
                    enviar.nomeFantasia = cadastro.nomefantasia;
                    enviar.RG = cadastro.identidade;
                    enviar.orgaoExpedidorRG = cadastro.orgaoexpedicaoidentidade;
                    enviar.IE = cadastro.inscricaoestadual;
                    enviar.email = cadastro.email;
                    Regex rgx = new Regex("[^\\d]");
                    enviar.celular = null;
                    // Here the mobile is sent as a number, not text. "(11)" with "9999-0000"
                    // becomes 1199990000.
                    if (!string.IsNullOrEmpty(cadastro.celularsemddd))
                    {
                        string celular = null;
                        if (!string.IsNullOrEmpty(cadastro.dddcelular))
                        {
                            celular = rgx.Replace(cadastro.dddcelular, "") + rgx.Replace(cadastro.celularsemddd, "");
                        }
                        else
                        {
                            celular = rgx.Replace(cadastro.celularsemddd, "");
                        }
                        // A mobile with no digits left is sent as null instead of failing the
                        // Int64 conversion.
                        if (!string.IsNullOrEmpty(celular))
                        {
                            enviar.celular = Convert.ToInt64(celular);
                        }
                    }

                    var paisRepositorio = new paisRepositorio(transacao.getContext());
                    var pais = paisRepositorio.Get(x => x.codigo == cadastro.pais).FirstOrDefault();
                    if (pais != null)
                    {
                        enviar.BACENPais = pais.codigobancocentral;
                    }

                    var estadoRepositorio = new estadoRepositorio(transacao.getContext());
                    var estado = estadoRepositorio.Get(x => x.pais == cadastro.pais && x.sigla == cadastro.uf).FirstOrDefault();
                    if (estado != null)
                    {
                        enviar.IBGEEstado = estado.codigoibge;
                    }

                    var cidadeRepositorio = new cidade_parametroRepositorio(transacao.getContext());
                    var cidade = cidadeRepositorio.Get(x => x.pais == cadastro.pais && x.uf == cadastro.uf && x.nome == cadastro.cidade).FirstOrDefault();
                    if (cidade != null)
                    {
                        enviar.IBGECidade = cidade.codigoibge;
                    }

                    // PadLeft pads to eight characters, so CEP 1310100 becomes "01310100". A null
                    // CEP formats as an empty string and is therefore sent as "00000000".
                    enviar.CEP = cadastro.cep.ToString().PadLeft(8, '0');
                    enviar.bairro = cadastro.bairro;
                    enviar.endereco = cadastro.endereco;
                    enviar.numero = cadastro.numero;
                    enviar.complemento = cadastro.complemento;
                    // Coordinates are sent only when present and nonzero, so a stored 0 is treated
                    // the same as a missing value.
                    if (cadastro.latitude != null)
                    {
                        if (cadastro.latitude != 0)
                        {
                            enviar.latitude = cadastro.latitude;
                        }
                    }
                    if (cadastro.longitude != null)
                    {
                        if (cadastro.longitude != 0)
                        {
                            enviar.longitude = cadastro.longitude;
                        }
                    }
                    enviar.raioLocalizacao = null;
                    enviar.obrigarCPFReceber = false;
                    enviar.permitirAlterarData = false;
                    enviar.enviarSMSConfirmacao = false;
                    enviar.enviarEmailConfirmacao = false;
                    enviar.autenticarCodigoBarraNF = false;
                    enviar.modeloImpressao = null;
                }
            }

            return enviar;
        }

        #endregion

        #region Métodos Inicialização Viagem

        /// <summary>
        /// Enviar dados da Filial ao WS da administradora
        /// </summary>
        public retIntegrarFilial IntegrarFilial(fnc_pef_adiantamento_frotapropria_select pPef, Transacao transacao)
        {
            // Posts to Filial/Integrar and records both rows under ManutencaoFilial.
            // IntegrarViagem calls it only when the contracting branch differs from the head
            // office.
            retIntegrarFilial respostaMetodo = new retIntegrarFilial();

            try
            {
                object envioJson = null;
                envioJson = this.GerarIntegrarFilial(pPef, transacao);
                //transmissão de dados/consumo do webservice
                retWSTransmissao retornoWS = this.Transmitir(envioJson, "Filial/Integrar", cURLExtratta, "POST", null);
                //processar retorno json em um objeto tipado
                respostaMetodo = this.ProcessarRetornoIntegrarFilial(retornoWS.JsonRetorno);
                //grava o retorno obtido em tabela de retorno do pef
                this.GravarRetornoWS(transacao, respostaMetodo, TipoProcessamento.ManutencaoFilial, pPef);
                //salvar envio e retorno em tabela de arquivo do pef
                this.GravarArquivoWS(transacao, TipoProcessamento.ManutencaoFilial, pPef, retornoWS.JsonEnvio, retornoWS.JsonRetorno);
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IntegrarFilial", exp, true, EventoWindowsLog, EventoWindowsFonte);

                respostaMetodo.sucesso = false;
                respostaMetodo.mensagem = exp.Message;
                return respostaMetodo;
            }

            return respostaMetodo;
        }


        private retIntegrarFilial ProcessarRetornoIntegrarFilial(string pJsonRetorno)
        {
            // The branch reply is deserialized as it stands. A parse failure becomes sucesso false
            // with the raw reply text.
            retIntegrarFilial retorno = new retIntegrarFilial();

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;

            try
            {
                retorno = serializer.Deserialize<retIntegrarFilial>(pJsonRetorno);
            }
            catch
            {
                retorno.sucesso = false;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// This is the overload for branch replies; its row layout matches the other return
        /// overloads.
        /// </summary>
        private void GravarRetornoWS(Transacao pTransacao, retIntegrarFilial pRetornoWS, TipoProcessamento pTipoProcessamento, fnc_pef_adiantamento_frotapropria_select pPef)
        {
            try
            {
                using (pagamentoeletronicofrete_retornoRepositorio repositorio = new pagamentoeletronicofrete_retornoRepositorio(pTransacao.getContext()))
                {
                    var pef = new Entidades.Repositorios.pagamentoeletronicofrete_retorno();

                    pef.sequencia = pPef.sequenciapef;
                    pef.grupo = pPef.grupo;
                    pef.empresa = pPef.empresa;
                    pef.sequenciaretorno = repositorio.GeraSequencia(pPef.grupo, pPef.empresa, pPef.sequenciapef);
                    pef.operacao = (int)pTipoProcessamento;
                    pef.codigoretornoadministradora = null;
                    pef.mensagemretornoadministradora = pRetornoWS.mensagem;
                    pef.situacao = 2; //2=erro
                    pef.dtinc = DateTime.Now;

                    repositorio.Adicionar(pef);
                    repositorio.SaveAll();
                }
            }
            catch (Exception exp)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".GravarRetornoWS", exp, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        private envIntegrarFilial GerarIntegrarFilial(fnc_pef_adiantamento_frotapropria_select pPef, Transacao transacao)
        {
            // Builds the branch request from the cadastro row of the contracting branch. That row
            // and the country and state rows are read without null checks, so a missing one throws
            // and IntegrarFilial returns the failure. Only the city code is optional.
            envIntegrarFilial enviar = new envIntegrarFilial();

            using (var cadastroRepositorio = new cadastroRepositorio(transacao.getContext()))
            {
                enviar.CNPJAplicacao = pPef.cnpjfilialmatriz;
                enviar.token = this.Configuracao.senhawebservice;
                enviar.CNPJEmpresa = pPef.cnpjfilialmatriz;

                // The contracting branch code is matched exactly against cadastro.codigo. With no
                // row, the member access below throws.
                var cadastro = cadastroRepositorio.Get(x => x.codigo == pPef.cnpjfilialcontratante).FirstOrDefault();

                enviar.CNPJ = cadastro.codigo;
                enviar.razaoSocial = cadastro.razaosocial;
                enviar.nomeFantasia = cadastro.nomefantasia;
                // sigla repeats the trade name, because no separate short name is read from the
                // cadastro.
                enviar.sigla = cadastro.nomefantasia;
                if (cadastro.cep != null)
                {
                    enviar.CEP = cadastro.cep.ToString().LPad(8, '0'); //com zeros a esquerda;
                }
                enviar.endereco = cadastro.endereco;
                enviar.numero = cadastro.numero;
                enviar.bairro = cadastro.bairro;
                Regex rgx = new Regex("[^\\d]");
                // The phone follows the same digit-stripping rule as the owner contact, and it is
                // left unset when the number part is empty.
                if (!string.IsNullOrEmpty(cadastro.fonesemddd))
                {
                    if (!string.IsNullOrEmpty(cadastro.dddfone))
                    {
                        enviar.telefone = rgx.Replace(cadastro.dddfone, "") + rgx.Replace(cadastro.fonesemddd, "");
                    }
                    else
                    {
                        enviar.telefone = rgx.Replace(cadastro.fonesemddd, "");
                    }
                }
                enviar.email = cadastro.email;

                // Unlike the owner and client requests, a missing country or state row here is not
                // skipped: the member access throws.
                var paisRepositorio = new paisRepositorio(transacao.getContext());
                var pais = paisRepositorio.Get(x => x.codigo == cadastro.pais).FirstOrDefault();
                enviar.codigoBACENPais = pais.codigobancocentral;

                var estadoRepositorio = new estadoRepositorio(transacao.getContext());
                var estado = estadoRepositorio.Get(x => x.pais == cadastro.pais && x.sigla == cadastro.uf).FirstOrDefault();
                enviar.codigoIbgeEstado = estado.codigoibge;

                var cidadeRepositorio = new cidade_parametroRepositorio(transacao.getContext());
                var cidade = cidadeRepositorio.Get(x => x.pais == cadastro.pais && x.uf == cadastro.uf && x.nome == cadastro.cidade).FirstOrDefault();
                // The city is the only optional location lookup in this request, matched on pais,
                // uf and the exact cidade name.
                if (cidade != null)
                {
                    enviar.codigoIbgeCidade = cidade.codigoibge;
                }

                // Coordinates are sent only when present and nonzero, which is the same rule the
                // client request applies.
                if (cadastro.latitude != null)
                {
                    if (cadastro.latitude != 0)
                    {
                        enviar.latitude = cadastro.latitude;
                    }
                }
                if (cadastro.longitude != null)
                {
                    if (cadastro.longitude != 0)
                    {
                        enviar.longitude = cadastro.longitude;
                    }
                }
            }

            return enviar;
        }
        #endregion

        #endregion
    }
}

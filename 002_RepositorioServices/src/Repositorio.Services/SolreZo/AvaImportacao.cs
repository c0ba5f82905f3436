/*
 * Imports shipment fiscal documents from a remote REST service and runs file-driven EDI imports,
 * saving progress through repository classes that share one Transacao per call.
 * MercadoLivreImportarHU loads an integration record, its registration and the service URL, and
 * gets an access token through ValidarToken. It then reads either handling-unit details or pages
 * of dispatch fiscal info, writing detail and document rows, and finally passes each detail row to
 * ExecutarProcedimentoMercadoLivreImportarXML. That step downloads each document's XML and hands
 * it to XmlDocumentoEletronico, and MercadoLivreImportarXML runs it for a single detail.
 * ExecutarImportacaoDinamica unpacks JSON parameters into ExecutarGenerica, which writes a stored
 * binary file to disk and passes it through CarregaDadosGenerica and ImportacaoEdi.
 */
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Repositorio;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.SolreZo.AvaImportacao;
using Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre;
using IntegracaoMercadoLivre = Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre;
using Repositorio.Entidades.Helpers;
using Repositorio.Entidades.Helpers.Enums.EdiImportacao;
using Repositorio.Entidades.Helpers.ImportacaoEDI;
using Repositorio.Entidades.Helpers.XmlDocumentoEletronico;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Helpers.ImportacaoEdi;
using Repositorio.Services.Helpers.XmlDocumentoEletronico;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Repositorio.Util.Excecao;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Keeps no per-call state beyond the logging fields set in the constructor. Each public method
    /// opens and disposes its own Transacao and passes it down to the private helpers, which build
    /// every repository on that transaction's context.
    /// </summary>
    public class AvaImportacao
    {
        /// <summary>
        /// Event log name, passed together with EventoWindowsFonte to every GravarLog call that
        /// takes them and to each helper constructor such as XmlDocumentoEletronico,
        /// CarregaDadosGenerica and ImportacaoEdi.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Read only in the constructor, where its log flags configure the shared logger.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Shared logger for every method. Its GravaLog is also installed on each Transacao through
        /// SetProcedureLog, and the instance itself is handed to the helper classes built here.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log;

        public AvaImportacao(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // A null argument is replaced by a SolreZo built from the same event log name and
            // source, with the remaining arguments null or false, so the logger below always has
            // flags to read.
            if (pParametroSistema == null)
            {
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }

            // The debug, error, warning and SQL flags are read from ParametroSistema once, when
            // the logger is built, and the logger is tagged with the SolreZo service code.
            log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Imports one handling-unit integration record end to end. It validates the record and its
        /// registration, resolves the base URL and token, and fetches shipment data according to
        /// tipooperacao. If anything failed, it marks the record with situacao 3 and the message;
        /// otherwise it downloads XML for every detail row of the record. The returned erro and
        /// mensagem describe the HU step only; per-detail XML failures are logged, not returned.
        /// </summary>
        public IntegracaoMercadoLivre.retImportarHU MercadoLivreImportarHU(long pIDIntegracaoMercadoLivre)
        {
            IntegracaoMercadoLivre.retImportarHU ret = new IntegracaoMercadoLivre.retImportarHU();
            try
            {
                // One Transacao spans the whole call. The lookups, the token refresh and the final
                // status writes run outside any explicit Begin; only ProcessarRetornoHuObtaining
                // and ProcessarRetornoDispatches open, commit or roll back a unit of work on it.
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    Repositorio.Entidades.Repositorios.integracaomercadolivre integMercLivre = null;
                    using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(transacao.getContext()))
                    {
                        // Each repository wrapper is created on the transaction's context and
                        // disposed right after its query, while the loaded entity stays in use.
                        // Later updates re-read the row through a new wrapper.
                        integMercLivre = integracaomercadolivreRepositorio.Get(x => x.id == pIDIntegracaoMercadoLivre).FirstOrDefault();
                    }
                    if (integMercLivre == null)
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Registro a ser integrado não encontrado.";
                        return ret;
                    }
                    // Only situacao 2 stops the run here. Any other value, including the 3 written
                    // at the end of a failed run, lets the record be processed again.
                    if (integMercLivre.situacao == 2)
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Registro com situação diferente de pendente.";
                        return ret;
                    }
                    Repositorio.Entidades.Repositorios.cadastrointegracao cadInteg = null;
                    using (cadastrointegracaoRepositorio cadastrointegracaoRepositorio = new cadastrointegracaoRepositorio(transacao.getContext()))
                    {
                        cadInteg = cadastrointegracaoRepositorio.Get(x => x.id == integMercLivre.idcadastrointegracao).FirstOrDefault();
                    }
                    if (cadInteg == null)
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Cadastro de integração não encontrado.";
                        return ret;
                    }

                    Repositorio.Entidades.Repositorios.url urlWs = null;
                    using (urlRepositorio urlRepositorio = new urlRepositorio(transacao.getContext()))
                    {
                        // The service address is the first url row of type 1 for the same
                        // integration registration. A missing row or an empty urlws aborts before
                        // any request is made.
                        urlWs = urlRepositorio.Get(x => x.idcadastrointegracao == integMercLivre.idcadastrointegracao && x.tipo == 1).FirstOrDefault();
                    }
                    if (urlWs == null || string.IsNullOrEmpty(urlWs.urlws))
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Não foi possível deternimar a URL do WS.";
                        return ret;
                    }
                    string urlWebService = urlWs.urlws;
                    // Normalizes the base so relative paths such as oauth/token, handling_units/
                    // and dispatches/ can be appended directly: a base ending in api becomes api/,
                    // and one already ending in a slash is left as is.
                    if (!urlWebService.EndsWith("/")) urlWebService = urlWebService + "/";

                    #region Token

                    // ValidarToken either reuses the cached token or requests and saves a new one.
                    // A null or empty result means both failed, and the run stops before the
                    // record is touched.
                    string vToken = ValidarToken(transacao, cadInteg, urlWebService);
                    if (string.IsNullOrEmpty(vToken))
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Não foi possível obter o token de autenticação.";
                        return ret;
                    }
                    #endregion

                    #region HuObtaining
                    string proximaConsulta;
                    try
                    {
                        // tipooperacao 1 makes a single GET on handling_units/{handlingunit}, with
                        // the token as the access_token query parameter.
                        // ProcessarRetornoHuObtaining stores the JSON body.
                        if(integMercLivre.tipooperacao == 1)
                        {
                            RestRetorno retWs = new RestCliente(urlWebService + "handling_units/" + integMercLivre.handlingunit + "?access_token=" + vToken, HttpVerb.GET, "application/json", null, false).MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
                            if (retWs != null)
                            {
                                // A failed response is logged and turned into an error result. The
                                // record itself is updated later, at the ret.erro check after this
                                // region.
                                if (retWs.situacao != SituacaoRetorno.Sucesso)
                                {
                                    string erroMsg = $"Processo Abortado! Erro: {retWs.descricaoRetorno}";
                                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", erroMsg); 
                                    ret.erro = true;
                                    ret.mensagem = $"Processo Abortado! Ocorreu um erro ao conectar ao WebService: {retWs.descricaoRetorno}";

                                    bool gravarRegErro = false;
                                    if(!string.IsNullOrEmpty(retWs.responseValue) && integMercLivre.tipooperacao == 1)
                                    {
                                        try
                                        {
                                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                                            var retError = serializer.Deserialize<retError>(retWs.responseValue);
                                        }
                                        catch (Exception ex)
                                        {
                                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", ex, true, this.EventoWindowsLog, this.EventoWindowsFonte);
                                        }
                                    }
                                    if (gravarRegErro)
                                    {
                                        using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(transacao.getContext()))
                                        {
                                            integMercLivre.tipooperacao = 2;
                                            integMercLivre.proximaconsulta = null;
                                            integMercLivre.dtalt = DateTime.Now;
                                            integracaomercadolivreRepositorio.Atualizar(integMercLivre, "tipooperacao", "proximaconsulta", "dtalt");
                                            integracaomercadolivreRepositorio.SaveAll();
                                            integMercLivre.tipooperacao = 2;
                                        }
                                    }
                                }
                                else
                                {
                                    // On success ret is replaced by the helper's result, which has
                                    // already committed the record update and the detail rows in
                                    // its own Begin/Commit.
                                    ret = ProcessarRetornoHuObtaining(transacao, integMercLivre, retWs.descricaoRetorno);
                                }
                            }
                            else
                            {
                                ret.erro = true;
                                ret.mensagem = $"Processo Abortado! Não foi possível obter o retorno do WebService.";
                            }
                        }
                        // tipooperacao 2 pages through dispatch fiscal info. A stored
                        // proximaconsulta resumes paging where an earlier run stopped. When it is
                        // empty, the marker RODAR_UMA_VEZ stands for the first page, whose address
                        // is built from the handling unit.
                        if(integMercLivre.tipooperacao == 2)
                        {

                            proximaConsulta = integMercLivre.proximaconsulta;
                            if (string.IsNullOrEmpty(proximaConsulta)) proximaConsulta = "RODAR_UMA_VEZ";

                            // The loop runs until proximaConsulta is null or empty. Trace: the
                            // stored value is empty, so the marker requests
                            // dispatches/{handlingunit}/fiscal-info. That page returns a next
                            // link, which ProcessarRetornoDispatches hands back in
                            // ret.proximaconsulta, and the next pass requests the base plus that
                            // link. A page without a next link yields null and ends the loop. Any
                            // failed request or error result also sets it to null.
                            while (!string.IsNullOrEmpty(proximaConsulta))
                            {
                                string urlRequest = null;
                                if (proximaConsulta == "RODAR_UMA_VEZ")
                                {
                                    urlRequest = urlWebService + "dispatches/" + integMercLivre.handlingunit + "/fiscal-info?access_token=" + vToken;
                                }
                                else
                                {
                                    // Continuation links are appended to the base URL as they are,
                                    // and the token is added after an ampersand. The stored link
                                    // is therefore expected to be a relative path that already
                                    // carries a query string.
                                    urlRequest = urlWebService + proximaConsulta + "&access_token=" + vToken;
                                }

                                RestRetorno retWs = new RestCliente(urlRequest, HttpVerb.GET, "application/json", null, false).MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
                                if (retWs != null)
                                {
                                    if (retWs.situacao != SituacaoRetorno.Sucesso)
                                    {
                                        string erroMsg = $"Processo Abortado! Erro: {retWs.descricaoRetorno}";
                                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", erroMsg);
                                        ret.erro = true;
                                        ret.mensagem = $"Processo Abortado! Ocorreu um erro ao conectar ao WebService: {retWs.descricaoRetorno}";
                                        proximaConsulta = null;
                                    }
                                    else
                                    {
                                        // Each page is committed separately inside
                                        // ProcessarRetornoDispatches. Pages handled before a later
                                        // failure stay saved, and the record's proximaconsulta
                                        // already holds the link of the page that failed.
                                        ret = ProcessarRetornoDispatches(transacao, integMercLivre, retWs.descricaoRetorno, vToken, urlWebService);

                                        if (!ret.erro)
                                        {
                                            proximaConsulta = ret.proximaconsulta;
                                        }
                                        else
                                        {
                                            proximaConsulta = null;
                                        }
                                    }
                                }
                                else
                                {
                                    ret.erro = true;
                                    ret.mensagem = $"Processo Abortado! Não foi possível obter o retorno do WebService.";
                                    proximaConsulta = null;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the request block land here, including deserialization
                        // errors, which both ProcessarRetorno helpers raise before their own try.
                        // The message, inner exception and stack trace become the result text, so
                        // the record below is still marked as failed.
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", ex, true, EventoWindowsLog, EventoWindowsFonte);
                        string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                        string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                        ret.erro = true;
                        ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
                    }

                    #endregion

                    // Failure path: the record is re-read and set to situacao 3, with the result
                    // message stored as mensagemerro. The write is saved directly, outside the
                    // helpers' Begin/Commit.
                    if (ret.erro)
                    {
                        using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(transacao.getContext()))
                        {
                            var entInteg = integracaomercadolivreRepositorio.Get(x => x.id == integMercLivre.id).FirstOrDefault();
                            entInteg.situacao = 3;
                            entInteg.mensagemerro = ret.mensagem;
                            entInteg.dtalt = DateTime.Now;
                            integracaomercadolivreRepositorio.Atualizar(entInteg, "situacao", "mensagemerro", "dtalt");
                            integracaomercadolivreRepositorio.SaveAll();
                        }
                    }
                    else
                    {
                        // Success path: every detail row of the record is processed, including
                        // rows created by earlier runs. Each one goes through the same XML step as
                        // MercadoLivreImportarXML, using the token already obtained. A failing
                        // detail is only logged, so ret keeps the HU step's success.
                        List<integracaomercadolivre_detalhe> lIntegrMercLivreDet = null;
                        using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(transacao.getContext()))
                        {
                            lIntegrMercLivreDet = integracaomercadolivre_detalheRepositorio.Get(x => x.idintegmerclivre == integMercLivre.id).ToList();
                        }
                        foreach (integracaomercadolivre_detalhe item in lIntegrMercLivreDet)
                        {
                            IntegracaoMercadoLivre.retImportarXML retConsumerServiceXML = ExecutarProcedimentoMercadoLivreImportarXML(transacao, item.id, integMercLivre, vToken, urlWebService);
                            if (retConsumerServiceXML.erro)
                            {
                                log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", retConsumerServiceXML.mensagem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Handler for anything thrown outside the inner try, such as failures in the
                // lookups, the status writes or the detail loop. The record's status is not
                // updated from here.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarHU", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }

            return ret;
        }

        /// <summary>
        /// Returns an access token for the registration. The cached token is used when it stays
        /// valid for at least 30 more minutes. Otherwise a new one comes from POST oauth/token with
        /// the client-credentials grant and is saved on the cadastrointegracao row before being
        /// returned. Returns null when the request fails or comes back empty; the reason is only
        /// logged.
        /// </summary>
        private string ValidarToken(Repositorio.DAL.Contexto.Transacao pTransacao, cadastrointegracao pCadInteg, string pUrlWebService)
        {
            if (!string.IsNullOrEmpty(pCadInteg.token))
            {
                if (pCadInteg.dttokenexpira != null)
                {
                    // Worked case: at 10:00 a token expiring at 10:45 is reused, while one
                    // expiring at 10:20, or with no expiry date, is replaced. A reused token
                    // therefore still has at least 30 minutes left when the requests start.
                    if (pCadInteg.dttokenexpira.Value >= DateTime.Now.AddMinutes(30))
                    {
                        return pCadInteg.token;
                    }
                }
            }

            RestCliente cliWs = new RestCliente(pUrlWebService + "oauth/token", HttpVerb.POST, "application/json", null, false);
            cliWs.postDados = "{ \"client_id\": " + pCadInteg.usuario + ", \"client_secret\": \"" + pCadInteg.senha + "\", \"grant_type\": \"client_credentials\" }";
            RestRetorno retWebService = cliWs.MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
            // A null result and an unsuccessful one differ only in the logged text; both fall
            // through to return null.
            if (retWebService != null)
            {
                if (retWebService.situacao != SituacaoRetorno.Sucesso)
                {
                    string mensagem = "";
                    if (!string.IsNullOrEmpty(retWebService.descricaoRetorno))
                    {
                        mensagem = $"Processo Abortado! Erro: {retWebService.descricaoRetorno}";
                    }
                    else
                    {
                        mensagem = "Processo Abortado! Ocorreu um erro ao conectar ao WebService.";
                    }
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ValidarToken", mensagem);
                }
                else
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // The response body is read as retToken; only access_token and expires_in are
                    // used.
                    Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retToken retToken = serializer.Deserialize<Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retToken>(retWebService.descricaoRetorno);
                    using (cadastrointegracaoRepositorio cadInterg = new cadastrointegracaoRepositorio(pTransacao.getContext()))
                    {
                        // The registration row is re-read in this transaction's context, and only
                        // token and dttokenexpira are written and saved at once. In both callers
                        // this happens before any helper calls Begin.
                        var entCadInteg = cadInterg.Get(x => x.id == pCadInteg.id).FirstOrDefault();
                        entCadInteg.token = retToken.access_token;
                        // expires_in is divided by 60 and added as minutes, so 21600 gives an
                        // expiry 360 minutes from now.
                        entCadInteg.dttokenexpira = DateTime.Now.AddMinutes((retToken.expires_in / 60));
                        cadInterg.Atualizar(entCadInteg, "token", "dttokenexpira");
                        cadInterg.SaveAll();
                    }
                    return retToken.access_token;
                }
            }
            else
            {
                string mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ValidarToken", mensagem);
            }
            return null;
        }

        /// <summary>
        /// Stores a handling-unit response. It marks the integration record with situacao 2 and
        /// copies the channel, facility id and shipped date from the payload. It then adds one
        /// detail row per entry in details, with shipment id, tracking number, weight and status.
        /// All writes share one Begin/Commit on the caller's Transacao and are rolled back together
        /// on error.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarHU ProcessarRetornoHuObtaining(Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, string pRetHuObtaining)
        {
            IntegracaoMercadoLivre.retImportarHU ret = new IntegracaoMercadoLivre.retImportarHU();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Deserialization happens before Begin and outside the try. A body that does not fit
            // retHuObtaining throws to MercadoLivreImportarHU, and no transaction is left open.
            Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retHuObtaining retHuObtaining = serializer.Deserialize<Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retHuObtaining>(pRetHuObtaining);
            pTransacao.Begin();
            try
            {
                using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(pTransacao.getContext()))
                {
                    var entInteg = integracaomercadolivreRepositorio.Get(x => x.id == pIntegMercLivre.id).FirstOrDefault();
                    entInteg.situacao = 2;
                    entInteg.channel = retHuObtaining.channel;
                    entInteg.facilityid = retHuObtaining.facility_id;
                    entInteg.dtenvio = retHuObtaining.date_shipped;
                    entInteg.dtalt = DateTime.Now;
                    integracaomercadolivreRepositorio.Atualizar(entInteg, "situacao", "channel", "facilityid", "dtenvio", "dtalt");
                    integracaomercadolivreRepositorio.SaveAll();
                }
                // A null details list leaves the record updated with no detail rows. Each entry is
                // inserted as a new row and saved at once, but still inside the transaction, so a
                // failure on the third entry also discards the first two.
                if (retHuObtaining.details != null)
                {
                    using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(pTransacao.getContext()))
                    {
                        foreach (var item in retHuObtaining.details)
                        {
                            Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe entMercLivreDet = new Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe();
                            entMercLivreDet.idintegmerclivre = pIntegMercLivre.id;
                            entMercLivreDet.idshipment = item.shipment_id;
                            entMercLivreDet.trackingnumber = item.tracking_number;
                            entMercLivreDet.peso = (decimal)item.weight;
                            entMercLivreDet.status = item.status;
                            entMercLivreDet.dtinc = DateTime.Now;
                            integracaomercadolivre_detalheRepositorio.Adicionar(entMercLivreDet);
                            integracaomercadolivre_detalheRepositorio.SaveAll();
                        }
                    }
                }

                ret.erro = false;
                ret.mensagem = "Sucesso";
                pTransacao.Commit();
            }
            catch (Exception ex)
            {
                pTransacao.Rollback();
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoHuObtaining", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Stores one page of dispatch fiscal info. It updates the record's paging state, makes
        /// sure a detail row exists for the handling unit, and adds one document row per
        /// fiscal_data entry with its access key or download link and situacaodownloadxml 1. All
        /// writes share one Begin/Commit. The result carries the page's next link in
        /// proximaconsulta so MercadoLivreImportarHU can request it.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarHU ProcessarRetornoDispatches(Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, string pRetHuObtaining, string pToken, string pUrlWS)
        {
            IntegracaoMercadoLivre.retImportarHU ret = new IntegracaoMercadoLivre.retImportarHU();
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retFiscalInfo retFiscalInfo = serializer.Deserialize<Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retFiscalInfo>(pRetHuObtaining);
            pTransacao.Begin();
            try
            {
                using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(pTransacao.getContext()))
                {
                    var entInteg = integracaomercadolivreRepositorio.Get(x => x.id == pIntegMercLivre.id).FirstOrDefault();
                    // With a next link, the record gets situacao 1 and the link is stored, so a
                    // later run resumes paging from it. The last page sets situacao 2 and clears
                    // the stored link.
                    if (retFiscalInfo._links != null && !string.IsNullOrEmpty(retFiscalInfo._links.next))
                    {
                        entInteg.situacao = 1;
                        entInteg.proximaconsulta = retFiscalInfo._links.next;
                    }
                    else
                    {
                        entInteg.situacao = 2;
                        entInteg.proximaconsulta = null;
                    }
                    entInteg.dtalt = DateTime.Now;
                    integracaomercadolivreRepositorio.Atualizar(entInteg, "situacao", "proximaconsulta", "dtalt");
                    integracaomercadolivreRepositorio.SaveAll();
                }

                integracaomercadolivre_detalhe entInteg_det = null;
                using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(pTransacao.getContext()))
                {
                    // Here the handling unit itself serves as the shipment id, so all dispatch
                    // pages of a record share one detail row. The row is created only when it does
                    // not exist yet, and later pages add their documents to it.
                    entInteg_det = integracaomercadolivre_detalheRepositorio.Get(x => x.idintegmerclivre == pIntegMercLivre.id && x.idshipment == pIntegMercLivre.handlingunit).FirstOrDefault();
                    if(entInteg_det == null)
                    {
                        entInteg_det = new integracaomercadolivre_detalhe();
                        entInteg_det.idintegmerclivre = pIntegMercLivre.id;
                        entInteg_det.idshipment = pIntegMercLivre.handlingunit;
                        entInteg_det.dtinc = DateTime.Now;
                        integracaomercadolivre_detalheRepositorio.Adicionar(entInteg_det);
                        integracaomercadolivre_detalheRepositorio.SaveAll();
                    }
                }

                if(retFiscalInfo.fiscal_data != null)
                {
                    foreach(fiscal_data fiscalData in retFiscalInfo.fiscal_data)
                    {
                        string cChaveAcesso = null;
                        int situacao = 1;
                        string ufDownloadXml = null;
                        // Key choice: with no tax block, or with a tax type that uppercases to
                        // NO_TAX (so no_tax matches too), the invoice key is used. Any other tax
                        // type uses tax.cte_key. Example: a tax type other than NO_TAX with
                        // cte_key set stores that key; tax null with an empty invoice key falls
                        // back to the document link below.
                        if (fiscalData.tax == null || fiscalData.tax.type.ToUpper() == "NO_TAX")
                        {
                            cChaveAcesso = fiscalData.invoice.key;
                            if(string.IsNullOrEmpty(cChaveAcesso))
                            {
                                if (fiscalData.invoice.document != null && !string.IsNullOrEmpty(fiscalData.invoice.document.href))
                                {
                                    // When the invoice has no key but has a document link, the
                                    // link is kept as urldownloadxml and the document row is
                                    // stored without a key. ConsultarDadosFiscais later downloads
                                    // through that link and fills in the key.
                                    ufDownloadXml = fiscalData.invoice.document.href;                                    
                                }
                                else
                                {
                                    // Rolling back here discards this page's record update and any
                                    // rows added in this call, so the stored next link still
                                    // points at this page. Returning skips the Commit below.
                                    ret.erro = true;
                                    ret.mensagem = $"Processo Abortado! Não foi possível definir o valor da chave de acesso.";
                                    pTransacao.Rollback();
                                    return ret; 
                                }
                            }
                        }
                        else
                        {
                            cChaveAcesso = fiscalData.tax.cte_key;
                            if (string.IsNullOrEmpty(cChaveAcesso))
                            {
                                ret.erro = true;
                                ret.mensagem = $"Processo Abortado! Não foi possível definir o valor da chave de acesso.";
                                pTransacao.Rollback();
                                return ret;
                            }
                        }

                        Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento entDet = null;
                        using (integracaomercadolivre_detalhedocumentoRepositorio integracaomercadolivre_detalhedocumentoRepositorio = new integracaomercadolivre_detalhedocumentoRepositorio(pTransacao.getContext()))
                        {
                            // A document already stored for the same detail row and key is left
                            // untouched. Re-reading a page therefore neither duplicates documents
                            // nor resets their download status.
                            entDet = integracaomercadolivre_detalhedocumentoRepositorio.Get(x => x.idintegmerclivredet == entInteg_det.id && x.chaveacesso == cChaveAcesso).FirstOrDefault();
                            if(entDet == null)
                            {
                                entDet = new Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento();
                                entDet.idintegmerclivre = entInteg_det.idintegmerclivre;
                                entDet.idintegmerclivredet = entInteg_det.id;
                                entDet.situacaodownloadxml = situacao;
                                entDet.tax_type = fiscalData.tax?.type;
                                entDet.chaveacesso = cChaveAcesso;
                                entDet.urldownloadxml = ufDownloadXml;
                                entDet.dtinc = DateTime.Now;
                                integracaomercadolivre_detalhedocumentoRepositorio.Adicionar(entDet);
                                integracaomercadolivre_detalhedocumentoRepositorio.SaveAll();
                            }
                        }
                    }
                }

                ret.erro = false;
                ret.mensagem = "Sucesso";
                // The next link is returned only when _links exists. Otherwise proximaconsulta
                // stays unset and the caller's loop ends.
                if(retFiscalInfo._links != null)
                {
                    ret.proximaconsulta = retFiscalInfo._links.next;
                }
                pTransacao.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back the page and clears proximaconsulta so the caller's
                // paging loop stops.
                pTransacao.Rollback();
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoHuObtaining", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
                ret.proximaconsulta = null;
            }
            return ret;
        }

        /// <summary>
        /// Runs the XML download step for one detail row outside the HU flow. It repeats the
        /// record, registration, URL and token lookups of MercadoLivreImportarHU, then delegates to
        /// ExecutarProcedimentoMercadoLivreImportarXML. Unlike that method, it does not check the
        /// record's situacao and writes no error status to the record.
        /// </summary>
        public IntegracaoMercadoLivre.retImportarXML MercadoLivreImportarXML(long pIDIntegracaoMercadoLivre, long pIDIntegracaoMercadoLivreDetalhe)
        {
            IntegracaoMercadoLivre.retImportarXML ret = new IntegracaoMercadoLivre.retImportarXML();

            try
            {
                using(Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    Repositorio.Entidades.Repositorios.integracaomercadolivre integMercLivre = null;
                    using (integracaomercadolivreRepositorio integracaomercadolivreRepositorio = new integracaomercadolivreRepositorio(transacao.getContext()))
                    {
                        integMercLivre = integracaomercadolivreRepositorio.Get(x => x.id == pIDIntegracaoMercadoLivre).FirstOrDefault();
                    }
                    if (integMercLivre == null)
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Registro a ser integrado não encontrado.";
                        return ret;
                    }
                    Repositorio.Entidades.Repositorios.cadastrointegracao cadInteg = null;
                    using (cadastrointegracaoRepositorio cadastrointegracaoRepositorio = new cadastrointegracaoRepositorio(transacao.getContext()))
                    {
                        cadInteg = cadastrointegracaoRepositorio.Get(x => x.id == integMercLivre.idcadastrointegracao).FirstOrDefault();
                    }
                    if (cadInteg == null)
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Cadastro de integração não encontrado.";
                        return ret;
                    }

                    Repositorio.Entidades.Repositorios.url urlWs = null;
                    using (urlRepositorio urlRepositorio = new urlRepositorio(transacao.getContext()))
                    {
                        urlWs = urlRepositorio.Get(x => x.idcadastrointegracao == integMercLivre.idcadastrointegracao && x.tipo == 1).FirstOrDefault();
                    }
                    if (urlWs == null || string.IsNullOrEmpty(urlWs.urlws))
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Não foi possível deternimar a URL do WS.";
                        return ret;
                    }
                    string urlWebService = urlWs.urlws;
                    if (!urlWebService.EndsWith("/")) urlWebService = urlWebService + "/";

                    #region Token

                    string vToken = ValidarToken(transacao, cadInteg, urlWebService);
                    if(string.IsNullOrEmpty(vToken))
                    {
                        ret.erro = true;
                        ret.mensagem = $"Processo Abortado! Não foi possível obter o token de autenticação.";
                        return ret;
                    }
                    #endregion

                    #region XML
                    // The helper's result replaces ret entirely, so the caller sees its erro,
                    // mensagem and chaveacesso.
                    ret = ExecutarProcedimentoMercadoLivreImportarXML(transacao, pIDIntegracaoMercadoLivreDetalhe, integMercLivre, vToken, urlWebService);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".MercadoLivreImportarXML", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            
            return ret;
        }

        /// <summary>
        /// Shared XML step for both public flows. It loads the detail row by id and hands it to
        /// ConsultarDadosFiscais with an already valid token and base URL, so callers must run
        /// ValidarToken first. A missing row returns an error without any request.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarXML ExecutarProcedimentoMercadoLivreImportarXML(Transacao pTransacao, long pIDIntegracaoMercadoLivreDetalhe, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, string pToken, string pUrlWS)
        {
            retImportarXML ret = new retImportarXML();
            try
            {
                Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe integMercLivreDet = null;
                using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(pTransacao.getContext()))
                {
                    integMercLivreDet = integracaomercadolivre_detalheRepositorio.Get(x => x.id == pIDIntegracaoMercadoLivreDetalhe).FirstOrDefault();
                }
                if (integMercLivreDet == null)
                {
                    ret.erro = true;
                    ret.mensagem = $"Processo Abortado! Registro a ser integrado não encontrado.";
                    return ret;
                }

                // ConsultarDadosFiscais has its own handler; the catch below wraps the detail
                // lookup.
                return ConsultarDadosFiscais(pTransacao, pIntegMercLivre, integMercLivreDet, pToken, pUrlWS);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoMercadoLivreImportarXML", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            return ret;
        }

        /// <summary>
        /// Takes a zip payload for a detail row and writes it to a timestamped folder under Temp in
        /// the application base directory. It extracts the zip there and passes each XML file found
        /// to IncluirXMLDocumentoEletronico. The folder is removed in finally.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarXML ProcessarRetornoMercadoLivreImportarXML(Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe pIntegMercLivreDet, byte[] pRetWS)
        {
            retImportarXML ret = new retImportarXML();
            CultureInfo culture = new CultureInfo("pt-BR");
            string mappath = AppDomain.CurrentDomain.BaseDirectory.ToString();
            string pastaBin = @"Temp\IntegracaoMercadoLivre\";
            // The folder name is the current time formatted as yyyyMMddHHmmss with the pt-BR
            // culture, so its resolution is one second.
            string nomePasta = mappath + pastaBin + DateTime.Now.ToString("yyyyMMddHHmmss", culture);
            string nomeArquivo = pIntegMercLivreDet.idshipment + ".zip";

            try
            {
                Util.Arquivo.CreateFolder(nomePasta);
                // The payload is saved as {idshipment}.zip and extracted into the same folder, so
                // the zip sits beside the extracted files and is removed by the same cleanup.
                File.WriteAllBytes(Path.Combine(nomePasta, nomeArquivo), pRetWS);
                Util.Arquivo.DescompactarZip(Path.Combine(nomePasta, nomeArquivo), nomePasta);

                XmlDocumentoEletronico xmlDocEle = new XmlDocumentoEletronico(log, this.EventoWindowsLog, this.EventoWindowsFonte);

                // Every .xml file at any depth of the extracted tree is included, in the order
                // Directory.GetFiles returns them.
                foreach (string file in Directory.GetFiles(nomePasta, "*.xml", SearchOption.AllDirectories))
                {
                    string xmlContent = File.ReadAllText(file);
                    var retXmlDocEle = xmlDocEle.IncluirXMLDocumentoEletronico(pTransacao, pIntegMercLivre.grupo, pIntegMercLivre.empresa, pIntegMercLivre.filial, xmlContent, 14);
                    if(retXmlDocEle.erro)
                    {
                        string msgErro = $"Processo Abortado! Ocorreu um erro ao incluir o xml: {retXmlDocEle.mensagem}";
                        log.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXML", msgErro, null);
                        ret.erro = true;
                        ret.mensagem = msgErro;
                        // An inclusion failure before any success returns at once. Once a key has
                        // been recorded, a later failure only marks ret as an error, and the loop
                        // goes on with the next file.
                        if (string.IsNullOrEmpty(ret.chaveacesso))
                        {
                            using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(pTransacao.getContext()))
                            {
                                Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe entInteg_det = integracaomercadolivre_detalheRepositorio.Get(x => x.id == pIntegMercLivreDet.id).FirstOrDefault();
                                entInteg_det.dtalt = DateTime.Now;
                                integracaomercadolivre_detalheRepositorio.Atualizar(entInteg_det, "situacaodownloadxml", "mensagemretorno", "dtalt");
                                integracaomercadolivre_detalheRepositorio.SaveAll();
                            }

                            return ret;
                        }
                    }
                    else
                    {
                        // Only the first successfully included file sets ret.chaveacesso and
                        // updates the detail row; later successes change nothing.
                        if(string.IsNullOrEmpty(ret.chaveacesso))
                        {
                            ret.erro = false;
                            ret.mensagem = "Sucesso";
                            ret.chaveacesso = retXmlDocEle.chaveacesso;

                            using (integracaomercadolivre_detalheRepositorio integracaomercadolivre_detalheRepositorio = new integracaomercadolivre_detalheRepositorio(pTransacao.getContext()))
                            {
                                Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe entInteg_det = integracaomercadolivre_detalheRepositorio.Get(x => x.id == pIntegMercLivreDet.id).FirstOrDefault();
                                entInteg_det.dtalt = DateTime.Now;
                                integracaomercadolivre_detalheRepositorio.Atualizar(entInteg_det, "situacaodownloadxml", "chaveacesso", "dtalt");
                                integracaomercadolivre_detalheRepositorio.SaveAll();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXML", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                ret.erro = true;
                ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            finally
            {
                // Cleanup runs whatever happened above: every file under the folder is deleted,
                // then the folder itself. A cleanup failure is logged with the record's grupo,
                // empresa and filial, and turns ret into an error even after a successful import.
                try
                {
                    if (Directory.Exists(nomePasta))
                    {
                        foreach (string file in Directory.GetFiles(nomePasta, "*.*", SearchOption.AllDirectories))
                        {
                            Util.Arquivo.ExcluirArquivo(file);
                        }
                        Directory.Delete(nomePasta);
                    }
                }
                catch(Exception ex)
                {
                    log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXML", null, null, null, (int?)pIntegMercLivre.grupo, (int?)pIntegMercLivre.empresa, (int?)pIntegMercLivre.filial, null, null, null, null, null, null, null, null, ex, this.EventoWindowsLog, this.EventoWindowsFonte, null);
                    string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                    string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    ret.erro = true;
                    ret.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
                }
            }
            return ret;
        }

        /// <summary>
        /// Downloads and includes XML for one detail row, on a path chosen by the record's
        /// tipooperacao. For 1, it asks the service for the shipment's fiscal info and handles each
        /// fiscal_data entry through ProcessarRetornoMercadoLivreImportarXMLFiscalInfo. For 2, it
        /// works through the document rows that ProcessarRetornoDispatches stored with
        /// situacaodownloadxml 1. Any other value returns a new result with no fields set.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarXML ConsultarDadosFiscais(Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe pIntegMercLivreDet, string pToken, string pUrlWS)
        {
            IntegracaoMercadoLivre.retImportarXML retorno = new retImportarXML();
            try
            {
                if(pIntegMercLivre.tipooperacao == 1)
                {
                    // The detail row's shipment id selects the fiscal info, and the token travels
                    // as the access_token query parameter, as in the other requests.
                    RestRetorno retWs = new RestCliente(pUrlWS + "shipments/" + pIntegMercLivreDet.idshipment + "/fiscal-info?access_token=" + pToken, HttpVerb.GET, "application/json", null, false).MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
                    if (retWs != null)
                    {
                        if (retWs.situacao != SituacaoRetorno.Sucesso)
                        {
                            string erroMsg = $"Processo Abortado! Erro: {retWs.descricaoRetorno}";
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarDadosFiscais", erroMsg);
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Ocorreu um erro ao conectar ao WebService: {retWs.descricaoRetorno}";
                        }
                        else
                        {
                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                            retFiscalInfo fiscalInfo = serializer.Deserialize<Repositorio.Entidades.SolreZo.AvaImportacao.IntegracaoMercadoLivre.retFiscalInfo>(retWs.descricaoRetorno);
                            List<retImportarXML> lRetornos = new List<retImportarXML>();
                            if (fiscalInfo != null)
                            {
                                // Each entry is handled on its own and its result collected, so
                                // one failing document does not stop the others.
                                foreach (fiscal_data fiscalData in fiscalInfo.fiscal_data)
                                {
                                    lRetornos.Add(ProcessarRetornoMercadoLivreImportarXMLFiscalInfo(pTransacao, pIntegMercLivre, pIntegMercLivreDet, fiscalData, pToken, pUrlWS));
                                }
                            }

                            // Results are merged. With three entries of which two fail, the
                            // message is Erros: followed by the two failure messages, each on its
                            // own line. Sucesso! is returned only when none failed.
                            if(lRetornos.Where(x=>x.erro).FirstOrDefault() != null)
                            {
                                retorno.erro = true;
                                retorno.mensagem = $"Erros:";
                                lRetornos.Where(x => x.erro).ToList().ForEach(x => { retorno.mensagem += Environment.NewLine + $"{x.mensagem}"; });
                            }
                            else
                            {
                                retorno.erro = false;
                                retorno.mensagem = $"Sucesso!";
                            }
                        }
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = $"Processo Abortado! Não foi possível obter o retorno do WebService.";
                    }
                }
                else if(pIntegMercLivre.tipooperacao == 2){
                    // The repository stays open across the loop because each document is updated
                    // through it. ToList loads the pending rows before the loop starts updating
                    // them.
                    using (integracaomercadolivre_detalhedocumentoRepositorio integracaomercadolivre_detalhedocumentoRepositorio = new integracaomercadolivre_detalhedocumentoRepositorio(pTransacao.getContext()))
                    {
                        foreach(Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento entDetDoc in integracaomercadolivre_detalhedocumentoRepositorio.Get(x => x.idintegmerclivredet == pIntegMercLivreDet.id && x.situacaodownloadxml == 1).ToList())
                        {
                            string urlRequest = null;
                            // Rows stored from an invoice document link are downloaded through
                            // that link, with the token appended after an ampersand. Rows with a
                            // key use shipments/cte/{key} and ask for XML.
                            if(string.IsNullOrEmpty(entDetDoc.urldownloadxml))
                            {
                                urlRequest = pUrlWS + "shipments/cte/" + entDetDoc.chaveacesso + "?doctype=xml&access_token=" + pToken;
                            }
                            else
                            {
                                urlRequest = entDetDoc.urldownloadxml + "&access_token=" + pToken;
                            }
                            
                            RestRetorno retWs = new RestCliente(urlRequest, HttpVerb.GET, "application/xml", null, false).MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
                            string retorno_xmlContent = null;
                            if(retWs != null)
                            {
                                if (retWs.situacao != SituacaoRetorno.Sucesso)
                                {
                                    string erroMsg = $"Processo Abortado! Erro: {retWs.descricaoRetorno}";
                                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarDadosFiscais", erroMsg);
                                    retorno.erro = true;
                                    retorno.mensagem = $"Processo Abortado! Ocorreu um erro ao conectar ao WebService: {retWs.descricaoRetorno}";
                                    // A failed download returns at once. Documents handled earlier
                                    // in the loop are already saved, and the remaining pending
                                    // rows keep situacaodownloadxml 1 for the next run.
                                    return retorno;
                                }
                                else
                                {
                                    retorno_xmlContent = retWs.descricaoRetorno;
                                }
                            }
                            else
                            {
                                retorno.erro = true;
                                retorno.mensagem = $"Processo Abortado! Não foi possível obter o retorno do WebService.";
                                return retorno;
                            }

                            XmlDocumentoEletronico xmlDocEle = new XmlDocumentoEletronico(log, this.EventoWindowsLog, this.EventoWindowsFonte);
                            var retXmlDocEle = xmlDocEle.IncluirXMLDocumentoEletronico(pTransacao, pIntegMercLivre.grupo, pIntegMercLivre.empresa, pIntegMercLivre.filial, retorno_xmlContent, 14);
                            // The row is fetched again by primary key through this repository, and
                            // the status changes are applied to that instance.
                            Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento entDetDoc_Editar = integracaomercadolivre_detalhedocumentoRepositorio.Find(new object[] {entDetDoc.id});
                            // An inclusion that reports no key also counts as a failure: the
                            // document gets situacaodownloadxml 3 and the message, and retorno
                            // becomes an error.
                            if (retXmlDocEle.erro || string.IsNullOrEmpty(retXmlDocEle.chaveacesso))
                            {
                                string msgErro = $"Processo Abortado! Ocorreu um erro ao incluir o xml: {retXmlDocEle.mensagem}";
                                log.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXML", msgErro, null);
                                retorno.erro = true;
                                retorno.mensagem = msgErro;

                                entDetDoc_Editar.situacaodownloadxml = 3;
                                entDetDoc_Editar.mensagemretorno = msgErro;
                                entDetDoc_Editar.dtalt = DateTime.Now;
                            }
                            else
                            {
                                retorno.erro = false;
                                retorno.mensagem = "Sucesso";
                                retorno.chaveacesso = retXmlDocEle.chaveacesso;

                                entDetDoc_Editar.situacaodownloadxml = 2;
                                // The key is filled in only when the row had none, which is the
                                // case for rows created from an invoice document link; rows that
                                // already carry a key keep it.
                                if (string.IsNullOrEmpty(entDetDoc_Editar.chaveacesso))
                                {
                                    entDetDoc_Editar.chaveacesso = retXmlDocEle.chaveacesso;
                                }
                                entDetDoc_Editar.mensagemretorno = null;
                                entDetDoc_Editar.dtalt = DateTime.Now;
                            }
                            // Each document is saved as soon as it is processed, so a later early
                            // return does not undo the rows already handled.
                            integracaomercadolivre_detalhedocumentoRepositorio.Atualizar(entDetDoc_Editar, "chaveacesso", "situacaodownloadxml", "mensagemretorno", "dtalt");
                            integracaomercadolivre_detalhedocumentoRepositorio.SaveAll();
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarDadosFiscais", null, null, null, (int?)pIntegMercLivre.grupo, (int?)pIntegMercLivre.empresa, (int?)pIntegMercLivre.filial, null, null, null, null, null, null, null, null, ex, this.EventoWindowsLog, this.EventoWindowsFonte, null);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Handles one fiscal_data entry for the tipooperacao 1 path. It picks the access key and
        /// finds or creates the document row with situacaodownloadxml 1. Rows already at 2 are
        /// skipped; otherwise it downloads the nfe or cte XML, includes it, and records 2 or 3 with
        /// the message on the row. An already imported key returns a non-error result, so repeated
        /// runs do not count it as a failure.
        /// </summary>
        private IntegracaoMercadoLivre.retImportarXML ProcessarRetornoMercadoLivreImportarXMLFiscalInfo(Transacao pTransacao, Repositorio.Entidades.Repositorios.integracaomercadolivre pIntegMercLivre, Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhe pIntegMercLivreDet, fiscal_data pFiscalData, string pToken, string pUrlWS)
        {
            IntegracaoMercadoLivre.retImportarXML retorno = new retImportarXML();
            try
            {
                string cChaveAcesso = null;
                // Same key rule as in ProcessarRetornoDispatches, but with no link fallback: a
                // missing invoice key or cte_key ends this entry with an error, and nothing is
                // written.
                if(pFiscalData.tax == null || pFiscalData.tax.type.ToUpper() == "NO_TAX")
                {
                    cChaveAcesso = pFiscalData.invoice.key;
                }
                else
                {
                    cChaveAcesso = pFiscalData.tax.cte_key;
                }
                if(string.IsNullOrEmpty(cChaveAcesso))
                {
                    retorno.erro = true;
                    retorno.mensagem = $"Processo Abortado! Não foi possível definir o valor da chave de acesso.";
                    return retorno;
                }

                Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento entDetDoc = null;
                using (integracaomercadolivre_detalhedocumentoRepositorio integracaomercadolivre_detalhedocumentoRepositorio = new integracaomercadolivre_detalhedocumentoRepositorio(pTransacao.getContext()))
                {
                    entDetDoc = integracaomercadolivre_detalhedocumentoRepositorio.Get(x => x.idintegmerclivredet == pIntegMercLivreDet.id && x.chaveacesso == cChaveAcesso).FirstOrDefault();
                    // Rows are matched on detail row and key, so each key gets one row per detail.
                    // A new row is saved before the download, so it exists even if the request
                    // below fails.
                    if(entDetDoc == null)
                    {
                        entDetDoc = new Repositorio.Entidades.Repositorios.integracaomercadolivre_detalhedocumento();
                        entDetDoc.idintegmerclivre = pIntegMercLivreDet.idintegmerclivre;
                        entDetDoc.idintegmerclivredet = pIntegMercLivreDet.id;
                        entDetDoc.situacaodownloadxml = 1;
                        entDetDoc.chaveacesso = cChaveAcesso;
                        entDetDoc.tax_type = pFiscalData.tax?.type;
                        entDetDoc.dtinc = DateTime.Now;
                        integracaomercadolivre_detalhedocumentoRepositorio.Adicionar(entDetDoc);
                        integracaomercadolivre_detalhedocumentoRepositorio.SaveAll();
                    }

                    // Rows already at situacaodownloadxml 2, the value written below on a
                    // successful inclusion, are skipped without a request.
                    if(entDetDoc.situacaodownloadxml == 2)
                    {
                        retorno.erro = false;
                        retorno.mensagem = $"Chave de acesso: {cChaveAcesso}, já foi importada.";
                        return retorno;
                    }

                    string urlRequest = pUrlWS;
                    // Invoice keys are downloaded under the shipment, as
                    // shipments/{idshipment}/nfe/{key}; other tax types use shipments/cte/{key}.
                    // Both ask for doctype=xml.
                    if (pFiscalData.tax == null || pFiscalData.tax.type.ToUpper() == "NO_TAX")
                    {
                        urlRequest = urlRequest + "shipments/" + pIntegMercLivreDet.idshipment + "/nfe/" + cChaveAcesso + "?doctype=xml&access_token=" + pToken;
                    }
                    else
                    {
                        urlRequest = urlRequest + "shipments/cte/" + cChaveAcesso + "?doctype=xml&access_token=" + pToken;
                    }

                    RestRetorno retWs = new RestCliente(urlRequest, HttpVerb.GET, "application/xml", null, false).MakeRequest(Repositorio.Util.TipoClient.WEB_REQUEST, true, SecurityProtocolType.Tls12);
                    string retorno_xmlContent = null;
                    if (retWs != null)
                    {
                        // A failed or missing response returns before the row is updated, so the
                        // row keeps its status, 1 for a new row. Since only status 2 is skipped,
                        // the entry is tried again on the next run.
                        if (retWs.situacao != SituacaoRetorno.Sucesso)
                        {
                            string erroMsg = $"Processo Abortado! Erro: {retWs.descricaoRetorno}";
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarDadosFiscais", erroMsg);
                            retorno.erro = true;
                            retorno.mensagem = $"Processo Abortado! Ocorreu um erro ao conectar ao WebService: {retWs.descricaoRetorno}";
                            return retorno;
                        }
                        else
                        {
                            retorno_xmlContent = retWs.descricaoRetorno;
                        }
                    }
                    else
                    {
                        retorno.erro = true;
                        retorno.mensagem = $"Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }

                    XmlDocumentoEletronico xmlDocEle = new XmlDocumentoEletronico(log, this.EventoWindowsLog, this.EventoWindowsFonte);
                    var retXmlDocEle = xmlDocEle.IncluirXMLDocumentoEletronico(pTransacao, pIntegMercLivre.grupo, pIntegMercLivre.empresa, pIntegMercLivre.filial, retorno_xmlContent, 14);
                    // An error, or a result without a key, stores situacaodownloadxml 3 with the
                    // message; success stores 2 and clears the message.
                    if (retXmlDocEle.erro || string.IsNullOrEmpty(retXmlDocEle.chaveacesso))
                    {
                        string msgErro = $"Processo Abortado! Ocorreu um erro ao incluir o xml: {retXmlDocEle.mensagem}";
                        log.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXML", msgErro, null);
                        retorno.erro = true;
                        retorno.mensagem = msgErro;

                        entDetDoc.situacaodownloadxml = 3;
                        entDetDoc.mensagemretorno = msgErro;
                        entDetDoc.dtalt = DateTime.Now;
                    }
                    else
                    {
                        retorno.erro = false;
                        retorno.mensagem = "Sucesso";
                        retorno.chaveacesso = retXmlDocEle.chaveacesso;

                        entDetDoc.situacaodownloadxml = 2;
                        entDetDoc.mensagemretorno = null;
                        entDetDoc.dtalt = DateTime.Now;
                    }
                    // Only status, message and change date are written. The key was set when the
                    // row was created, so it is not in the column list.
                    integracaomercadolivre_detalhedocumentoRepositorio.Atualizar(entDetDoc, "situacaodownloadxml", "mensagemretorno", "dtalt");
                    integracaomercadolivre_detalhedocumentoRepositorio.SaveAll();
                }
            }
            catch(Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoMercadoLivreImportarXMLFiscalInfo", null, null, null, (int?)pIntegMercLivre.grupo, (int?)pIntegMercLivre.empresa, (int?)pIntegMercLivre.filial, null, null, null, null, null, null, null, null, ex, this.EventoWindowsLog, this.EventoWindowsFonte, null);
                string pErro_Message = ex.Message == null ? "" : ex.Message.ToString();
                string pErro_InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string pErro_StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", pErro_Message, pErro_InnerException, pErro_StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Entry point taking a JSON object string. It reads idimportacaoedi, idarquivobinario and
        /// codigousuario, then forwards the whole original string to ExecutarGenerica as
        /// parametrosAdicionais. Parse or conversion failures give an ERRO result with a fixed
        /// message.
        /// </summary>
        public RetornoProcessamentoArquivo ExecutarImportacaoDinamica(string parameters)
        {
            var ret = new RetornoProcessamentoArquivo();
            try
            {
                var json = JObject.Parse(parameters);
                // The explicit casts require each key to be present with a value convertible to
                // the target number type. A missing key or an unconvertible value throws and ends
                // in the catch below.
                var idImportacaoEdi = (long)json.SelectToken("idimportacaoedi");
                var idArquivoBinario = (long)json.SelectToken("idarquivobinario");
                var codigoUsuario = (int)json.SelectToken("codigousuario");
                var parametrosAdicionais = json.ToString(Formatting.None);
                ret = ExecutarGenerica(idImportacaoEdi, idArquivoBinario, codigoUsuario, parameters);
            }
            catch(Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarImportacaoDinamica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                ret.erroImportacao = "Erro ao desserializar o json de parâmetros.";
                ret.situacaoArquivo = SituacaoArquivo.ERRO;
            }
            return ret;
        }

        /// <summary>
        /// Runs one EDI import. It loads the importacaoedi structure and its editipo type and
        /// writes the stored binary file into the Baixados folder under the application directory.
        /// For types other than STX12, it loads the file through CarregaDadosGenerica, imports it
        /// with ImportacaoEdi.importa and then runs the post-import function; for STX12, it calls
        /// the import function directly. The returned RetornoProcessamentoArquivo carries the file
        /// status and the error text.
        /// </summary>
        public RetornoProcessamentoArquivo ExecutarGenerica(long idImportacaoEdi, long idArquivoBinario, int codigoUsuario, string parametrosAdicionais)
        {
            var ret = new RetornoProcessamentoArquivo();
            var tipoArquivoEdi = "";
            try
            {
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    importacaoedi importacaoEdi;
                    using (var repoEdi = new importacaoediRepositorio(transacao.getContext()))
                    {
                        importacaoEdi = repoEdi.Get(x => x.id == idImportacaoEdi).FirstOrDefault();
                    }

                    if (importacaoEdi == null)
                    {
                        ret.erroImportacao = $"Error: Estrutura com id {idImportacaoEdi} não encontrada.";
                        ret.situacaoArquivo = SituacaoArquivo.ERRO;
                        return ret;
                    }

                    using (var repoTipo = new editipoRepositorio(transacao.getContext()))
                    {
                        // The type comes from the editipo row matching the structure's grupo,
                        // empresa and codigoeditipo; only the value STX12 changes the flow below.
                        tipoArquivoEdi = repoTipo.Get(x => x.grupo == importacaoEdi.grupo && x.empresa == importacaoEdi.empresa && x.codigo == importacaoEdi.codigoeditipo).FirstOrDefault().tipo;
                    }
                    arquivobinario arquivoBinario;
                    using (var repoArquivo = new arquivobinarioRepositorio(transacao.getContext()))
                    {
                        arquivoBinario = repoArquivo.Get(x => x.id == idArquivoBinario).FirstOrDefault();
                    }

                    if (arquivoBinario == null)
                    {
                        ret.erroImportacao = $"Error: Arquivo com id {idArquivoBinario} não encontrado no banco de dados.";
                        ret.situacaoArquivo = SituacaoArquivo.ERRO;
                        return ret;
                    }

                    DirectoryInfo pasta = null;
                    // Baixados is shared by every call. It is created when missing; otherwise
                    // every file already in it is deleted first, so the loop below normally sees
                    // only the file written in this call.
                    pasta = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Baixados"));
                    if (!pasta.Exists)
                        Directory.CreateDirectory(pasta.FullName);
                    else
                        foreach (var file in pasta.GetFiles())
                            file.Delete();
                    var arquivoNome = arquivoBinario.nomearquivo;
                    // The stored name's extension is replaced by extensao with its dots removed:
                    // nomearquivo notas.txt with extensao .csv gives notas.csv, and extensao csv
                    // gives the same.
                    arquivoNome = $"{Path.GetFileNameWithoutExtension(arquivoNome)}.{arquivoBinario.extensao.Replace(".", "")}";
                    try
                    {
                        Util.Arquivo.gravarArquivo(Path.Combine(pasta.FullName, $"{arquivoNome}"), new MemoryStream(arquivoBinario.conteudoarquivo));
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                        // A write failure gives ERRO. The text uses the inner exception's message
                        // when there is one, otherwise the exception's own message.
                        ret.erroImportacao = "Error: Ao salvar arquivo no caminho: " + pasta.FullName + ". Arquivo: " + arquivoNome + ". " + (ex.InnerException?.ToString() == null ? ex.Message == null ? "" : ex.Message.ToString() : ex.InnerException?.Message.ToString());
                        ret.situacaoArquivo = SituacaoArquivo.ERRO;
                        return ret;
                    }

                    foreach (var file in pasta.GetFiles())
                    {
                        // Each file starts as SUCESSO; the load or import results below overwrite
                        // it.
                        ret.situacaoArquivo = SituacaoArquivo.SUCESSO;
                        ArquivoEdi arquivoEdi = null;
                        try
                        {
                            // Types other than STX12 are parsed by CarregaDadosGenerica into an
                            // ArquivoEdi for the structure. STX12 skips loading and passes the
                            // structure straight to chamaFuncaoImportacao with no imported-file
                            // id; that result becomes ret.
                            if (tipoArquivoEdi != "STX12")
                            {
                                arquivoEdi = new CarregaDadosGenerica(log, EventoWindowsLog, EventoWindowsFonte, file.FullName).CarregaDados(transacao, importacaoEdi.grupo, importacaoEdi.empresa, null, null, importacaoEdi.codigoeditipo, importacaoEdi.id);
                            }
                            else
                            {
                                ret = new ImportacaoEdi(log, EventoWindowsLog, EventoWindowsFonte).chamaFuncaoImportacao(transacao, importacaoEdi, codigoUsuario, null, parametrosAdicionais);
                            }
                        }
                        catch(CarregaDadosException cdEx)
                        {
                            // CarregaDadosException is reported as ALERTA rather than ERRO, using
                            // its inner exception's message when present; any other exception
                            // gives ERRO. Both return at once, after the finally has deleted the
                            // file.
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", cdEx, true, EventoWindowsLog, EventoWindowsFonte);
                            ret.erroImportacao = (cdEx.InnerException == null ? cdEx.Message == null ? "" : cdEx.Message.ToString() : cdEx.InnerException?.Message.ToString());
                            ret.situacaoArquivo = SituacaoArquivo.ALERTA;
                            return ret;
                        }
                        catch (Exception ex)
                        {
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                            ret.erroImportacao = "Error: " + (ex.InnerException?.ToString() == null ? ex.Message == null ? "" : ex.Message.ToString() : ex.InnerException?.Message.ToString());
                            ret.situacaoArquivo = SituacaoArquivo.ERRO;
                            return ret;
                        }
                        finally
                        {
                            // The local copy is deleted after each attempt, whether it succeeded
                            // or not.
                            file.Delete();
                        }

                        // The import stage runs only for types other than STX12, and only after a
                        // successful load; STX12 results were already produced above.
                        if (ret.situacaoArquivo == SituacaoArquivo.SUCESSO && (tipoArquivoEdi != "STX12"))
                        {
                            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", $"Fim da rotina Carrega Dados. Iniciando a importação do arquivo.", null);
                            ImportacaoEdi imprtEdi = new ImportacaoEdi(log, EventoWindowsLog, EventoWindowsFonte);

                            // importa receives the structure's usuarioinclusao, not codigoUsuario;
                            // codigoUsuario is passed only to chamaFuncaoImportacao.
                            ret = imprtEdi.importa(transacao, importacaoEdi.grupo, importacaoEdi.empresa, null, null, null, importacaoEdi.id, (int) importacaoEdi.usuarioinclusao, Repositorio.Entidades.Helpers.Enums.EdiImportacao.TipoImportacao.integracao, file, arquivoEdi);
                            log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", "Fim da Importação do Arquivo" + file.Name + "Situação da Importação: "  + ret.situacaoArquivo.ToString(), null);
                            // When importa reports an error, the post-import function still runs
                            // for the imported file, and its error text is appended on a new line
                            // unless it returns NAO_PROCESSADO; ret keeps importa's status.
                            // Without an error, the function's result replaces ret entirely.
                            if (ret.erroImportacao != null)
                            {
                                var retErro = imprtEdi.chamaFuncaoImportacao(transacao, importacaoEdi, codigoUsuario, arquivoEdi.idArquivoEdiImportado, parametrosAdicionais);
                                if(retErro.situacaoArquivo != SituacaoArquivo.NAO_PROCESSADO)
                                {
                                    ret.erroImportacao += Environment.NewLine + retErro.erroImportacao;
                                }
                            }
                            else
                            {
                                ret = imprtEdi.chamaFuncaoImportacao(transacao, importacaoEdi, codigoUsuario, arquivoEdi.idArquivoEdiImportado, parametrosAdicionais);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Anything not caught above, such as a failed lookup, gives ERRO with a generic
                // message naming this class; the exception details go only to the log.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarGenerica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                ret.erroImportacao = "Erro ao realizar a importação dos dados. Rotina: " + this.ToString();
                ret.situacaoArquivo = SituacaoArquivo.ERRO;
            }
            return ret;
        }
    }
}

/*
 * Runs a background polling loop that, on each pass, calls a remote web service to send pending
 * people, vehicle and boarding-schedule records, and holds a routine that imports XML for one
 * integracaoxmlemitidoterceiro_xml configuration. Each pass opens one Transacao and shares it,
 * along with one LogIncluir, with both send steps. Each send step reads its base URL from the
 * first aboutjetclass row before building a GET endpoint. Every call goes through
 * WebServiceIntegracaoEvnera, which turns HTTP failures and exceptions into a
 * retornoWSIntegracaoEvnera with erro set, and the synchronous callers wait on its task. The
 * import routine checks its URL, token and date settings, delegates the call to ProcessaChamadaWs,
 * and then advances or clears the configured specific date.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        #region XML MultiCTE

        private string cUrlWebServiceAutenticacao;
        private string cUrlWebServiceConsultaDownloadCTe;
        private string cUrlWebServiceConsultaDownloadMDFe;
        private DateTime dtHoraCarregamentoParametro = new DateTime();
        /// <summary>
        /// Read on every loop pass for the enable flag and the sleep time, and by the import
        /// routine for the client timeout, so it has to be assigned before these methods run; a
        /// null value here ends the loop through the outer catch.
        /// </summary>
        public Repositorio.Services.Maintenance.IDEEService ParametroSistema;

        /// <summary>
        /// Entry point for a worker thread: it repeats while bNonStop stays true, doing all work of
        /// one pass inside one Transacao and then sleeping before the next pass.
        /// </summary>
        public void ThreadIntegracaoEvneRa()
        {
            try
            {
                // bNonStop is checked both here and before sleeping, so clearing it stops the loop
                // after the current pass without waiting a full sleep interval.
                while (bNonStop)
                {
                    // The transaction and its logger are created fresh on each pass and disposed
                    // before the sleep, so no database context is held open while the thread is
                    // idle.
                    using (Transacao lTransacao = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir LogClass = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, lTransacao.getContext(), false, false, false, false, false);
                        lTransacao.SetProcedureLog(LogClass.GravaLog);

                        #region Cadastros

                        // Each step has its own try/catch, so an exception while sending
                        // registrations is logged and the boarding-schedule step still runs in the
                        // same pass.
                        try
                        {
                            ProcessarEnvioCadastros(lTransacao, LogClass);
                        }
                        catch (Exception ex)
                        {
                            LogClass.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ThreadIntegracaoEvnera", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                        }

                        #endregion Cadastros

                        #region Programação Embarque

                        try
                        {
                            ProcessarEnvioProgramacaoEmbarque(lTransacao, LogClass);
                        }
                        catch (Exception ex)
                        {
                            LogClass.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ThreadIntegracaoEvnera", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                        }

                        #endregion Programação Embarque
                    }

                    // The flag is checked only after a pass has run, so at least one full pass
                    // happens even when the integration is disabled; once it reads false, the
                    // thread leaves the loop and ends.
                    if (!ParametroSistema.HabilitarIntegracaoCYVELOR)
                        break;

                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoEvneRa));
                }
            }
            catch (Exception ex)
            {
                // Anything escaping the per-step handlers, such as a failure while creating the
                // transaction or the logger, ends the thread and is written to the Windows event
                // log rather than to LogClass.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Looks up the base URL once and then triggers the person and vehicle sends in that order,
        /// both with id 0, so the remote endpoint receives a zero id rather than a specific record
        /// id.
        /// </summary>
        public void ProcessarEnvioCadastros(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            string urlSolreZo = null;

            try
            {
                using (aboutjetclassRepositorio aboutjetclassRepositorio = new aboutjetclassRepositorio(pTransacao.getContext()))
                {
                    // Only the first row returned by GetAll is used; when there are no rows,
                    // urlSolreZo stays null and the empty-URL check below aborts the step.
                    aboutjetclass aboutjetclassEntidade = aboutjetclassRepositorio.GetAll().FirstOrDefault();
                    if (aboutjetclassEntidade != null)
                        urlSolreZo = aboutjetclassEntidade.urlwsimpressao;
                }

                if (string.IsNullOrEmpty(urlSolreZo))
                {
                    string errorMessage = "Processo Abortado! Não foi possível determinar a url do SolreZo";

                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarEnvioCadastros", errorMessage, null, null, null, null, null, null, null, null, null, null, null);
                    return;
                }

                // The URL is known to be non-empty here, so reading its last character cannot go
                // out of range; a base such as "host/ws" becomes "host/ws/" so that the relative
                // service path can be appended directly.
                if (urlSolreZo.Substring(urlSolreZo.Length - 1, 1) != "/")
                    urlSolreZo = urlSolreZo + "/";

                EnvioCadastroPessoa(pTransacao, plog, urlSolreZo, 0);

                EnvioCadastroVeiculo(pTransacao, plog, urlSolreZo, 0);
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvioCadastros", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// Sends pending person registrations and, when the service reports an error, logs its
        /// message as a warning along with the id that was used.
        /// </summary>
        private void EnvioCadastroPessoa(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, string pUrlWS, long pIdPendenteEnvio)
        {
            retornoWSIntegracaoEvnera retornoWSEnviarCadastro = EnviarCadastrosPendente(pIdPendenteEnvio, pUrlWS, plog);
            if (retornoWSEnviarCadastro.erro)
            {
                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".EnvioCadastroPessoa", retornoWSEnviarCadastro.mensagem, null, null, null, null, null, null, null, null, pIdPendenteEnvio, null, null);
                return;
            }
        }

        /// <summary>
        /// With base "host/ws/" and id 0, the endpoint becomes
        /// "host/ws/IntegracaoEvneRa.svc/EnviarCadastro/0".
        /// </summary>
        private retornoWSIntegracaoEvnera EnviarCadastrosPendente(long pIdIntegracao, string pUrlSolreZo, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            string vUrlWSCompleta = pUrlSolreZo + "IntegracaoEvneRa.svc/EnviarCadastro/" + pIdIntegracao.ToString();

            var result = WebServiceIntegracaoEvnera(vUrlWSCompleta, plog);
            // Spins on IsCompleted until the asynchronous call finishes, so the calling thread
            // stays blocked for the whole HTTP round trip, up to the five-minute client timeout.
            do
            {

            } while (!result.IsCompleted);

            return result.Result;
        }

        /// <summary>
        /// Same flow as EnvioCadastroPessoa, but it targets the vehicle endpoint and uses its own
        /// method name in the warning.
        /// </summary>
        private void EnvioCadastroVeiculo(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, string pUrlWS, long pIdPendenteEnvio)
        {
            retornoWSIntegracaoEvnera retornoWSEnviarCadastro = EnviarCadastrosVeiculosPendente(pIdPendenteEnvio, pUrlWS, plog);
            if (retornoWSEnviarCadastro.erro)
            {
                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".EnvioCadastroVeiculo", retornoWSEnviarCadastro.mensagem, null, null, null, null, null, null, null, null, pIdPendenteEnvio, null, null);
                return;
            }
        }

        /// <summary>
        /// With base "host/ws/" and id 0, the endpoint becomes
        /// "host/ws/IntegracaoEvneRa.svc/EnviarVeiculo/0".
        /// </summary>
        private retornoWSIntegracaoEvnera EnviarCadastrosVeiculosPendente(long pIdIntegracao, string pUrlSolreZo, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            string vUrlWSCompleta = $"{pUrlSolreZo}IntegracaoEvneRa.svc/EnviarVeiculo/{pIdIntegracao.ToString()}";

            var result = WebServiceIntegracaoEvnera(vUrlWSCompleta, plog);
            do
            {

            } while (!result.IsCompleted);

            return result.Result;
        }

        /// <summary>
        /// Sends each pending boarding schedule by its own IdIntegracao and, after every attempt,
        /// increments that record's transmission attempt counter.
        /// </summary>
        public void ProcessarEnvioProgramacaoEmbarque(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            List<fnc_integracao_evnera_programacaoembarque_pendente_envio> listaPendenteEnvio = null;
            string urlSolreZo = null;

            try
            {
                using (fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao = new fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao(pTransacao.getContext()))
                {
                    // The pending list is read before the URL check, so when the URL is missing
                    // the list is fetched and then dropped without any item being sent.
                    listaPendenteEnvio = fnc_integracao_evnera_programacaoembarque_pendente_envioFuncao.Executar();
                }

                using (aboutjetclassRepositorio aboutjetclassRepositorio = new aboutjetclassRepositorio(pTransacao.getContext()))
                {
                    aboutjetclass aboutjetclassEntidade = aboutjetclassRepositorio.GetAll().FirstOrDefault();
                    if (aboutjetclassEntidade != null)
                        urlSolreZo = aboutjetclassEntidade.urlwsimpressao;
                }

                if (string.IsNullOrEmpty(urlSolreZo))
                {
                    string errorMessage = "Processo Abortado! Não foi possível determinar a url do SolreZo";

                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarEnvioProgramacaoEmbarque", errorMessage, null, null, null, null, null, null, null, null, null, null, null);
                    return;
                }

                if (urlSolreZo.Substring(urlSolreZo.Length - 1, 1) != "/")
                    urlSolreZo = urlSolreZo + "/";

                foreach (fnc_integracao_evnera_programacaoembarque_pendente_envio entidade in listaPendenteEnvio)
                {
                    // Each item has its own try/catch, so one failing record is logged with its
                    // IdIntegracao and the loop moves on to the next one.
                    try
                    {
                        retornoWSIntegracaoEvnera retornoWSEnviarProgramação = EnviarProgramacaoPendente(entidade.IdIntegracao, urlSolreZo, plog);
                        // An error returned by the service is only logged; the code continues to
                        // the counter update below, so failed sends are also counted.
                        if (retornoWSEnviarProgramação.erro)
                        {
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarEnvioProgramacaoEmbarque.EnviarProgramacaoPendente", retornoWSEnviarProgramação.mensagem, null, null, null, null, null, null, null, null, entidade.IdIntegracao, null, null);
                        }
                        using (integracaoevnera_programacaoembarqueRepositorio intprogemb = new integracaoevnera_programacaoembarqueRepositorio(pTransacao.getContext()))
                        {
                            // Find uses the same IdIntegracao that was sent; if it returns null,
                            // the property access throws, and the inner catch logs it against that
                            // id.
                            integracaoevnera_programacaoembarque vcteRegistroAtual = intprogemb.Find(entidade.IdIntegracao);
                            // Saved right away, item by item, so the counters of items already
                            // processed are stored even if a later item fails.
                            vcteRegistroAtual.qtdtentativatransmissao = vcteRegistroAtual.qtdtentativatransmissao + 1;
                            intprogemb.Atualizar(vcteRegistroAtual);
                            intprogemb.SaveAll();
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvioProgramacaoEmbarque.EnviarProgramacaoPendente", null, null, null, null, null, null, null, null, null, entidade.IdIntegracao, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnvioProgramacaoEmbarque", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// With base "host/ws/" and id 42, the endpoint becomes
        /// "host/ws/IntegracaoEvneRa.svc/EnviarProgramacaoEmbarque/42".
        /// </summary>
        private retornoWSIntegracaoEvnera EnviarProgramacaoPendente(long pIdIntegracao, string pUrlSolreZo, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            string vUrlWSCompleta = pUrlSolreZo + "IntegracaoEvneRa.svc/EnviarProgramacaoEmbarque/" + pIdIntegracao.ToString();

            var result = WebServiceIntegracaoEvnera(vUrlWSCompleta, plog);
            do
            {

            } while (!result.IsCompleted);

            return result.Result;
        }

        /// <summary>
        /// Issues a GET to the full URL and never throws to its caller: success sets erro to false
        /// and stores the response body in jsonRetorno, while a non-success status or any exception
        /// sets erro and a text in mensagem.
        /// </summary>
        public async Task<retornoWSIntegracaoEvnera> WebServiceIntegracaoEvnera(string pUrlWSCompleta, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            retornoWSIntegracaoEvnera retornoWS = new retornoWSIntegracaoEvnera();

            try
            {
                // A new HttpClient is created and disposed for every call, so no connection or
                // timeout setting carries over from one request to the next.
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(300000); //-> tempo de timeout para retornar a resposta --> 5 minutos
                    HttpResponseMessage response = null;
                    var culture = new CultureInfo("pt-BR");

                    using (var requestMessage = new HttpRequestMessage(HttpMethod.Get, pUrlWSCompleta))
                    {
                        response = await client.SendAsync(requestMessage);

                        using (response)
                        {
                            // A non-success status is logged here and also returned; the callers
                            // then log the same message again under their own method name.
                            if (!response.IsSuccessStatusCode)
                            {
                                retornoWS.erro = true;
                                retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service IntegracaoEvneRa - status code: {0}, ReasonPhrase: {1}, RequestMessage: {2}.",
                                                                    response.StatusCode, response.ReasonPhrase, response.RequestMessage);

                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".WebServiceSolreZo", retornoWS.mensagem, null, null, null, null, null, null, null, null, null, null, null);
                                return retornoWS;
                            }

                            retornoWS.erro = false;
                            // mensagem is left unset on success, so callers must test erro rather
                            // than check mensagem for content.
                            retornoWS.jsonRetorno = await response.Content.ReadAsStringAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a request cancelled by the timeout, are not logged here;
                // their message, inner exception and stack trace are packed into mensagem for the
                // caller to log.
                string message = ex.Message == null ? "" : ex.Message.ToString();
                string menssageIn = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retornoWS.erro = true;
                retornoWS.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", message, menssageIn, stackTrace);
            }

            return retornoWS;
        }

        /// <summary>
        /// Imports XML documents for one configuration row: it picks the production or homologation
        /// URL, requires a token, resolves the filial, works out the import date and calls
        /// ProcessaChamadaWs, whose boolean result controls the date bookkeeping in finally.
        /// </summary>
        private void ProcessarImportacaoMULTICTE_ImportarXMLCTe_Versao2(Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml, Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            string errorMessage = "";
            string UrlWSCompleta = "";
            bool importacaoConcluida = false;

            try
            {
                //Ambiente
                if (pIntegXmlEmitxml.ambienteemissao == 1)
                    UrlWSCompleta = pIntegXmlEmitxml.urlwebserviceproducao;
                else
                    UrlWSCompleta = pIntegXmlEmitxml.urlwebservicehomologacao;

                // This check, like the token check below, returns before importacaoConcluida can
                // become true, so the finally block makes no change to the stored date.
                if (string.IsNullOrEmpty(UrlWSCompleta))
                {
                    errorMessage = $"URL do webservice não definida.";

                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", errorMessage, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                    return;
                }

                //Autorizacao
                if (string.IsNullOrEmpty(pIntegXmlEmitxml.senha))
                {
                    errorMessage = $"Token não definido.";

                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", errorMessage, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                    return;
                }

                #region Filial

                filial lFilial = null;
                using (filialRepositorio lfilialRepositorio = new filialRepositorio(pTransacao.getContext()))
                {
                    // The filial is looked up by the group, company and branch keys of the
                    // configuration row and may be null; it is passed on unchecked.
                    lFilial = lfilialRepositorio.Find(pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial);
                }

                #endregion Filial

                #region Data Especifica Importacao

                string dataImportacao = "";
                var culture = new CultureInfo("pt-BR");

                // A value of 1 means the date stored in the row is imported; any other value uses
                // today's date, formatted as two-digit day and month followed by the four-digit
                // year.
                if (pIntegXmlEmitxml.consultardataespecifica == 1)
                {
                    if (pIntegXmlEmitxml.dtdataespecifica == null)
                    {
                        errorMessage = $"Data específica para importação não definida.";
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", errorMessage, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                        return;
                    }

                    dataImportacao = pIntegXmlEmitxml.dtdataespecifica.Value.ToString("dd/MM/yyyy", culture);
                }
                else
                    dataImportacao = DateTime.Now.ToString("dd/MM/yyyy", culture);

                #endregion Data Especifica Importacao

                #region Processamento

                // The regex removes a trailing "/definitions?singlewsdl" in any letter case, so
                // "x/Servico.svc/definitions?singlewsdl" is passed as "x/Servico.svc"; URLs
                // without that suffix are passed unchanged.
                importacaoConcluida = ProcessaChamadaWs(pIntegXmlEmitxml, pTransacao, plog, Regex.Replace(UrlWSCompleta, @"([/]definitions[?]singlewsdl)", "", RegexOptions.IgnoreCase), ParametroSistema.TimeOutClientWebService, dataImportacao, pIntegXmlEmitxml.senha, lFilial, 0);

                #endregion Processamento
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
            finally
            {
                // Runs after a successful import even when an exception was logged after it, and
                // only in specific-date mode; it reloads the row by id so that the update starts
                // from the stored values.
                if (pIntegXmlEmitxml.consultardataespecifica == 1 && importacaoConcluida)
                {
                    using (integracaoxmlemitidoterceiro_xmlRepositorio integracaoxmlemitidoterceiro_xmlRepositorio = new integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                    {
                        int idx = pIntegXmlEmitxml.id;
                        integracaoxmlemitidoterceiro_xml integracaoxmlemitidoterceiro_xmlEntidade = integracaoxmlemitidoterceiro_xmlRepositorio.Find(idx);

                        if (integracaoxmlemitidoterceiro_xmlEntidade != null)
                        {
                            if (integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica != null)
                            {
                                // A stored date earlier than today moves forward one day, so
                                // successive runs import one day at a time; once the date reaches
                                // today or later, the mode is switched to 2 and the date is
                                // cleared, which sends the next run back to today's date.
                                if (integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica < DateTime.Today)
                                {
                                    errorMessage = $"Data específica incrementada: {integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica.Value.AddDays(1).ToString("dd/MM/yyyy")}.";
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", errorMessage, null, null, integracaoxmlemitidoterceiro_xmlEntidade.grupo, integracaoxmlemitidoterceiro_xmlEntidade.empresa, integracaoxmlemitidoterceiro_xmlEntidade.filial, null, null, null, null, null, null, null, integracaoxmlemitidoterceiro_xmlEntidade.id);

                                    integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica = integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica.Value.AddDays(1);
                                }
                                else
                                {
                                    errorMessage = $"Data específica desmarcada.";
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", errorMessage, null, null, integracaoxmlemitidoterceiro_xmlEntidade.grupo, integracaoxmlemitidoterceiro_xmlEntidade.empresa, integracaoxmlemitidoterceiro_xmlEntidade.filial, null, null, null, null, null, null, null, integracaoxmlemitidoterceiro_xmlEntidade.id);

                                    integracaoxmlemitidoterceiro_xmlEntidade.consultardataespecifica = 2;
                                    integracaoxmlemitidoterceiro_xmlEntidade.dtdataespecifica = null;
                                }

                                // Only the two date-control columns are written, so any other
                                // changes made to the reloaded entity are not saved by this
                                // update.
                                integracaoxmlemitidoterceiro_xmlRepositorio.Atualizar(integracaoxmlemitidoterceiro_xmlEntidade, new string[] { "consultardataespecifica", "dtdataespecifica" });
                                integracaoxmlemitidoterceiro_xmlRepositorio.SaveAll();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Runs the TaltaRix service's background loops and text-template helpers. replaceQuery and
 * trocarParametrosEmail scan text for "{? PARAM name}" markers. The first swaps each marker for an
 * SQL parameter name, and the second swaps it for a value from an email-queue occurrence record,
 * then fills "{? QUERY key}" markers from a row dictionary. Each Executar... method is a
 * long-running loop. Every pass opens a Transacao, attaches a LogIncluir to it, does one unit of
 * work and sleeps, until the shared bNonStop flag becomes false. ProcessarLatromiLogins derives
 * the LCP Manager base URL, fetches the current day's user sessions over REST, hands each one to a
 * database function, and then runs a session-processing function.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.TaltaRix;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using static Repositorio.Services.TaltaRix.Definitions;
using static Repositorio.Util.RestCliente;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Troca os parametros dos dados que estao na variavel pTextoAlteracao
        /// Parametros - {? PARAM }
        /// </summary>
        /// <param name="pTextoAlteracao">TExto com paramentros a alterar</param>
        /// <returns></returns>
        public string replaceQuery(string pTextoAlteracao)
        {
            // Keeps the input as it was, so the marker list comes from the original text while
            // pTextoAlteracao is rewritten inside the loop.
            string strDadoOriginal = pTextoAlteracao;
            string strDadoParam = string.Empty;
            // Each item is the text between "{? PARAM " and the next "}", which is the bare
            // parameter name; for example "x = {? PARAM ocorrencia}" yields "ocorrencia".
            IEnumerable<string> lstParams = strDadoOriginal.GetSubStrings("{? PARAM ", "}");
            foreach (var strParamAlterar in lstParams)
            {
                // Builds the SQL parameter name by prefixing "@p", so "ocorrencia" becomes
                // "@pocorrencia".
                strDadoParam = "@p" + strParamAlterar;

                // Only the names listed below are replaced, and a marker with any other name stays
                // in the text unchanged. String.Replace swaps every occurrence, so the first hit
                // on a repeated name rewrites them all and later hits change nothing.
                switch (strParamAlterar)
                {
                    case ("tipodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM tipodocumentoorigem}", strDadoParam);
                        break;
                    case ("grupodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM grupodocumentoorigem}", strDadoParam);
                        break;
                    case ("empresadocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM empresadocumentoorigem}", strDadoParam);
                        break;
                    case ("filialdocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialdocumentoorigem}", strDadoParam);
                        break;
                    case ("unidadedocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidadedocumentoorigem}", strDadoParam);
                        break;
                    case ("cnpjcpfcodigoemissordocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM cnpjcpfcodigoemissordocumentoorigem}", strDadoParam);
                        break;
                    case ("dtemissaodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM dtemissaodocumentoorigem}", strDadoParam);
                        break;
                    case ("diferenciadornumerodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM diferenciadornumerodocumentoorigem}", strDadoParam);
                        break;
                    case ("seriedocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM seriedocumentoorigem}", strDadoParam);
                        break;
                    case ("numerosequenciadocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numerosequenciadocumentoorigem}", strDadoParam);
                        break;
                    case ("filialdigitadodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialdigitadodocumentoorigem}", strDadoParam);
                        break;
                    case ("unidadedigitadodocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidadedigitadodocumentoorigem}", strDadoParam);
                        break;
                    case ("sequenciadocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM sequenciadocumentoorigem}", strDadoParam);
                        break;
                    case ("grupomanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM grupomanifesto}", strDadoParam);
                        break;
                    case ("empresamanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM empresamanifesto}", strDadoParam);
                        break;
                    case ("filialmanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialmanifesto}", strDadoParam);
                        break;
                    case ("unidademanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidademanifesto}", strDadoParam);
                        break;
                    case ("diferenciadornumeromanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM diferenciadornumeromanifesto}", strDadoParam);
                        break;
                    case ("seriemanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM seriemanifesto}", strDadoParam);
                        break;
                    case ("numerosequenciamanifesto"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numerosequenciamanifesto}", strDadoParam);
                        break;
                    case ("ocorrencia"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM ocorrencia}", strDadoParam);
                        break;
                    case ("numeronotafiscaldocumentoorigem"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numeronotafiscaldocumentoorigem}", strDadoParam);
                        break;
                    // The date marker also becomes a plain parameter name here ("@pdtocorrencia"),
                    // with none of the date formatting that trocarParametrosEmail applies.
                    case ("dtocorrencia"):
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM dtocorrencia}", strDadoParam);
                        break;
                }
            }
            // Text without markers comes back unchanged.
            return pTextoAlteracao;
        }

        /// <summary>
        /// Troca os parametros dos dados que estao na variavel pTextoAlteracao
        /// Utilizando classe tipada ocorrencia filaemail
        /// Parametros - {? PARAM }
        /// </summary>
        /// <param name="pTextoAlteracao">TExto com paramentros a alterar</param>
        /// <returns></returns>
        public string trocarParametrosEmail(string pTextoAlteracao, ocorrencia_filaemail pOcorFilaEmail, IDictionary<string, object> pLinha)
        {
            // Marker names are collected the same way as in replaceQuery. pOcorFilaEmail is only
            // dereferenced when a recognised name appears, so a template without known PARAM
            // markers never touches it.
            IEnumerable<string> lstParams = pTextoAlteracao.GetSubStrings("{? PARAM ", "}");
            foreach (var strParamAlterar in lstParams)
            {
                // A recognised name is replaced by the ToString() of the same-named property of
                // pOcorFilaEmail, so formatting follows that property's type and the current
                // culture. Unrecognised names stay as literal markers.
                switch (strParamAlterar)
                {
                    case "tipodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM tipodocumentoorigem}", pOcorFilaEmail.tipodocumentoorigem.ToString());
                        break;
                    case "grupodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM grupodocumentoorigem}", pOcorFilaEmail.grupodocumentoorigem.ToString());
                        break;
                    case "empresadocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM empresadocumentoorigem}", pOcorFilaEmail.empresadocumentoorigem.ToString());
                        break;
                    case "filialdocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialdocumentoorigem}", pOcorFilaEmail.filialdocumentoorigem.ToString());
                        break;
                    case "unidadedocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidadedocumentoorigem}", pOcorFilaEmail.unidadedocumentoorigem.ToString());
                        break;
                    case "cnpjcpfcodigoemissordocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM cnpjcpfcodigoemissordocumentoorigem}", pOcorFilaEmail.cnpjcpfcodigoemissordocumentoorigem.ToString());
                        break;
                    case "dtemissaodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM dtemissaodocumentoorigem}", pOcorFilaEmail.dtemissaodocumentoorigem.ToString());
                        break;
                    case "diferenciadornumerodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM diferenciadornumerodocumentoorigem}", pOcorFilaEmail.diferenciadornumerodocumentoorigem.ToString());
                        break;
                    case "seriedocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM seriedocumentoorigem}", pOcorFilaEmail.seriedocumentoorigem.ToString());
                        break;
                    case "numerosequenciadocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numerosequenciadocumentoorigem}", pOcorFilaEmail.numerosequenciadocumentoorigem.ToString());
                        break;
                    case "filialdigitadodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialdigitadodocumentoorigem}", pOcorFilaEmail.filialdigitadodocumentoorigem.ToString());
                        break;
                    case "unidadedigitadodocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidadedigitadodocumentoorigem}", pOcorFilaEmail.unidadedigitadodocumentoorigem.ToString());
                        break;
                    case "sequenciadocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM sequenciadocumentoorigem}", pOcorFilaEmail.sequenciadocumentoorigem.ToString());
                        break;
                    case "grupomanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM grupomanifesto}", pOcorFilaEmail.grupomanifesto.ToString());
                        break;
                    case "empresamanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM empresamanifesto}", pOcorFilaEmail.empresamanifesto.ToString());
                        break;
                    case "filialmanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM filialmanifesto}", pOcorFilaEmail.filialmanifesto.ToString());
                        break;
                    case "unidademanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM unidademanifesto}", pOcorFilaEmail.unidademanifesto.ToString());
                        break;
                    case "diferenciadornumeromanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM diferenciadornumeromanifesto}", pOcorFilaEmail.diferenciadornumeromanifesto.ToString());
                        break;
                    case "seriemanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM seriemanifesto}", pOcorFilaEmail.seriemanifesto.ToString());
                        break;
                    case "numerosequenciamanifesto":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numerosequenciamanifesto}", pOcorFilaEmail.numerosequenciamanifesto.ToString());
                        break;
                    case "ocorrencia":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM ocorrencia}", pOcorFilaEmail.ocorrencia.ToString());
                        break;
                    case "numeronotafiscaldocumentoorigem":
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM numeronotafiscaldocumentoorigem}", pOcorFilaEmail.numeronotafiscaldocumentoorigem.ToString());
                        break;
                    case "dtocorrencia":
                        // The date is the only value given a fixed format, dd/MM/yyyy. A null date
                        // becomes an empty string instead of being formatted.
                        pTextoAlteracao = pTextoAlteracao.Replace("{? PARAM dtocorrencia}", pOcorFilaEmail.dtocorrencia.HasValue ? pOcorFilaEmail.dtocorrencia.Value.ToString("dd/MM/yyyy") : "");
                        break;
                }
            }

            // QUERY markers are filled after PARAM markers, matching the whole key: key "nome"
            // replaces "{? QUERY nome}", and a null value becomes an empty string. pLinha must not
            // be null, because foreach over null throws. Keys with no matching marker have no
            // effect.
            foreach (var param in pLinha)
            {
                pTextoAlteracao = pTextoAlteracao.Replace("{? QUERY " + param.Key + "}",
                    param.Value?.ToString() ?? string.Empty);
            }
            // Markers of either kind whose names matched nothing remain in the returned text.
            return pTextoAlteracao;
        }

        /// <summary>
        /// Pega os links que estao contidos na mensagem
        /// </summary>
        /// <param name="txt">Texto para pegar os links</param>
        /// <returns></returns>
        protected List<string> getLink(string txt)
        {
            Regex rxLinks = new Regex(@"http://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?",
  RegexOptions.IgnoreCase);

            // Find matches.
            MatchCollection matchesLinks = rxLinks.Matches(txt);

            List<string> lstLinks = new List<string>();

            // Report on each match.
            foreach (Match match in matchesLinks)
            {
                // Each entry is the whole input text with this one URL, and every other occurrence
                // of the same URL, wrapped in an anchor tag. Two links in the text give two full
                // copies, each with a different link wrapped, and text with no links gives an
                // empty list.
                lstLinks.Add(txt.Replace(match.Value, "<a href='" + match.Value + "'>" + match.Value + "</a>"));
            }
            return lstLinks;
        }


        #region Procedimento - ExecutarProcedimentoProcessarImportacao

        /// <summary>
        /// Procedimento que gera ocorrência: Processar Importacao
        /// </summary>
        public void ExecutarProcedimentoProcessarImportacao()
        {
            // The try wraps the whole loop, so any exception escaping a pass ends this procedure
            // after being written to the Windows event log. Nothing here restarts it.
            try
            {
                // bNonStop is shared state, checked before each pass and again before sleeping.
                // Clearing it elsewhere stops the loop at the next check.
                while (bNonStop)
                {
                    // Each pass gets a new Transacao. The LogIncluir built on its context is
                    // registered through SetProcedureLog, so the transaction logs through
                    // plog.GravaLog.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // Each pass prunes finished worker threads from
                        // ControleExecucaoThreadProcessarImportacao and logs every removal.
                        RemoveThreadListaProcessarImportacao(plog);

                        var dtDataProcessar = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                    }

                    // Sleeping is skipped once a stop has been requested, so shutdown goes
                    // straight to the cleanup below.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, 1));
                }

                // Calls the pruner without a log. Because bNonStop is false at this point, the
                // pruner joins every still-running tracked thread before removing it, so this
                // method returns only after those threads finish.
                if (!bNonStop)
                    RemoveThreadListaProcessarImportacao(null);
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Called once per pass with a log and once at shutdown with null, which is why every log
        /// call uses the null-conditional operator.
        /// </summary>
        private void RemoveThreadListaProcessarImportacao(LogIncluir plog)
        {
            try
            {
                // Iterates a ToList() snapshot, so items can be removed from the underlying
                // collection without invalidating the enumerator.
                foreach
                (var item in ControleExecucaoThreadProcessarImportacao.ToList())
                {
                    // Dead threads are always removed and logged as "REMOVIDO". Live threads are
                    // kept during normal running and are only removed when stopping, after Join.
                    if (!item.thrd.IsAlive)
                    {
                        plog?.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "RemoveThreadListaProcessarImportacao", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        ControleExecucaoThreadProcessarImportacao.Remove(item);
                    }
                    else if (!bNonStop)
                    {
                        // Join has no timeout, so shutdown blocks for as long as the thread keeps
                        // running.
                        item.thrd.Join();
                        ControleExecucaoThreadProcessarImportacao.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error ends the pruning pass. When plog is null, as at shutdown, the error is
                // not recorded anywhere.
                plog?.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, "RemoveThreadListaProcessarImportacao", excessao: ex, evento: EventoWindowsLog, fonte: EventoWindowsFonte);
            }
        }

        #endregion
        #region Procedimento - ExecutarProcedimentoProcessarIntegrarCadastroGlobus

        /// <summary>
        /// Uses the same structure as the import loop: a transaction and a log per pass, and any
        /// exception ends the loop through the event-log catch.
        /// </summary>
        public void ExecutarProcedimentoProcessarIntegrarCadastroGlobus()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // One integration pass runs inside this pass's transaction and writes to
                        // its log.
                        ProcessarIntegrarCadastroGlobus(pTransacao, plog);

                        // When the ProcessarIntegrarCadastroGlobus parameter is off, the loop
                        // exits after this single pass. The using block still disposes the
                        // transaction on break.
                        if (!ParametroSistema.ProcessarIntegrarCadastroGlobus)
                            break;
                    }
                    // The TimeSpan arguments are hours, minutes and seconds, so the pause is
                    // TempoPadraoProcessamentoCadastroGlobus minutes; a setting of 10 waits 10
                    // minutes.
                    if (bNonStop)
                        Thread.Sleep(new TimeSpan(0, ParametroSistema.TempoPadraoProcessamentoCadastroGlobus, 0));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        #endregion

        #region Procedimento - ExecutarProcedimentoProcessarLatromiLogins

        public void ExecutarProcedimentoProcessarLatromiLogins()
        {
            try
            {
                // The TimeSpan in the sleep below turns this into a 5-minute pause between passes.
                const int intervaloMinutos = 5; // a cada 5 minutos executa este processo
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // Settings come from the first aboutjetclass row, and its repository is
                        // disposed right after the read.
                        aboutjetclass about = null;
                        using (var aboutRepositorio = new aboutjetclassRepositorio(pTransacao.getContext()))
                            about = aboutRepositorio.GetAll().FirstOrDefault();

                        // A missing row, an empty URL or an empty integration key skips the work
                        // for this pass without logging. The loop still sleeps and tries again.
                        if (about != null && !string.IsNullOrEmpty(about.lcpmanager_url) && !string.IsNullOrEmpty(about.lcpmanager_integrationkey))
                        {
                            ProcessarLatromiLogins(pTransacao, plog, about);
                        }

                        // As in the Globus loop, the parameter being off means a single pass and
                        // then exit.
                        if (!ParametroSistema.ProcessarLatromiLogins)
                            break;
                    }

                    if (bNonStop)
                        Thread.Sleep(new TimeSpan(0, intervaloMinutos, 0));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Expects pAbout and its lcpmanager_url to be non-null, which the calling loop checks.
        /// Failures are logged through plog and never rethrown, so the caller's loop keeps going.
        /// </summary>
        public void ProcessarLatromiLogins(Transacao pTransacao, LogIncluir plog, aboutjetclass pAbout)
        {
            try
            {
                //Latromi LCP Manager é instalado em qualquer diretório sob um URL. 
                //Por exemplo, se instalado em "root" ficaria como:  https://servidor.example/web
                //Se instalado em algum diretório, ficaria assim: https://servidor.example/lcpmanager/web
                //No banco de dados (tabela ABOUTJETCLASS) está para gravar no campo lcpmanager_url em uma das duas formas:
                //exemplo de diretório -> https://servidor.example/lcpmanager/web
                //exemplo "root" -> https://servidor.example 
                //Esta regex irá capturar somente o https://servidor.example + algum diretório ou /web

                //captura no lcpmanager_url => https://servidor.example/web
                //captura no lcpmanager_url => https://servidor.example/lcpmanager/web
                //captura no lcpmanager_url => https://servidor.example/latromimanager/web
                Regex rx = new Regex(@"^.*?[/]web(?=/|$)", RegexOptions.IgnoreCase);
                var match = rx.Match(pAbout.lcpmanager_url.TrimEnd('/') + "/web");
                // Returns without logging when nothing matches; for example, a line break in the
                // URL stops "." from reaching "/web".
                if (!match.Success)
                    return;

                // start and end are both today's date as yyyyMMdd, so each call asks only for the
                // current day's sessions; app=2 is sent as is.
                var rc = new RestCliente(match.Value + $"/api/user-sessions?start={System.DateTime.Now.ToString("yyyyMMdd")}&end={System.DateTime.Now.ToString("yyyyMMdd")}&app=2", HttpVerb.GET, "application/json");
                rc.adicionaParametro(new RestParametro() { tipo = TipoParametro.HEADER, nome = "X-Latromi-IntegrationKey", valor = pAbout.lcpmanager_integrationkey });// integration key
                // The request goes through HttpClient with the security protocol forced to TLS
                // 1.2.
                RestRetorno ret = rc.MakeRequest(TipoClient.HttpClient, false, SecurityProtocolType.Tls12);
                // A null result is treated as no response and is logged in the else branch at the
                // end.
                if (ret != null)
                {
                    // On a non-success status the error text in descricaoRetorno is logged and
                    // nothing is processed.
                    if (ret.situacao != SituacaoRetorno.SUCESSO)
                    {
                        var mensagem = string.Format("Processo Abortado! Erro: {0}", ret.descricaoRetorno);
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarLatromiLogins", mensagem, null);
                    }
                    else
                    {
                        // An empty body on success means there is nothing to import, and the
                        // session processing below is skipped too.
                        if (!string.IsNullOrEmpty(ret.descricaoRetorno))
                        {
                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                            // The body must be a JSON array of retUserSessions. Malformed JSON
                            // makes JavaScriptSerializer throw, which lands in the catch at the
                            // end.
                            var retApi = serializer.Deserialize<List<Repositorio.Entidades.TaltaRix.ProcessarLatromiLogins.retUserSessions>>(ret.descricaoRetorno);
                            if (retApi != null && retApi.Count > 0)
                            {
                                // chama a rotina de importação de logins
                                using (var processarLogins = new fnc_usuario_processar_loginFuncao(pTransacao.getContext()))
                                {
                                    foreach (var login in retApi)
                                    {
                                        // Each session is serialized back into its own JSON
                                        // string, so the database function receives one session
                                        // per call.
                                        var loginRetorno = serializer.Serialize(login);

                                        fnc_usuario_processar_login vr = processarLogins.Executar(loginRetorno);
                                        // A failure on one session is logged and the loop moves on
                                        // to the next session, despite the "Abortado" wording of
                                        // the message.
                                        if (vr.erro)
                                        {
                                            var mensagem = string.Format("Processo Abortado! Erro: {0}", vr.mensagem);
                                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarLatromiLogins", mensagem, null);
                                        }
                                    }
                                }

                                // processa as sessões expiradas
                                using (var processarSessoes = new fnc_usuario_processar_sessaoFuncao(pTransacao.getContext()))
                                {
                                    // Runs once, after all logins, with the current time, and only
                                    // when the API returned at least one session.
                                    fnc_usuario_processar_sessao vr = processarSessoes.Executar(DateTime.Now);
                                    if (vr.erro)
                                    {
                                        var mensagem = string.Format("Processo Abortado! Erro: {0}", vr.mensagem);
                                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarLatromiLogins", mensagem, null);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    var mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarLatromiLogins", mensagem, null);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged together with the event-log name and source and is not
                // rethrown, so the polling loop continues to its next pass.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarLatromiLogins  ", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        #endregion
    }
}

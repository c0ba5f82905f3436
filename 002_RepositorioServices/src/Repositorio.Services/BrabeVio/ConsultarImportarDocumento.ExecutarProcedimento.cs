/*
 * Runs a recurring scheduler pass and starts background import and integration jobs. Each call to
 * ExecutarProcedimento loads the system parameters, or reloads them once their refresh interval
 * has passed, and prunes finished threads from the shared ControleExecucaoThread list. It then
 * starts one thread for each job key that has no entry in that list. An entry is identified by its
 * processo and controle strings, so a key can get a new thread only after RemoveThreadLista has
 * taken its old entry out. HBSIS jobs get one thread per active configuration record, and
 * ThreadHBSIS sends each record to CTe import, MDFe import or both.
 */
namespace Repositorio.Services.BrabeVio
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using Repositorio.DAL.Contexto;
    using Repositorio.DAL.Funcoes;
    using System.Diagnostics;
    using System.Threading;
    using Repositorio.Services.Maintenance;
    using static Repositorio.Services.Maintenance.Enums;
    using Repositorio.Services.Extensoes;
    using Repositorio.Util;
    using System.Xml.Serialization;
    using Repositorio.DAL.Repositorios;
    using System.Windows.Forms;
    using Repositorio.DAL.AcessoDadosExterno;
    using Repositorio.Entidades.Repositorios;
    using System.Net.Http;

    public partial class ConsultarImportarDocumento
    {

        /// <summary>
        /// Builds a SOAP 1.1 request for BuscarMDFesPorPeriodo, with the token in the header and
        /// the date range and paging window in the body. Dates arrive as already formatted strings,
        /// so the caller decides their format. pInicioPaginacao is the start offset and
        /// pLimitePaginacao the page size, which defaults to 50, so a second page would be inicio
        /// 50, limite 50.
        /// </summary>
        private static System.Xml.XmlDocument CreateSoapEnvelope_MDFE(string pToken, string pDataInicial, string pDataFinal, int pInicioPaginacao, int pLimitePaginacao = 50)
        {

            #region Body Service

            System.Xml.XmlDocument soapEnvelop = new System.Xml.XmlDocument();
            // Arguments go into the markup through String.Format without XML escaping, so a token
            // or date containing < or & makes LoadXml throw XmlException. The literal braces of
            // the template are only placeholders {0}–{4}, so no brace escaping is needed.
            soapEnvelop.LoadXml(String.Format(@"<soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsi=""http://www.w3.org/1999/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/1999/XMLSchema"">
                                                            <soap:Header>
                                                                <Token xmlns=""Token"">{0}</Token>
                                                            </soap:Header>
                                                            <soap:Body>
                                                                <BuscarMDFesPorPeriodo xmlns=""http://tempuri.org/"">
                                                                    <dataInicial>{1}</dataInicial>
                                                                    <dataFinal>{2}</dataFinal>
                                                                    <tipoDocumentoRetorno>XML</tipoDocumentoRetorno>
                                                                    <inicio>{3}</inicio>
                                                                    <limite>{4}</limite>
                                                                </BuscarMDFesPorPeriodo>
                                                            </soap:Body>
                                                        </soap:Envelope>", pToken, pDataInicial, pDataFinal, pInicioPaginacao, pLimitePaginacao));

            #endregion

            return soapEnvelop;
        }

        /// <summary>
        /// One scheduler tick. Each tick runs under its own Transacao, and any exception that
        /// escapes the inner blocks ends up in the Windows event log instead of reaching the
        /// caller.
        /// </summary>
        public void ExecutarProcedimento()
        {
            try
            {


                // This transaction serves parameter loading, logging and the HBSIS record query.
                // ThreadHBSIS opens its own Transacao rather than sharing this one.
                using (Transacao transacao = new Transacao())
                {
                    LogIncluir log = null;

                    #region Carrega parametros do sistema

                    // A failure while loading parameters is logged here and does not stop the
                    // thread-launch sections below.
                    try
                    {
                        log = new LogIncluir(enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                        // Registers the log's GravaLog callback with the transaction, so procedure
                        // calls made through this context are logged.
                        transacao.SetProcedureLog(log.GravaLog);

                        // On the first tick the parameters are built from the database and the
                        // load time is stamped. On later ticks the else branch decides whether
                        // they have gone stale.
                        if (this.ParametroSistema == null)
                        {
                            this.ParametroSistema = new Maintenance.IDEEService(EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                            this.dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            CultureInfo provider = new CultureInfo("pt-BR");
                            // For example, if TempoPadraoParametrosRecarregar is 15 and the
                            // parameters were loaded at 10:00, a tick at 10:14 keeps them and a
                            // tick at 10:15 or later reloads them and resets the timestamp to now.
                            if (DateTime.Now - this.dtHoraCarregamentoParametro >= new TimeSpan(0, Convert.ToInt32(this.ParametroSistema.TempoPadraoParametrosRecarregar), 0))
                            {
                                this.ParametroSistema.CarregarParametros(transacao.getContext());
                                this.dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }

                        // Runs on every tick in which parameter loading succeeded, passing the
                        // service code taken from the parameters just loaded.
                        new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(transacao.getContext()).Executar(ParametroSistema.CodigoServico);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    #endregion

                    #region Verifica as Threads que não estão sendo utilizadas

                    // Pruning has to happen before the launch sections: a finished thread still in
                    // the list would block its key, so the job would never restart.
                    RemoveThreadLista(log);

                    #endregion

                    #region Executa thread HBSIS
                    using (integracaoxmlemitidoterceiro_xmlRepositorio integracaoxmlemitidoterceiro_xmlRepositorio = new integracaoxmlemitidoterceiro_xmlRepositorio(transacao.getContext()))
                    {
                        string cGefu = "";
                        // Only records whose tipointegracao is HB_BHS and whose ativo flag is set
                        // are taken. ToList materializes the query before any thread starts.
                        foreach (Entidades.Repositorios.integracaoxmlemitidoterceiro_xml integxmlemitxml in integracaoxmlemitidoterceiro_xmlRepositorio.Get(x => x.tipointegracao == (int)enuTipoIntegracaoXMLEmitidoTerceiro.HB_BHS && x.ativo == (int)enuAtivo.ativo).ToList())
                        {
                            // The record id, as a string, is the controle key, so two active
                            // records get two independent HBSIS threads.
                            cGefu = string.Format("{0}", integxmlemitxml.id);
                            // Skips records whose id already has an HBSIS entry, which keeps one
                            // tracked thread per record.
                            if (ControleExecucaoThread.Where(x => x.processo == "HBSIS" && x.controle == cGefu).FirstOrDefault() == null)
                            {
                                ControleEmissao controleEmissaoThread = new ControleEmissao();
                                controleEmissaoThread.processo = "HBSIS";
                                controleEmissaoThread.controle = cGefu;
                                controleEmissaoThread.dtexecucao = DateTime.Now;
                                // Since C# 5 the foreach variable is fresh on each iteration, so
                                // every lambda captures its own record.
                                controleEmissaoThread.thrd = new Thread(() => ThreadHBSIS(integxmlemitxml));
                                controleEmissaoThread.thrd.Start();
                                // The entry is added only after Start succeeds. If Start throws,
                                // the outer catch logs the error and the key stays free for the
                                // next tick.
                                ControleExecucaoThread.Add(controleEmissaoThread);

                                // Debug trace pairing with the REMOVIDO entry written when the
                                // thread is pruned.
                                log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                            }
                        }
                    }
                    #endregion

                    #region Executa thread MULTICTE

                    // The remaining jobs use a single fixed key, with processo equal to controle,
                    // so at most one tracked thread exists for each.
                    if (ControleExecucaoThread.Where(x => x.processo == "MULTICTE" && x.controle == "MULTICTE").FirstOrDefault() == null)
                    {
                        ControleEmissao controleEmissaoThread = new ControleEmissao();
                        controleEmissaoThread.processo = "MULTICTE";
                        controleEmissaoThread.controle = "MULTICTE";
                        controleEmissaoThread.dtexecucao = DateTime.Now;
                        controleEmissaoThread.thrd = new Thread(() => ThreadMULTICTE());
                        controleEmissaoThread.thrd.Start();
                        ControleExecucaoThread.Add(controleEmissaoThread);

                        log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);

                    }

                    #endregion

                    #region Executa thread IMPORTARDOCUMENTOEMITIDOTERCEIRO

                    if (ControleExecucaoThread.Where(x => x.processo == "IMPORTARCTEEMITIDOTERCEIRO" && x.controle == "IMPORTARCTEEMITIDOTERCEIRO").FirstOrDefault() == null)
                    {
                        ControleEmissao controleEmissaoThread = new ControleEmissao();
                        controleEmissaoThread.processo = "IMPORTARCTEEMITIDOTERCEIRO";
                        controleEmissaoThread.controle = "IMPORTARCTEEMITIDOTERCEIRO";
                        controleEmissaoThread.dtexecucao = DateTime.Now;
                        // Starts the import with all four numeric arguments as zero.
                        controleEmissaoThread.thrd = new Thread(() => ThreadImportarDocumentoEletronicoEmitido(0, 0, 0, 0));
                        controleEmissaoThread.thrd.Start();
                        ControleExecucaoThread.Add(controleEmissaoThread);

                        log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);

                    }

                    #endregion

                    #region Executa thread INTEGRACAOVBLOG

                    // When a flag is off, no new thread is started for that job. A thread already
                    // running keeps its list entry until it ends and is pruned.
                    if (ParametroSistema.HabilitarIntegracaoVBLOG)
                    {
                        // The key string checked here has to match the one assigned below
                        // character for character. Otherwise the duplicate check would never find
                        // the entry and every tick would start another thread.
                        if (ControleExecucaoThread.Where(x => x.processo == "INTERGRACAOVBLOG" && x.controle == "INTERGRACAOVBLOG").FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissaoThread = new ControleEmissao();
                            controleEmissaoThread.processo = "INTERGRACAOVBLOG";
                            controleEmissaoThread.controle = "INTERGRACAOVBLOG";
                            controleEmissaoThread.dtexecucao = DateTime.Now;
                            controleEmissaoThread.thrd = new Thread(() => ThreadIntegracaoVBLOG(0, 0, 0, 0));
                            controleEmissaoThread.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissaoThread);

                            log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                        }
                    }

                    #endregion

                    #region Executa thread de integração com o Medicina de Segurança Senior

                    // Same gating pattern as above, driven by
                    // HabilitarIntegracaoMedicinaSegurancaSenior.
                    if (ParametroSistema.HabilitarIntegracaoMedicinaSegurancaSenior)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "INTERGRACAOSENIOR" && x.controle == "INTERGRACAOSENIOR").FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissaoThread = new ControleEmissao();
                            controleEmissaoThread.processo = "INTERGRACAOSENIOR";
                            controleEmissaoThread.controle = "INTERGRACAOSENIOR";
                            controleEmissaoThread.dtexecucao = DateTime.Now;
                            controleEmissaoThread.thrd = new Thread(() => ThreadIntegracaoMedSegSenior(0, 0, 0, 0));
                            controleEmissaoThread.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissaoThread);

                            log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                        }
                    }

                    #endregion

                    #region Executa thread INTEGRACAOCYVELOR

                    // Same pattern, driven by HabilitarIntegracaoCYVELOR. ThreadIntegracaoCYVELOR
                    // takes no arguments.
                    if (ParametroSistema.HabilitarIntegracaoCYVELOR)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "INTERGRACAOCYVELOR" && x.controle == "INTERGRACAOCYVELOR").FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissaoThread = new ControleEmissao();
                            controleEmissaoThread.processo = "INTERGRACAOCYVELOR";
                            controleEmissaoThread.controle = "INTERGRACAOCYVELOR";
                            controleEmissaoThread.dtexecucao = DateTime.Now;
                            controleEmissaoThread.thrd = new Thread(() => ThreadIntegracaoCYVELOR());
                            controleEmissaoThread.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissaoThread);

                            log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                        }
                    }

                    #endregion

                    #region Executa thread INTEGRACAOEVNERA

                    // Same pattern, driven by HabilitarIntegracaoEvneRa, with key
                    // INTEGRACAOEVNERA.
                    if (ParametroSistema.HabilitarIntegracaoEvneRa)
                    {
                        if (ControleExecucaoThread.Where(x => x.processo == "INTEGRACAOEVNERA" && x.controle == "INTEGRACAOEVNERA").FirstOrDefault() == null)
                        {
                            ControleEmissao controleEmissaoThread = new ControleEmissao();
                            controleEmissaoThread.processo = "INTEGRACAOEVNERA";
                            controleEmissaoThread.controle = "INTEGRACAOEVNERA";
                            controleEmissaoThread.dtexecucao = DateTime.Now;
                            controleEmissaoThread.thrd = new Thread(() => ThreadIntegracaoEvneRa());
                            controleEmissaoThread.thrd.Start();
                            ControleExecucaoThread.Add(controleEmissaoThread);

                            log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                        }
                    }

                    #endregion

                }
            }
            catch (Exception hEx)
            {
                // Last-resort handler for the tick. It writes the exception to the configured
                // Windows event log and source.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, hEx);
            }
        }

        #region ProcessarAvas

        /// <summary>
        /// Converts a number of minutes into a TimeSpan, for example 30 into 00:30:00. If
        /// construction throws, the error is written to the Windows event log and a zero-length
        /// TimeSpan is returned.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int TempoMinuto)
        {
            TimeSpan tempoPadrao = new TimeSpan();
            try
            {
                tempoPadrao = new TimeSpan(0, TempoMinuto, 0);
            }
            catch (Exception er)
            {
                #region Grava Eventos Windows
                // Each part of the exception falls back to an empty string when absent, so the
                // message format never receives null.
                String Message = er.Message == null ? "" : er.Message.ToString();
                String InnerException = er.InnerException == null ? "" : er.InnerException.ToString();
                String StackTrace = er.StackTrace == null ? "" : er.StackTrace.ToString();

                EventoWindows.GravarEvento("ZaldeTor", "BuscaTempoPadrao", String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);
                #endregion
            }
            return tempoPadrao;

        }

        #endregion


        #region ThreadBusiness

        /// <summary>
        /// Walks the tracked threads and removes those that have ended. When bNonStop is false, it
        /// also removes entries whose threads are still alive. plog may be null, in which case
        /// nothing is logged.
        /// </summary>
        public void RemoveThreadLista(LogIncluir plog)
        {
            try
            {
                // Iterates a snapshot because entries are removed from ControleExecucaoThread
                // inside the loop. Removing while enumerating the live list would throw
                // InvalidOperationException.
                foreach (ControleEmissao controleEmissaoThread in ControleExecucaoThread.ToList())
                {
                    // A dead thread's entry is dropped, freeing its processo/controle key so the
                    // next ExecutarProcedimento tick can start a fresh thread for it.
                    if (!controleEmissaoThread.thrd.IsAlive)
                    {
                        if (plog != null) plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", controleEmissaoThread.processo, controleEmissaoThread.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null);
                        ControleExecucaoThread.Remove(controleEmissaoThread);
                    }
                    else if (bNonStop == false)
                    {
                        // In this branch only threads currently in WaitSleepJoin get Abort. A live
                        // thread in any other state is removed from the list but keeps running
                        // untracked.
                        if (controleEmissaoThread.thrd.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                            controleEmissaoThread.thrd.Abort();
                        ControleExecucaoThread.Remove(controleEmissaoThread);
                    }

                }


            }
            catch (Exception er)
            {
                // Errors during pruning are logged and swallowed, so ExecutarProcedimento goes on
                // to the launch sections with whatever entries remain.
                if (plog != null) plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, er, EventoWindowsLog, EventoWindowsFonte);
            }

        }



        /// <summary>
        /// Thread body for one HBSIS configuration record. It opens its own transaction and log,
        /// then runs the CTe and/or MDFe import according to the record's importarxml value.
        /// </summary>
        private void ThreadHBSIS(Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml)
        {
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    LogIncluir log = new LogIncluir(enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                    transacao.SetProcedureLog(log.GravaLog);

                    #region CTE
                    // With importarxml set to CTE_E_MDFE, both blocks run in order, CTe first and
                    // then MDFe, sharing the same transaction and log. With CTE or MDFE alone,
                    // only the matching block runs.
                    if (pIntegxmlemitxml.importarxml == (int)enuImportarXML.CTE || pIntegxmlemitxml.importarxml == (int)enuImportarXML.CTE_E_MDFE)
                    {
                        ProcessarImportacaoHBSIS_CTe(pIntegxmlemitxml, transacao, log);
                    }
                    #endregion

                    #region MDFE
                    if (pIntegxmlemitxml.importarxml == (int)enuImportarXML.MDFE || pIntegxmlemitxml.importarxml == (int)enuImportarXML.CTE_E_MDFE)
                    {
                        ProcessarImportacaoHBSIS_MDFe(pIntegxmlemitxml, transacao, log);
                    }
                    #endregion
                }
            }
            catch (Exception er)
            {
                // Exceptions end the thread after being written to the event log. Once the thread
                // is dead, RemoveThreadLista prunes its entry on a later tick, allowing a restart.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, er);
            }
        }

        #endregion

    }
}

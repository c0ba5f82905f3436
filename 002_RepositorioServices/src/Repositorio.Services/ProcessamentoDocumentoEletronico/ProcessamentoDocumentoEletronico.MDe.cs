/*
 * Runs the background loop for the recipient-manifestation (MDe) events and the related event
 * types polled with it. ExecutarProcedimentoMDe repeats while bNonStop is set. Each pass fetches
 * pending registered events from the repository, groups them by group, company and branch, and
 * starts one worker thread per group and process label. ControleExecucaoThreadMDe records the
 * running workers, so a branch never gets a second worker for the same label while one is listed.
 * Each worker opens its own Transacao and log, loads the company configuration, and sends its
 * events one at a time through Transmitir. RemoveThreadListaNFe prunes the separate NFe control
 * list in the same way.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Maintenance;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Repositorios.Base;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using static Repositorio.Util.EventoWindows;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region THREADS DE EXECUÇÃO

        #region --> NFe

        /// <summary>
        /// Prunes ControleExecucaoThreadNFe: finished threads are removed and logged as "REMOVIDO".
        /// Once bNonStop is false, live threads are also joined, so the caller blocks until each
        /// one ends and the list is left empty.
        /// </summary>
        private void RemoveThreadListaNFe(LogIncluir plog)
        {
            try
            {
                // Iterates over a ToList copy so that removing entries from the shared list does
                // not break the enumeration.
                foreach (var item in ControleExecucaoThreadNFe.ToList())
                {
                    if (!item.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadNFe", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null);

                        ControleExecucaoThreadNFe.Remove(item);
                    }
                    else if (!bNonStop)
                    {
                        // Only reached while stopping; Join waits for the worker to end so the
                        // entry is not dropped while it is still running.
                        item.thrd.Join();
                        ControleExecucaoThreadNFe.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // A null plog is accepted throughout, so failures are silent when no log is
                // supplied.
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadNFe", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        #region --> MDe
        #region --> ExecutarProcedimentoMDe
        /// <summary>
        /// Dispatcher loop. It creates one Transacao and LogIncluir per pass, queries five event
        /// categories and spawns workers, then sleeps for the configured interval. Any exception
        /// escapes the while loop, so the loop ends and the error is written only to the Windows
        /// event log.
        /// </summary>
        public void ExecutarProcedimentoMDe()
        {

            // Holds the "grupo.empresa.filial" key of the group being dispatched. For example,
            // grupo 1, empresa 2, filial 3 gives "1.2.3".
            var cGefu = "";
            // Starts at the current time, so the download query first runs on a pass at least five
            // minutes after the method starts, not on the first pass.
            DateTime dtultimadatamde = DateTime.Now;
            try
            {
                while (bNonStop)
                {
                    using (Transacao ctx = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, ctx.getContext());
                        ctx.SetProcedureLog(plog.GravaLog);

                        // Called at the start of every pass with this pass's log, before the
                        // duplicate checks below read ControleExecucaoThreadMDe.
                        RemoveThreadListaMDe(plog);

                        using (documentoeletronicoeventoregistradoRepositorio actxNFe_MDe = new documentoeletronicoeventoregistradoRepositorio(ctx.getContext()))
                        {
                            // The cut-off date for events handed to BuscarEventoAutomatico. With
                            // DiaAnteriorProcessarDocumento = 3 it is now minus three days.
                            DateTime dtValidade = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorProcessarDocumento * -1);

                            // Query events of type Consulta_NFe_MDe that are waiting for a Sefaz
                            // request. Later queries reuse the same operation and cut-off and
                            // change only the event type.
                            var docElet_Evento = actxNFe_MDe.BuscarEventoAutomatico((int)enuEvento.Consulta_NFe_MDe, 0, 0, (int)enuOperacaoEventoRegistrado.SolicitarSefaz, ParametroSistema.TipoInclusaoNFe_EventoMDE, dtValidade).ToList();
                            if (docElet_Evento.Count() > 0)
                            {
                                // The same grouping pattern is repeated for every category. Each
                                // distinct (grupo, empresa, filial) becomes one item, and detalhe
                                // holds that branch's events, which go to a single worker.
                                foreach (var item in docElet_Evento.GroupBy(x => new { x.grupodocumento, x.empresadocumento, x.filialdocumento }).Select(y => new { Grupo = y.Key.grupodocumento, Empresa = y.Key.empresadocumento, Filial = y.Key.filialdocumento, detalhe = y }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // Checks for a duplicate worker by both key and process label,
                                    // so the same branch can run "MDE" and "DESACORDOPRESTSERV"
                                    // workers at the same time but not two "MDE" workers.
                                    if (ControleExecucaoThreadMDe.Where(x => x.controle == cGefu && x.processo == "MDE").FirstOrDefault() == null)
                                    {
                                        ControleEmissao tskem = new ControleEmissao();
                                        tskem.processo = "MDE";
                                        tskem.controle = cGefu;
                                        tskem.dtexecucao = DateTime.Now;
                                        // The delegate captures this iteration's item, so each
                                        // thread receives its own branch and event list. The list
                                        // is materialized inside the thread from the grouping over
                                        // the already-loaded query result.
                                        tskem.thrd = new Thread(delegate () { ThreadNFE_EventoMDE(item.Grupo, item.Empresa, item.Filial, item.detalhe.ToList()); });
                                        // The thread is started before it is added to the control
                                        // list; the dispatcher does not wait for it.
                                        tskem.thrd.Start();
                                        ControleExecucaoThreadMDe.Add(tskem);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDe", tskem.processo, tskem.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null);
                                    }
                                }
                            }

                            //DESCONHECIMENTO DE OPERAÇÃO (210220)
                            docElet_Evento = actxNFe_MDe.BuscarEventoAutomatico((int)enuEvento.Desco_Operacao_MDe, 0, 0, (int)enuOperacaoEventoRegistrado.SolicitarSefaz, ParametroSistema.TipoInclusaoNFe_EventoMDE, dtValidade).ToList();
                            if (docElet_Evento.Count() > 0)
                            {
                                foreach (var item in docElet_Evento.GroupBy(x => new { x.grupodocumento, x.empresadocumento, x.filialdocumento }).Select(y => new { Grupo = y.Key.grupodocumento, Empresa = y.Key.empresadocumento, Filial = y.Key.filialdocumento, detalhe = y }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // Uses the label "DESACORDOPRESTSERV" for the disagreement
                                    // events. The worker body is the same ThreadNFE_EventoMDE, and
                                    // only the control label differs.
                                    if (ControleExecucaoThreadMDe.Where(x => x.controle == cGefu && x.processo == "DESACORDOPRESTSERV").FirstOrDefault() == null)
                                    {
                                        ControleEmissao tskem = new ControleEmissao();
                                        tskem.processo = "DESACORDOPRESTSERV";
                                        tskem.controle = cGefu;
                                        tskem.dtexecucao = DateTime.Now;
                                        tskem.thrd = new Thread(delegate () { ThreadNFE_EventoMDE(item.Grupo, item.Empresa, item.Filial, item.detalhe.ToList()); });
                                        tskem.thrd.Start();
                                        ControleExecucaoThreadMDe.Add(tskem);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDe", tskem.processo, tskem.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null);
                                    }
                                }
                            }

                            //AVISO DE RECEBIMENTO(270000)
                            docElet_Evento = actxNFe_MDe.BuscarEventoAutomatico((int)enuEvento.Aviso_Recebimento, 0, 0, (int)enuOperacaoEventoRegistrado.SolicitarSefaz, ParametroSistema.TipoInclusaoNFe_EventoMDE, dtValidade).ToList();
                            if (docElet_Evento.Count() > 0)
                            {
                                foreach (var item in docElet_Evento.GroupBy(x => new { x.grupodocumento, x.empresadocumento, x.filialdocumento }).Select(y => new { Grupo = y.Key.grupodocumento, Empresa = y.Key.empresadocumento, Filial = y.Key.filialdocumento, detalhe = y }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // Aviso_Recebimento events are tracked under the label
                                    // "CTECOMPROVANTEENTREGA".
                                    if (ControleExecucaoThreadMDe.Where(x => x.controle == cGefu && x.processo == "CTECOMPROVANTEENTREGA").FirstOrDefault() == null)
                                    {
                                        ControleEmissao tskem = new ControleEmissao();
                                        tskem.processo = "CTECOMPROVANTEENTREGA";
                                        tskem.controle = cGefu;
                                        tskem.dtexecucao = DateTime.Now;
                                        tskem.thrd = new Thread(delegate () { ThreadNFE_EventoMDE(item.Grupo, item.Empresa, item.Filial, item.detalhe.ToList()); });
                                        tskem.thrd.Start();
                                        ControleExecucaoThreadMDe.Add(tskem);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDe", tskem.processo, tskem.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null);
                                    }
                                }
                            }

                            //DOWNLOAD MDE por Amostragem (<=300)
                            if (DateTime.Now - dtultimadatamde >= new TimeSpan(0, 5, 0))
                            {
                                // Resets the timer before querying, so the five minutes count from
                                // the start of this attempt even if the query throws.
                                dtultimadatamde = DateTime.Now;

                                // Same event type as the first query but with the Download
                                // operation, tracked separately under "MDE_DOWNLOAD" so a branch
                                // can have a send worker and a download worker at once.
                                docElet_Evento = actxNFe_MDe.BuscarEventoAutomatico((int)enuEvento.Consulta_NFe_MDe, 0, 0, (int)enuOperacaoEventoRegistrado.Download, ParametroSistema.TipoInclusaoNFe_EventoMDE, dtValidade).ToList();
                                if (docElet_Evento.Count() > 0)
                                {
                                    foreach (var item in docElet_Evento.GroupBy(x => new { x.grupodocumento, x.empresadocumento, x.filialdocumento }).Select(y => new { Grupo = y.Key.grupodocumento, Empresa = y.Key.empresadocumento, Filial = y.Key.filialdocumento, detalhe = y }))
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                        if (ControleExecucaoThreadMDe.Where(x => x.controle == cGefu && x.processo == "MDE_DOWNLOAD").FirstOrDefault() == null)
                                        {
                                            ControleEmissao tskem = new ControleEmissao();
                                            tskem.processo = "MDE_DOWNLOAD";
                                            tskem.controle = cGefu;
                                            tskem.dtexecucao = DateTime.Now;
                                            tskem.thrd = new Thread(delegate () { ThreadNFE_EventoMDE(item.Grupo, item.Empresa, item.Filial, item.detalhe.ToList()); });
                                            tskem.thrd.Start();
                                            ControleExecucaoThreadMDe.Add(tskem);

                                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDe", tskem.processo, tskem.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null);
                                        }
                                    }
                                }

                            }

                            //CF-e => DOWNLOAD MDE por Amostragem (<=300)
                            docElet_Evento = actxNFe_MDe.BuscarEventoAutomatico((int)enuEvento.Consulta_MFe_MDe, 0, 0, (int)enuOperacaoEventoRegistrado.SolicitarSefaz, ParametroSistema.TipoInclusaoNFe_EventoMDE, dtValidade).ToList();
                            if (docElet_Evento.Count() > 0)
                            {
                                foreach (var item in docElet_Evento.GroupBy(x => new { x.grupodocumento, x.empresadocumento, x.filialdocumento }).Select(y => new { Grupo = y.Key.grupodocumento, Empresa = y.Key.empresadocumento, Filial = y.Key.filialdocumento, detalhe = y }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // Consulta_MFe_MDe events are tracked under the label "MDFE".
                                    if (ControleExecucaoThreadMDe.Where(x => x.controle == cGefu && x.processo == "MDFE").FirstOrDefault() == null)
                                    {
                                        ControleEmissao tskem = new ControleEmissao();
                                        tskem.processo = "MDFE";
                                        tskem.controle = cGefu;
                                        tskem.dtexecucao = DateTime.Now;
                                        tskem.thrd = new Thread(delegate () { ThreadNFE_EventoMDE(item.Grupo, item.Empresa, item.Filial, item.detalhe.ToList()); });
                                        tskem.thrd.Start();
                                        ControleExecucaoThreadMDe.Add(tskem);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDe", tskem.processo, tskem.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null);
                                    }
                                }
                            }
                        }
                    }

                    // Checked after every pass: when the parameter is off, the loop stops after
                    // one pass even while bNonStop is true. In that case the final cleanup call
                    // below is skipped.
                    if (!ParametroSistema.processarNFe_EventoMDE)
                        break;

                    // Skips the sleep when a stop was requested during the pass, so shutdown does
                    // not wait a full interval.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoNFe_EventoMDE));
                }

                // On shutdown, passes null because the pass's log and transaction are already
                // disposed; this is where the remaining MDe workers are dealt with.
                if (!bNonStop)
                    RemoveThreadListaMDe(null);
            }
            catch (Exception ex)
            {
                GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        #endregion

        #region --> ThreadProcessarNFe_EventoMDE
        /// <summary>
        /// Thread entry point. It opens a Transacao owned by this thread, because the dispatcher's
        /// context is disposed at the end of its pass while the worker may still be running. Any
        /// exception goes to the Windows event log and ends only this worker.
        /// </summary>
        private void ThreadNFE_EventoMDE(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicoeventoregistrado> pMDe)
        {
            try
            {
                using (Transacao ctx = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, ctx.getContext());
                    ctx.SetProcedureLog(plog.GravaLog);

                    ProcessarNFe_EventoMDE(pGrupo, pEmpresa, pFilial, pMDe, ctx, plog);
                }
            }
            catch (Exception ex)
            {
                GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        #endregion

        #region --> ProcessarNFe_EventoMDE
        /// <summary>
        /// Public so it can run with a caller-supplied transaction and log. Configuration is looked
        /// up by grupo and empresa only, so every branch of a company shares one configuration.
        /// Events are sent in list order, and an exception from any one of them skips the rest of
        /// the batch; the error is logged once for the whole batch.
        /// </summary>
        public void ProcessarNFe_EventoMDE(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicoeventoregistrado> pMDe, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                Transmitir transmitir = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);

                empresa_configuracao empresaCfg = null;
                using (empresa_configuracaoRepositorio actxEmpConfig = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                    empresaCfg = actxEmpConfig.Find(pGrupo, pEmpresa);

                // Without a configuration, nothing in pMDe is sent; a warning is logged and the
                // events stay in their current state for a later pass to pick up.
                if (empresaCfg == null)
                {
                    string cDetalhe = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pGrupo, pEmpresa);

                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNFe_EventoMDE", cDetalhe, null);
                    return;
                }

                // Each event is handed to processarEventoRegistrado with the shared transaction
                // and log. No per-event try/catch exists here, so one failure stops the loop.
                foreach (var item in pMDe) //ENVIAR EVENTOS
                    transmitir.processarEventoRegistrado(item, empresaCfg, pTransacao, plog);
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNFe_EventoMDE", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}

/*
 * Runs the CTe (document type 6) processing of ProcessamentoDocumentoEletronico.
 * ExecutarProcedimentoCTe loops while bNonStop is set. Each pass reads conhecimento rows inside a
 * day window, groups them by grupo, empresa and filial, and starts one ThreadCTE for each key that
 * has no entry in the shared ControleExecucaoThreadCTe list. RemoveThreadListaCTe drops finished
 * threads from that list and, during shutdown, joins the live ones. Each thread owns its Transacao
 * and LogIncluir and calls ProcessarCTE, which works in a fixed order: sync lot documents flagged
 * in sincronizarsefaz, send pending lots, keep building and sending lots from a database function,
 * then handle returns of sent lots. RegistraQtdDeTentativasAverbacao and
 * ThreadCTE_AguardandoProcessamento are separate helpers for insurance retry counts and a second
 * polling loop.
 */
#region Using
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
#endregion

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region Processamento Av.Seguros
        /// <summary>
        /// Adds one to the stored transmission attempt counter of an averbacaoseguro row, and only
        /// when pErro is true. The row is re-read through the caller's transaction context, so
        /// pAverbseg itself is not changed.
        /// </summary>
        private void RegistraQtdDeTentativasAverbacao(bool pErro, Transacao pTransacao, LogIncluir plog,
                                                      averbacaoseguro pAverbseg)
        {
            if (pErro)
            {
                averbacaoseguro averb = new averbacaoseguro();
                try
                {
                    using (averbacaoseguroRepositorio avRepo = new averbacaoseguroRepositorio(pTransacao.getContext()))
                    {
                        // The key is passed in the order empresa, grupo, sequencia, and it has to
                        // match the key order that the repository's Find expects. When no row
                        // matches, averb is null and nothing is written.
                        averb = avRepo.Find(new object[] { pAverbseg.empresa, pAverbseg.grupo, pAverbseg.sequencia });
                        if (averb != null)
                        {
                            // A counter at 2 becomes 3. Only this column is marked for update, and
                            // it is saved at once.
                            averb.qtdtentativatransmissao = averb.qtdtentativatransmissao + 1;
                            avRepo.Atualizar(averb, "qtdtentativatransmissao");
                            avRepo.SaveAll();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while counting is logged as a warning with service code 146 and
                    // swallowed, so the caller carries on.
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarAverbacao.VerificarCodigoEnvioAnterior", "", null,
                                   codigoservico: 146, grupo: pAverbseg.grupo, empresa: pAverbseg.empresa, sequencia: pAverbseg.sequencia,
                                   ex: ex, eventoLog: EventoWindowsLog, eventoFonte: EventoWindowsFonte);
                }
            }
        }
        #endregion

        /// <summary>
        /// Verifica se existem novas thread pendentes a serem criadas
        /// Processar CTe
        /// </summary>
        public void ExecutarProcedimentoCTe()
        {
            // Holds the key of the branch being checked. For example, grupo 1, empresa 20 and
            // filial 3 give "1.20.3", which is the key of a running thread in
            // ControleExecucaoThreadCTe.
            string cGefu = "";
            try
            {
                // Each pass uses a fresh Transacao and logger. The loop ends when bNonStop is
                // cleared, or after a single pass when CTe processing is switched off or
                // processarCTe200 is set.
                while (bNonStop)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog,
                                                        EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(plog.GravaLog);

                        //Limpar a lista de thread.
                        RemoveThreadListaCTe(plog);

                        using (conhecimentoRepositorio conhecimentoRepo = new conhecimentoRepositorio(transacao.getContext()))
                        {
                            // The window starts DiaAnteriorProcessarDocumento days before now.
                            // With 5, only rows included in the last five days, counted from the
                            // current time of day, are read.
                            DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                            List<conhecimento> lstConhecientos;
                            // When only specific inclusion types are processed, the configured
                            // TipoInclusaoCTe list filters the query. Otherwise a null list is
                            // passed, and it is cast to List<int> to select that overload.
                            if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                                lstConhecientos = conhecimentoRepo.BuscarCTePorTipoInclusao(ParametroSistema.TipoInclusaoCTe, dtInclusaoFiltro);
                            else
                                lstConhecientos = conhecimentoRepo.BuscarCTePorTipoInclusao((List<int>)null, dtInclusaoFiltro);

                            if (lstConhecientos.Count() > 0)
                            {
                                // Grouping gives one unit of work per branch. The thread started
                                // for it receives only the three keys and runs its own queries.
                                var gruposConhecimentos = lstConhecientos.GroupBy(x => new { x.grupo, x.empresa, x.filial })
                                              .Select(y => new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, y });
                                foreach (var itemConhecimentos in gruposConhecimentos)
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", itemConhecimentos.Grupo, itemConhecimentos.Empresa, itemConhecimentos.Filial);

                                    // A thread is started only when no entry with this key is in
                                    // the list. A branch whose earlier thread is still alive is
                                    // skipped on this pass, because finished entries were pruned
                                    // at the start of the pass.
                                    if (ControleExecucaoThreadCTe.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        var objControleEmissao = new ControleEmissao();
                                        objControleEmissao.processo = "CTE";
                                        objControleEmissao.controle = cGefu;
                                        objControleEmissao.dtexecucao = DateTime.Now;
                                        // The lambda captures itemConhecimentos. C# foreach gives
                                        // a new variable on each iteration, so each thread gets
                                        // its own grupo, empresa and filial.
                                        objControleEmissao.thrd = new Thread(() => ThreadCTE(
                                                                                    itemConhecimentos.Grupo, itemConhecimentos.Empresa, itemConhecimentos.Filial));
                                        objControleEmissao.thrd.Start();

                                        // Recording the entry under its key makes later passes
                                        // skip this branch until its thread finishes and is
                                        // pruned.
                                        ControleExecucaoThreadCTe.Add(objControleEmissao);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTe",
                                                objControleEmissao.processo, objControleEmissao.controle, log: "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // When the loop breaks here, bNonStop is still true. The threads already
                    // started keep running and are not joined, because the join below only happens
                    // once a stop was requested.
                    if (!ParametroSistema.processarCTe || ParametroSistema.processarCTe200)
                        break;

                    // Waits for the interval that BuscaTempoPadrao derives from
                    // TempoPadraoProcessamento and TipoIntervaloProcessamento. The wait is skipped
                    // if a stop was requested during the pass.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // Called without a logger during shutdown, RemoveThreadListaCTe joins every thread
                // still alive. This method therefore returns only after all tracked CTe threads
                // have ended.
                if (!bNonStop)
                    RemoveThreadListaCTe();
            }
            catch (Exception ex)
            {
                // Any exception ends the dispatch loop and is written to the Windows event log.
                // Nothing is restarted from here.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null,
                                                    System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Inicialização da thread CTe
        /// </summary>
        public void ThreadCTE(int pGrupo, int pEmpresa, int pFilial)
        {
            // This is the thread's entry point. The thread owns its Transacao and logger, separate
            // from the dispatcher's, and the transaction is disposed when ProcessarCTE returns.
            // The catch keeps exceptions from escaping the thread.
            try
            {
                using (Transacao tranLocal = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte,
                                                     tranLocal.getContext(), false, false, false, false, false);
                    tranLocal.SetProcedureLog(plog.GravaLog);

                    ProcessarCTE(pGrupo, pEmpresa, pFilial, tranLocal, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null,
                                                    System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Processar CTe
        /// </summary>
        public void ProcessarCTE(int pGrupo, int pEmpresa, int pFilial, Transacao pTransacao, LogIncluir plog)
        {
            string log;

            try
            {
                // One Transmitir, built from the system parameters and both web service URLs, is
                // shared by every step of this call.
                Transmitir objTransmitirCTe = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);
                // Uses the same day window as the dispatcher, recomputed when this thread runs.
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                empresa_configuracao empresaConfiguracaoParamEnvio = null;
                using (empresa_configuracaoRepositorio invoiceRepo = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                {
                    // The configuration is keyed by grupo and empresa only, so all filiais of a
                    // company share it.
                    empresaConfiguracaoParamEnvio = invoiceRepo.Find(new object[] { pGrupo, pEmpresa });
                }

                // Without a configuration the branch is not processed at all: a warning is logged
                // and the method returns.
                if (empresaConfiguracaoParamEnvio == null)
                {
                    log = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.",
                                         pGrupo, pEmpresa);
                    // The 6 passed to GravarLog matches the tipodocumento 6 used by every query in
                    // this method.
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarCTE", log, null, 6, pGrupo, pEmpresa, pFilial);
                    return;
                }

                log = string.Format("Processar Lote Sincronizar, Grupo: {0}, Empresa: {1}, Filial: {2}.",
                                    pGrupo, pEmpresa, pFilial);
                plog.GravarLog(enuTipoLog.Starter, ToString() + ".ProcessarCTE", log, null, 6, pGrupo, pEmpresa, pFilial);

                /////////////////Sincronizar Lotes/////////////////////////////////////////////////
                using (documentoeletronicolote_documentoRepositorio docRepo = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
                {
                    List<documentoeletronicolote_documento> lstDocs = null;
                    // Selects lot documents to sync: situacao 1, sincronizarsefaz 1, type 6, this
                    // branch and inside the window, ordered by filial and then unidade. The other
                    // path filters by inclusion type through a repository query.
                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        lstDocs = docRepo.BuscarLoteDocumentoTipoInclusaoSincronizar(6, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoCTe, dtInclusaoFiltro).ToList();
                    else
                        lstDocs = docRepo.Get(x =>
                                        x.situacao == 1 && x.sincronizarsefaz == 1 && x.tipodocumento == 6 &&
                                        x.grupo == pGrupo && x.empresa == pEmpresa && x.filialdocumento == pFilial &&
                                        x.dtinc >= dtInclusaoFiltro)
                                        .OrderBy(x => x.filialdocumento).ThenBy(x => x.unidadedocumento).ToList();

                    foreach (var doc in lstDocs)
                    {
                        // Once the sync call returns without throwing, the row is re-read by its
                        // full key and set to sincronizarsefaz 2. The next pass selects only value
                        // 1, so the row is not synced again. An exception skips this update and
                        // ends the whole method through the outer catch.
                        objTransmitirCTe.SincronizarLoteDocumento(doc, empresaConfiguracaoParamEnvio, pTransacao, plog);

                        var dc = docRepo.Find(new object[] { doc.grupo, doc.empresa, doc.uf, doc.tipodocumento, doc.numerolote, doc.sequencia });
                        dc.sincronizarsefaz = 2;

                        docRepo.Atualizar(dc, "sincronizarsefaz");
                        docRepo.SaveAll();
                    }
                }
                /////////////////////////////////////////////////////////////////////////////////

                using (documentoeletronicoloteRepositorio docRepo = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                {
                    List<documentoeletronicolote> lstDoc = null;

                    log = string.Format("Processar Lote Envio, Grupo: {0}, Empresa: {1}, Filial: {2}.",
                                        pGrupo, pEmpresa, pFilial);
                    plog.GravarLog(enuTipoLog.Starter, ToString() + ".ProcessarCTE", log, null, 6, pGrupo, pEmpresa, pFilial);

                    // Selects lots waiting to be sent: situacao 1 and fewer than 3 transmission
                    // attempts. A lot with qtdtentativatransmissao at 3 is no longer picked up.
                    // The inclusion-type path passes 1 as the state.
                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        lstDoc = docRepo.BuscarLoteTipoInclusao(6, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoCTe, 1, dtInclusaoFiltro).ToList();
                    else
                        lstDoc = docRepo.Get(x => x.situacao == 1 && x.tipodocumento == 6 &&
                                x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial &&
                                x.dtinc >= dtInclusaoFiltro &&
                                x.qtdtentativatransmissao < 3).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    foreach (var doc in lstDoc)
                    {
                        // Each lot goes to processarLote, which does the sending and the changes
                        // of state.
                        objTransmitirCTe.processarLote(doc, pTransacao, plog);
                    }

                    // Calls the database function repeatedly, passing QtdCTePorLote, the day
                    // window and the inclusion-type switch, and processes each lot it returns. The
                    // loop ends on the first call where no row carries a numerolote. Rows flagged
                    // with erro only log a warning and do not keep the loop going.
                    bool isToProcess = false;
                    do
                    {
                        isToProcess = false;
                        var result = new fnc_documentoeletronicolote_buscarloteFuncao(pTransacao.getContext())
                                        .Executar(6, pGrupo, pEmpresa, pFilial, ParametroSistema.QtdCTePorLote, ParametroSistema.DiaAnteriorProcessarDocumento, ParametroSistema.processarSomenteTipoInclusaoEspecifica);

                        foreach (fnc_documentoeletronicolote_buscarlote itemLote in result)
                        {
                            if (itemLote.erro == true)
                            {
                                log = string.Format("Retorno ao executar 'fnc_documentoeletronicolote_buscarlote': {0}.", itemLote.mensagem);
                                plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarCTE", log, null, 6, pGrupo, pEmpresa, pFilial);
                            }
                            else if (itemLote.numerolote != null)
                            {
                                isToProcess = true;
                                // The lot is looked up by grupo, empresa, uf, tipodocumento and
                                // numerolote. A lot that is not found is skipped, but it still
                                // triggers another round, because isToProcess was already set.
                                documentoeletronicoloteRepositorio docLoteRepo = new documentoeletronicoloteRepositorio(pTransacao.getContext());
                                var docLote = docLoteRepo.Find(new object[] { itemLote.grupo.Value, itemLote.empresa.Value,
                                                        itemLote.uf, itemLote.tipodocumento.Value, itemLote.numerolote.Value });

                                if (docLote != null)
                                    objTransmitirCTe.processarLote(docLote, pTransacao, plog);
                            }
                        }
                    } while (isToProcess);

                    /////////////////Processar Retornos/////////////////////////////////////////////////
                    log = string.Format("Processar Lote Retorno, Grupo: {0}, Empresa: {1}, Filial: {2}.",
                                        pGrupo, pEmpresa, pFilial);
                    plog.GravarLog(enuTipoLog.Starter, ToString() + ".ProcessarCTE", log, null, 6, pGrupo, pEmpresa, pFilial);

                    // Selects lots in situacao 2 with fewer than 3 attempts for return handling.
                    // The inclusion-type path passes 2 as the state, and lstDoc is reused for the
                    // result.
                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        lstDoc = docRepo.BuscarLoteTipoInclusao(6, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoCTe, 2, dtInclusaoFiltro).ToList();
                    else
                        lstDoc = docRepo.Get(x => x.situacao == 2 && x.tipodocumento == 6 &&
                                x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial &&
                                x.dtinc >= dtInclusaoFiltro &&
                                x.qtdtentativatransmissao < 3).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    foreach (var doc in lstDoc)
                    {
                        // Each return is processed with the company configuration, passing true as
                        // the last argument.
                        objTransmitirCTe.processarRetornoEnvioLote(doc, empresaConfiguracaoParamEnvio, pTransacao, plog, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining steps for this branch. It is logged as an
                // error, also to the Windows event log, and is not rethrown, so the thread ends
                // normally.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarCTE", ex, true,
                                EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// RemoveThreadLista
        /// </summary>
        private void RemoveThreadListaCTe(LogIncluir plog = null)
        {
            try
            {
                // Iterates over a ToList copy, so entries can be removed from
                // ControleExecucaoThreadCTe inside the loop without breaking the enumeration.
                foreach (var item in ControleExecucaoThreadCTe.ToList())
                {
                    // A finished thread is removed. When a logger is given, the removal is logged
                    // together with the time the thread was started.
                    if (item.thrd.IsAlive == false)
                    {
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTe",
                                        item.processo, item.controle, log: "REMOVIDO", status: item.dtexecucao);

                        ControleExecucaoThreadCTe.Remove(item);
                    }
                    else if (bNonStop == false)
                    {
                        // During shutdown a live thread is waited for with Join before it is
                        // removed, which blocks the caller until that thread ends.
                        item.thrd.Join();
                        ControleExecucaoThreadCTe.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // With no logger, as in the shutdown call, errors here are swallowed without any
                // record.
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadCTe", null, null,
                                    ex: ex, eventoLog: EventoWindowsLog, eventoFonte: EventoWindowsFonte);
            }
        }

        #region Processa CTE Aguardando Processamento
        /// <summary>
        /// Verifica se existem novas thread pendentes a serem criadas
        /// Processar CTe Aguardando Processamento
        /// </summary>
        private void ThreadCTE_AguardandoProcessamento()
        {
            try
            {
                // Has the same loop shape as the CTe dispatcher, but the work runs inline on this
                // thread instead of starting one thread per branch.
                while (bNonStop)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog,
                                                        EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(plog.GravaLog);

                        ProcessarCTE_AguardandoProcessamento(transacao, plog);
                    }

                    // Only one pass is made when processarCTeAguardandoProcessamento is off.
                    if (!ParametroSistema.processarCTeAguardandoProcessamento)
                        break;

                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoCTeAguardandoProcessamento));
                }
            }
            catch (Exception ex)
            {
                // Any exception ends this loop for good and is written to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null,
                                                    System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        #endregion
    }
}

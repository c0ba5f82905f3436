/*
 * Processes electronic documents of two types, 12 and 142, for each group/company/branch, using
 * repositories over a shared Transacao context and a Transmitir web-service client.
 * ExecutarProcedimentoNFe is a polling loop: on each pass it opens a transaction and prunes
 * finished workers. It then groups the notafiscalsaida rows by grupo/empresa/filial and starts one
 * ThreadNFE worker for each key not already tracked in ControleExecucaoThreadNFe. Each worker
 * opens its own transaction and log and runs ProcessarNFe, which transmits open lots, builds and
 * transmits new lots, and then collects returns. ProcessarMDFe runs a similar sequence for type
 * 142, preceded by a SEFAZ synchronisation pass, and ThreadMDFeEncerramento repeatedly calls
 * ProcessarEncerrarMDFe. Shutdown is coordinated through the shared bNonStop flag and the thread
 * control lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Util;
using Repositorio.DAL.Funcoes;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs three passes for type 142 within one group/company/branch, using the caller's
        /// transaction and log: synchronise flagged rows, transmit open lots, then fetch returns.
        /// Any exception is logged as Error and swallowed, so the remaining passes are skipped for
        /// this call but the caller carries on.
        /// </summary>
        public void ProcessarMDFe(int pGrupo, int pEmpresa, int pFilial, Transacao pTransacao,  Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                var wsTrasmitir = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);

                // Cutoff for every query below; with DiaAnteriorProcessarDocumento = 5, only rows
                // whose dtinc is no older than five days before now are considered.
                var dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                #region Sincronizar Documento com a SEFAZ
                // conf may stay null when the group/company has no configuration; it is still
                // passed to SincronizarLoteDocumento and processarRetornoEnvioLote, because here a
                // missing configuration only produces the warning further down, unlike
                // ProcessarNFe which returns.
                empresa_configuracao conf = null;
                using (var econfRep = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                {
                    conf = econfRep.Find(pGrupo, pEmpresa);
                }

                using (var dledRep = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
                {
                    List<documentoeletronicolote_documento> sledrows = null;

                    // With processarSomenteTipoInclusaoEspecifica the repository filters by
                    // TipoInclusaoMDFe; otherwise the inline query takes active rows (situacao 1)
                    // still flagged for synchronisation (sincronizarsefaz 1), ordered by filial
                    // then unidade.
                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        sledrows = dledRep.BuscarLoteDocumentoTipoInclusaoSincronizar(142, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoMDFe, dtInclusaoFiltro).ToList();
                    else
                        sledrows = dledRep.Get(x => x.situacao == 1 && x.sincronizarsefaz == 1 && x.tipodocumento == 142
                            && x.grupo == pGrupo && x.empresa == pEmpresa && x.filialdocumento == pFilial && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.filialdocumento).ThenBy(x => x.unidadedocumento).ToList();

                    foreach (var row in sledrows)
                    {
                        wsTrasmitir.SincronizarLoteDocumento(row, conf, pTransacao, plog);

                        // The row is reloaded by its full key and sincronizarsefaz set to 2, so
                        // the selection above stops returning it; only that column is written and
                        // saved per row, so rows handled before an exception keep their mark.
                        documentoeletronicolote_documento exres = dledRep.Find(row.grupo, row.empresa, row.uf, row.tipodocumento, row.numerolote, row.sequencia);
                        exres.sincronizarsefaz = 2;

                        dledRep.Atualizar(exres, new[] { "sincronizarsefaz" });
                        dledRep.SaveAll();
                    }
                }
                #endregion

                // Lots are read twice in this block: first those in situacao 1 to transmit, then
                // those in situacao 2 to collect returns; the second query runs after the first
                // loop, so it sees whatever state processarLote left behind.
                using (var dloteRep = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                {
                    List<documentoeletronicolote> lrows = null;

                    if (conf == null)
                    {
                        string erro = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pGrupo, pEmpresa);
                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarMDFe", erro, null, 142, pGrupo, pEmpresa);
                    }

                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        lrows = dloteRep.BuscarLoteTipoInclusao(142, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoMDFe, 1, dtInclusaoFiltro).ToList();
                    else
                        lrows = dloteRep.Get(x => x.situacao == 1 && x.tipodocumento == 142 && x.grupo == pGrupo && x.empresa == pEmpresa && 
                            x.filial == pFilial && x.qtdtentativatransmissao < 3 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.grupo).ThenBy(x => x.empresa).ThenBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    foreach (var row in lrows)
                    {
                        // processarLote runs only when EncerrarMDFeAnteriorEmAberto returns true;
                        // otherwise the lot is left untouched and reappears on the next cycle.
                        if (wsTrasmitir.EncerrarMDFeAnteriorEmAberto(row, pTransacao, plog))
                            wsTrasmitir.processarLote(row, pTransacao, plog);
                    }

                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        lrows = dloteRep.BuscarLoteTipoInclusao(142, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoMDFe, 2, dtInclusaoFiltro).ToList();
                    else
                        lrows = dloteRep.Get(x => x.situacao == 2 && x.tipodocumento == 142 && x.grupo == pGrupo && x.empresa == pEmpresa && 
                            x.filial == pFilial && x.qtdtentativatransmissao < 3 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.grupo).ThenBy(x => x.empresa).ThenBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    foreach (var row in lrows)
                    {
                        // conf is passed through as read, which may be null as noted above.
                        wsTrasmitir.processarRetornoEnvioLote(row, conf, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with document type 142 and the group/company so the failing unit can be
                // identified; the exception is not rethrown.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarMDFe", null, null, 142, pGrupo, pEmpresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Iterates over a ToList snapshot so entries can be removed from
        /// ControleExecucaoThreadMDFe inside the loop. Dead threads are logged (when plog is not
        /// null) and removed; live threads are removed only once bNonStop is false, after Join
        /// blocks until each one finishes.
        /// </summary>
        private void RemoveThreadListaMDFe(LogIncluir plog)
        {
            try
            {
                foreach (var it in ControleExecucaoThreadMDFe.ToList())
                {
                    if (!it.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMDFe", it.processo, it.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        ControleExecucaoThreadMDFe.Remove(it);
                    }
                    else if (!bNonStop)
                    {
                        it.thrd.Join();
                        ControleExecucaoThreadMDFe.Remove(it);
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadMDFe", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Each iteration uses a fresh Transacao and LogIncluir that are disposed before the sleep.
        /// The loop ends when bNonStop turns false, or after a single pass when
        /// processarEncerramentoAutomaticoMDFE is off. An exception goes to the Windows event log
        /// and ends the thread without restarting it.
        /// </summary>
        private void ThreadMDFeEncerramento()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao wsTransContext = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir logerro = new Repositorio.Services.Maintenance.LogIncluir(
                            Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, wsTransContext.getContext());

                        // Registers the log's GravaLog with the transaction before any processing
                        // uses it.
                        wsTransContext.SetProcedureLog(logerro.GravaLog);

                        ProcessarEncerrarMDFe(wsTransContext, logerro);
                    }

                    if (!ParametroSistema.processarEncerramentoAutomaticoMDFE)
                        break;

                    // Rechecked so that a stop requested during the pass does not wait out a full
                    // interval.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoMDFEEncerramento));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Dispatcher loop for type 12: it does not process documents itself but starts at most one
        /// ThreadNFE per group/company/branch key that is not already tracked.
        /// </summary>
        private void ExecutarProcedimentoNFe()
        {
            try
            {
                // Thread key built from the branch identity, e.g. grupo 1, empresa 2, filial 3
                // gives "1.2.3"; it is stored as ControleEmissao.controle and compared on later
                // passes.
                string cGefu = "";
                while (bNonStop)
                {
                    using (Transacao wsTransContext = new Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir logerro = new Repositorio.Services.Maintenance.LogIncluir(
                            Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, wsTransContext.getContext());

                        wsTransContext.SetProcedureLog(logerro.GravaLog);

                        // Pruning happens before dispatch so that a branch whose worker has
                        // finished can get a new one in this same pass.
                        RemoveThreadListaNFe(logerro);

                        using (notafiscalsaidaRepositorio snfscRep = new notafiscalsaidaRepositorio(wsTransContext.getContext()))
                        {
                            var dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                            List<notafiscalsaida> lnfsc;
                            // Passing null instead of TipoInclusaoNFe requests no specific
                            // inclusion type.
                            if(ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                                lnfsc = snfscRep.BuscarNFePorTipoInclusao(ParametroSistema.TipoInclusaoNFe, dtInclusaoFiltro);
                            else
                                lnfsc = snfscRep.BuscarNFePorTipoInclusao(null, dtInclusaoFiltro);
                            if (lnfsc.Count() > 0)
                            {
                                // Produces one entry per distinct (grupo, empresa, filial); the
                                // grouped notes in Itens are not handed to the worker, which
                                // reloads its data through ProcessarNFe.
                                foreach (var item in lnfsc.GroupBy(x => new
                                {
                                    x.grupo,
                                    x.empresa,
                                    x.filial
                                }).Select(y => new
                                {
                                    Grupo = y.Key.grupo,
                                    Empresa = y.Key.empresa,
                                    Filial = y.Key.filial,
                                    Itens = y
                                }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // A key still present in ControleExecucaoThreadNFe means a
                                    // worker for that branch is still tracked, so no second thread
                                    // is started for it.
                                    if (ControleExecucaoThreadNFe.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao tr = new ControleEmissao();

                                        tr.processo = "NFE";
                                        tr.controle = cGefu;
                                        tr.dtexecucao = DateTime.Now;
                                        // The lambda captures the foreach variable item, which C#
                                        // gives a fresh instance per iteration, so each thread
                                        // receives its own branch values.
                                        tr.thrd = new Thread(() => ThreadNFE(item.Grupo, item.Empresa, item.Filial));
                                        tr.thrd.Start();

                                        ControleExecucaoThreadNFe.Add(tr);

                                        logerro.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadNFe", tr.processo, tr.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // With processarNFe off, the loop makes exactly one dispatch pass and exits.
                    if (!ParametroSistema.processarNFe)
                        break;

                    if(bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // Called with a null log because the transaction and its LogIncluir exist only
                // inside the loop and have already been disposed.
                if(!bNonStop)
                    RemoveThreadListaNFe(null);
            }
            catch (Exception ex)
            {                
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Worker body for one branch; it opens its own Transacao so it shares no context with the
        /// dispatcher or other workers. An exception is written to the Windows event log, the
        /// thread ends, and the next prune removes it.
        /// </summary>
        private void ThreadNFE(int pGrupo, int pEmpresa, int pFilial)
        {
            try
            {
                using (Transacao wsTransContext = new Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir logerro = new Repositorio.Services.Maintenance.LogIncluir(
                        Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, wsTransContext.getContext());

                    wsTransContext.SetProcedureLog(logerro.GravaLog);

                    ProcessarNFe(pGrupo, pEmpresa, pFilial, wsTransContext, logerro);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Runs three stages for type 12 on the caller's transaction: transmit lots already in
        /// situacao 1, build and transmit new lots through the database function, then fetch
        /// returns for lots in situacao 2. If there is no configuration, it logs a warning and
        /// returns before touching any lot.
        /// </summary>
        public void ProcessarNFe(int pGrupo, int pEmpresa, int pFilial, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                var wsTrasmitir = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);

                using (var rep_dlote = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                {
                    var dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                    List<documentoeletronicolote> grupos;

                    empresa_configuracao conf = null;
                    using (var econfRep = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                    {
                        conf = econfRep.Find(pGrupo, pEmpresa);
                    }

                    // PROCESSAR OS LOTES EM ABERTO QUE JA ESTAO NA TABELA COMO AGUARDANDO.
                    #region 1 - Transmitindo Abertos

                    if (conf == null)
                    {
                        string erro = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pGrupo, pEmpresa);
                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFe", erro, null);
                        return;
                    }

                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        grupos = rep_dlote.BuscarLoteTipoInclusao(12, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoNFe, 1, dtInclusaoFiltro).ToList();
                    else
                        grupos = rep_dlote.Get(x => x.situacao == 1 && x.tipodocumento == 12 && x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    // Stage one sends lots that already exist in the table as open.
                    foreach (var row in grupos)
                    {
                        wsTrasmitir.processarLote(row, pTransacao, plog);
                    }
                    #endregion

                    // PROCESSAR OS LOTES EM ABERTO QUE AINDA NAO ESTAO NA TABELA DE LOTE.
                    #region 1 -  Iniciando

                    bool bGerouDocs;
                    // Repeats the lot-building function until a call returns no row with a lot
                    // number. Each row without erro and with a numerolote counts as a newly formed
                    // lot; that lot is loaded by its key and transmitted at once. Rows whose lot
                    // is not found are skipped, but they still keep the loop going.
                    do
                    {
                        bGerouDocs = false;
                        // Arguments passed: document type 12, the branch, QtdNFePorLote as the lot
                        // size, the same day window used for the cutoff, and the inclusion-type
                        // switch.
                        foreach (var grp in new fnc_documentoeletronicolote_buscarloteFuncao(pTransacao.getContext()).Executar(12, pGrupo, pEmpresa, pFilial, ParametroSistema.QtdNFePorLote, ParametroSistema.DiaAnteriorProcessarDocumento, ParametroSistema.processarSomenteTipoInclusaoEspecifica))
                        {
                            if (grp.erro == false)
                            {
                                if (grp.numerolote != null)
                                {
                                    bGerouDocs = true;
                                    using (var dlote = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                                    {
                                        var exlot = dlote.Find(grp.grupo.Value, grp.empresa.Value, grp.uf, grp.tipodocumento.Value, grp.numerolote.Value);
                                        if (exlot != null)
                                        {
                                            wsTrasmitir.processarLote(exlot, pTransacao, plog);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Function-reported errors are logged as warnings with the
                                // function's message; they do not set bGerouDocs, and the
                                // remaining rows are still handled.
                                string erro = string.Format("Retorno ao executar 'fnc_documentoeletronicolote_buscarlote': {0}.", grp.mensagem);
                                plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFE", erro, null, 12, pGrupo, pEmpresa, pFilial);
                            }
                        }
                    } while (bGerouDocs);
                    #endregion

                    // PROCESSAR OS LOTES EM ABERTO QUE JA ESTAO NA TABELA COMO AGUARDANDO.
                    #region 2 - Retornando Lotes

                    if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                        grupos = rep_dlote.BuscarLoteTipoInclusao(12, pGrupo, pEmpresa, pFilial, ParametroSistema.TipoInclusaoNFe, 2, dtInclusaoFiltro).ToList();
                    else
                        grupos = rep_dlote.Get(x => x.situacao == 2 && x.tipodocumento == 12 && x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.filial).ThenBy(x => x.unidade).ToList();

                    // Stage three uses conf, which is non-null here because of the earlier return.
                    foreach (var row in grupos)
                    {
                        wsTrasmitir.processarRetornoEnvioLote(row, conf, pTransacao, plog);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Logs the exception with the Windows event settings and swallows it, so the
                // calling worker thread ends normally.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarNFe", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

/*
 * Runs the polling loops that pick up pending CTe documents and spread them over worker threads,
 * plus a loop for the automatic closing of risk management. ExecutarProcedimentoCTe200 reads the
 * pending rows, groups them by operacao and starts one ThreadCTe200 per operation. Operation 1
 * goes to ProcessarCTe200_TrocarNro, which starts a number-lookup thread per
 * grupo/empresa/filial/unidade. Operation 2 goes to ProcessarCTe200_Transmitir, which starts a
 * ThreadCTe200Filial per grupo/empresa/filial; that thread splits its documents into batches on a
 * shared ProcessarCTe_Filial. At each level a ControleEmissao entry per running thread sits in a
 * list keyed by processo and controle, and any key that still has an entry is skipped, so a unit
 * of work is not started twice while its thread lives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.InterfaceDratevio;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region Variaveis

        /// <summary>
        /// Web service addresses handed, together with ParametroSistema, to each
        /// ProcessarConhecimentoFilial and ProcessarCTe_Filial created below.
        /// </summary>
        public string cUrlWebService;
        public string cUrlWebServiceSolreZo;
        private DateTime dtHoraCarregamentoParametro;
        /// <summary>
        /// The loops read its processarCTe, processarCTe200,
        /// processarEncerramentoAutomaticoGerenciamentoRisco and TempoPadraoGREncerramento members
        /// on every pass rather than once.
        /// </summary>
        public ZaldeTor ParametroSistema;

        #endregion
        #region Processamento 1 - CTE200

        /// <summary>
        /// Each pass opens its own Transacao and log and prunes finished operation threads. Unless
        /// operations 1 and 2 both still have an entry, it then loads every pending
        /// processarconhecimento row and starts a thread for each operation that lacks one. The
        /// flags are checked only after the work, so one pass always runs. Any exception ends the
        /// loop and is written to the Windows event log.
        /// </summary>
        public void ExecutarProcedimentoCTe200()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // Pruning first frees the keys of operations whose threads have ended, so
                        // they can be started again in this same pass.
                        RemoveThreadListaCTe(plog);

                        //processar CTE 200 (limpar a fila , caso somente a fila 1, caso de erro antigo, e processa a fila 2 apenas, caso esta tarefa termine com sucesso)
                        var FilaTrocaNro = ControleExecucaoThreadCTe.Where(x => x.processo == "CTE" && x.controle == "1").FirstOrDefault();
                        var FilaTransmitir = ControleExecucaoThreadCTe.Where(x => x.processo == "CTE" && x.controle == "2").FirstOrDefault();
                        // The database is queried only when at least one of the two operations has
                        // no entry; while both threads run, the pass only sleeps.
                        if (FilaTrocaNro == null || FilaTransmitir == null)
                        {
                            List<processarconhecimento> lst = null;
                            using (processarconhecimentoRepositorio _RepositorioDoc = new processarconhecimentoRepositorio(pTransacao.getContext()))
                            {
                                //processar a conversao de todos os documentos de emissao para transmissao em lote
                                lst = _RepositorioDoc.GetAll().ToList();
                            }

                            if (lst.Count() > 0)
                            {
                                // Rows with operacao 1, 1, 2 give two groups, each carrying its
                                // own rows to its thread; a value other than 1 or 2 still gets a
                                // thread, but ThreadCTe200 does nothing for it.
                                var lstOP = lst.GroupBy(x => new { x.operacao }).Select(y => new { operacao = y.Key.operacao, y }).ToList();
                                foreach (var item in lstOP)
                                {
                                    // controle holds the operation number as text, so it matches
                                    // the "1" and "2" lookups above.
                                    var CTE = ControleExecucaoThreadCTe.Where(x => x.processo == "CTE" && x.controle == item.operacao.ToString()).FirstOrDefault();
                                    if (CTE == null)
                                    {
                                        var _ControleEmissao = new ControleEmissao();

                                        _ControleEmissao.processo = "CTE";
                                        _ControleEmissao.controle = item.operacao.ToString();
                                        _ControleEmissao.dtexecucao = DateTime.Now;

                                        // The delegate captures the foreach variable, which is
                                        // fresh on each iteration, so each thread receives its own
                                        // operation and row list.
                                        _ControleEmissao.thrd = new Thread(delegate () { ThreadCTe200(item.operacao, item.y.ToList()); });
                                        _ControleEmissao.thrd.Start();

                                        // The entry stays until RemoveThreadListaCTe finds the
                                        // thread finished, and until then it blocks a second
                                        // thread for the same operation.
                                        ControleExecucaoThreadCTe.Add(_ControleEmissao);
                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTe", _ControleEmissao.processo, _ControleEmissao.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                                    }
                                }
                            }
                        }

                        // break leaves the using block and disposes the transaction; when bNonStop
                        // is still true, the shutdown prune below is not run on this path.
                        if (!ParametroSistema.processarCTe || !ParametroSistema.processarCTe200)
                            break;

                        //aguardar o tempo definido
                        if (bNonStop)
                            Thread.Sleep(BuscaTempoPadrao(5, 2));
                    }
                }
                // On shutdown the prune runs once more, without a log writer, because the loop's
                // transaction is already disposed.
                if (!bNonStop)
                    RemoveThreadListaCTe(null);

            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Opens a transaction and log of its own for this thread, then sends operation 1 to
        /// ProcessarCTe200_TrocarNro and operation 2 to ProcessarCTe200_Transmitir. Exceptions go
        /// to the Windows event log and are not rethrown.
        /// </summary>
        public void ThreadCTe200(int pOperacao, List<processarconhecimento> pListDoc)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    if (pOperacao == 1)
                        ProcessarCTe200_TrocarNro(pListDoc, pTransacao, plog);
                    if (pOperacao == 2)
                        ProcessarCTe200_Transmitir(pListDoc, pTransacao, plog);
                }
            }
            catch (Exception exE)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, exE);
            }
        }
        /// <summary>
        /// Starts one ThreadCTe200Filial per grupo/empresa/filial, keyed as "grupo.empresa.filial"
        /// (1, 2, 3 gives "1.2.3"). It returns as soon as the threads are started, so the operation
        /// 2 thread ends quickly and later passes call this again. The per-branch entries are what
        /// keep a branch from being processed twice; rows of a skipped branch are not handled in
        /// this call.
        /// </summary>
        public void ProcessarCTe200_Transmitir(List<processarconhecimento> pListDoc, Transacao pTransacao, LogIncluir plog)
        {
            try
            {//preciso processar por filial

                // Prune first so branches whose threads have ended can be started again in this
                // call.
                RemoveThreadListaCTeFilial(plog);

                foreach (var item in pListDoc.GroupBy(x => new { x.grupo, x.empresa, x.filial }).Select(y => new { grupo = y.Key.grupo, empresa = y.Key.empresa, filial = y.Key.filial, y }))
                {
                    var cGefu = $"{item.grupo}.{item.empresa}.{item.filial}";
                    var CTE = ControleExecucaoThreadCTeFilial.Where(x => x.processo == "CTE" && x.controle == cGefu).FirstOrDefault();
                    if (CTE == null)
                    {
                        var _ControleEmissao = new ControleEmissao();

                        _ControleEmissao.processo = "CTE";
                        _ControleEmissao.controle = cGefu;
                        _ControleEmissao.grupo = item.grupo;
                        _ControleEmissao.empresa = item.empresa;
                        _ControleEmissao.filial = item.filial;
                        _ControleEmissao.dtexecucao = DateTime.Now;


                        // The three keys go positionally: ThreadCTe200Filial forwards them
                        // unchanged, in this order, to ProcessarCTe200Filial's grupo, empresa and
                        // filial parameters.
                        _ControleEmissao.thrd = new Thread(delegate () { ThreadCTe200Filial(item.grupo, item.empresa, item.filial, item.y.ToList()); });
                        _ControleEmissao.thrd.Start();

                        ControleExecucaoThreadCTeFilial.Add(_ControleEmissao);
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTeFilial", _ControleEmissao.processo, _ControleEmissao.controle, null, _ControleEmissao.grupo, _ControleEmissao.empresa, _ControleEmissao.filial, null, null, null, null, "ADICIONADO", _ControleEmissao.dtexecucao);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarCTe200_Transmitir", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Groups the rows by grupo/empresa/filial/unidade. For each key without an entry in
        /// ControleExecucaoThreadConhecimento, it starts ThreadBuscaNumeroDocCTE on a new
        /// ProcessarConhecimentoFilial with that unit's documents.
        /// </summary>
        public void ProcessarCTe200_TrocarNro(List<processarconhecimento> pListDoc, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                RemoveThreadListaConhecimento(plog);

                foreach (var item in pListDoc.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { grupo = y.Key.grupo, empresa = y.Key.empresa, filial = y.Key.filial, unidade = y.Key.unidade, y }))
                {
                    string cGefu = $"{item.grupo}.{item.empresa}.{item.filial}.{item.unidade}";
                    var lstDoc = new List<conhecimento>();
                    // Rows are taken in ascending numero and only numbers of 1000000 or more pass,
                    // so 999999, 1000005, 1000001 yield 1000001 then 1000005. A unit with no such
                    // rows still gets a thread with an empty list, and the list is built even when
                    // the key is skipped.
                    foreach (var x in item.y.OrderBy(x => x.numero).ToList())
                    {
                        if (x.numero >= 1000000)
                            lstDoc.Add(new conhecimento()
                            {
                                grupo = x.grupo,
                                empresa = x.empresa,
                                filial = x.filial,
                                unidade = x.unidade,
                                diferenciadornumero = x.diferenciadornumero,
                                serie = x.serie,
                                numero = x.numero,
                                usuarioemissor = 1
                            });
                    }

                    var CTE = ControleExecucaoThreadConhecimento.Where(x => x.processo == "CTE" && x.controle == cGefu).FirstOrDefault();
                    if (CTE == null)
                    {
                        var _ControleEmissao = new ControleEmissao();

                        _ControleEmissao.processo = "CTE";
                        _ControleEmissao.controle = cGefu;
                        _ControleEmissao.grupo = item.grupo;
                        _ControleEmissao.empresa = item.empresa;
                        _ControleEmissao.filial = item.filial;
                        _ControleEmissao.dtexecucao = DateTime.Now;

                        // Each unit's thread gets a new ProcessarConhecimentoFilial instance
                        // rather than one shared with the other units.
                        _ControleEmissao.thrd = new Thread(delegate () { new ProcessarConhecimentoFilial(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo).ThreadBuscaNumeroDocCTE(item.grupo, item.empresa, item.filial, item.unidade, lstDoc); });
                        _ControleEmissao.thrd.Start();

                        ControleExecucaoThreadConhecimento.Add(_ControleEmissao);
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadConhecimento", _ControleEmissao.processo, _ControleEmissao.controle, null, _ControleEmissao.grupo, _ControleEmissao.empresa, _ControleEmissao.filial, null, null, null, null, "ADICIONADO", _ControleEmissao.dtexecucao);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarCTe200_TrocarNro", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Opens its own transaction and log, then stays in ProcessarCTe200Filial until all of the
        /// branch's batch threads have finished, which keeps the branch's entry in
        /// ControleExecucaoThreadCTeFilial alive for that whole time.
        /// </summary>
        public void ThreadCTe200Filial(int pGrupo, int pFilial, int pUnidade, List<processarconhecimento> pListDoc)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarCTe200Filial(pTransacao, plog, pGrupo, pFilial, pUnidade, pListDoc);
                }
            }
            catch (Exception exE)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, exE);
            }
        }
        /// <summary>
        /// Splits a branch's documents, in ascending numero, into batches and runs each batch on
        /// its own thread through one shared ProcessarCTe_Filial, then waits for all of them. An
        /// exception is logged and the method returns without waiting for batches already started.
        /// </summary>
        public void ProcessarCTe200Filial(Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, int pFilial, List<processarconhecimento> pListDoc)
        {
            ProcessarCTe_Filial procCTe = null;

            try
            {
                // Batch size is 8 for up to 8 documents, otherwise a quarter of the count rounded
                // down. So 5 docs give one batch of 5, 20 give 4 batches of 5, 9 give size 2
                // (batches 2,2,2,2,1), and 30 give size 7 (batches 7,7,7,7,2).
                Int32 nAmostra = 8;//passar parametro
                if (pListDoc.Count > 8)
                    nAmostra = pListDoc.Count / 4;

                // One instance serves all batches; its ControleExecucaoThreadCTeFilialDoc list is
                // what the wait loop below polls.
                procCTe = new ProcessarCTe_Filial(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);

                List<processarconhecimento> docThread = new List<processarconhecimento>();
                foreach (var doc in pListDoc.OrderBy(x => x.numero))
                {
                    docThread.Add(doc);

                    if (docThread.Count >= nAmostra)
                    {
                        // The thread gets the filled list through this local reference and
                        // docThread is pointed at a new list, so later Adds never touch a batch
                        // that is already running.
                        var _docThread = docThread;
                        docThread = new List<processarconhecimento>();

                        var _ControleEmissao = new ProcessarCTe_Filial.ControleEmissao();

                        _ControleEmissao.processo = "CTE";
                        _ControleEmissao.controle = "CTE";
                        _ControleEmissao.grupo = pGrupo;
                        _ControleEmissao.empresa = pEmpresa;
                        _ControleEmissao.filial = pFilial;
                        _ControleEmissao.dtexecucao = DateTime.Now;

                        _ControleEmissao.thrd = new Thread(delegate () { procCTe.ThreadCTe200FilialDoc(pGrupo, pEmpresa, pFilial, _docThread); });
                        _ControleEmissao.thrd.Start();

                        procCTe.ControleExecucaoThreadCTeFilialDoc.Add(_ControleEmissao);

                        string cMensagem = "";
                        // Debug text is each number preceded by a comma, e.g. ",101,102".
                        _docThread.ForEach(x => cMensagem = cMensagem + "," + x.numero.ToString());
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTeFilialDoc", _ControleEmissao.processo, cMensagem, null, _ControleEmissao.grupo, _ControleEmissao.empresa, _ControleEmissao.filial, null, null, null, null, "ADICIONADO", _ControleEmissao.dtexecucao);
                    }
                }
                // Leftover documents that did not fill a batch get one last thread; with an empty
                // input, no thread is started at all.
                if (docThread.Count > 0)
                {
                    var _docThread = docThread;
                    docThread = new List<processarconhecimento>();

                    var _ControleEmissao = new ProcessarCTe_Filial.ControleEmissao();

                    _ControleEmissao.processo = "CTE";
                    _ControleEmissao.controle = "CTE";
                    _ControleEmissao.grupo = pGrupo;
                    _ControleEmissao.empresa = pEmpresa;
                    _ControleEmissao.filial = pFilial;
                    _ControleEmissao.dtexecucao = DateTime.Now;

                    _ControleEmissao.thrd = new Thread(delegate () { procCTe.ThreadCTe200FilialDoc(pGrupo, pEmpresa, pFilial, _docThread); });
                    _ControleEmissao.thrd.Start();

                    procCTe.ControleExecucaoThreadCTeFilialDoc.Add(_ControleEmissao);

                    string cMensagem = "";
                    _docThread.ForEach(x => cMensagem = cMensagem + "," + x.numero.ToString());
                    plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTeFilialDoc", _ControleEmissao.processo, cMensagem, null, _ControleEmissao.grupo, _ControleEmissao.empresa, _ControleEmissao.filial, null, null, null, null, "ADICIONADO", _ControleEmissao.dtexecucao);
                }
                // Polls until the shared list is empty: sleep, prune finished batch threads, check
                // the count. With no batches it still sleeps once before leaving.
                bool bProcesso = true;
                while (bProcesso)
                {
                    Thread.Sleep(BuscaTempoPadrao(2, 2));
                    procCTe.RemoveThreadListaCTeFilialDoc(plog);
                    if (procCTe.ControleExecucaoThreadCTeFilialDoc.Count <= 0)
                        bProcesso = false;
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarCTe200Filial", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Drops entries whose thread is missing or finished, logging each as REMOVIDO when a log
        /// writer is given. During shutdown (bNonStop false) a live thread is joined first, so the
        /// call blocks until that branch finishes, and its entry is then removed without a log
        /// line.
        /// </summary>
        private void RemoveThreadListaCTeFilial(LogIncluir plog)
        {
            try
            {
                // Iterates a copy so that Remove on the real list does not break the enumeration.
                foreach (var item in ControleExecucaoThreadCTeFilial.ToList())
                {
                    if (item.thrd == null || !item.thrd.IsAlive)
                    {
                        if (plog != null) { plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadCTeFilial", item.processo, item.controle, null, item.grupo, item.empresa, item.filial, null, null, null, null, "REMOVIDO", item.dtexecucao); }
                        ControleExecucaoThreadCTeFilial.Remove(item);
                    }
                    else if (!bNonStop)
                    {
                        item.thrd.Join();
                        ControleExecucaoThreadCTeFilial.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadCTeFilial", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        #region processarEncerramentoAutomaticoGerenciamentoRisco

        /// <summary>
        /// Each pass runs ProcessarEncerrarGerenciamentoRisco in a fresh transaction and disposes
        /// it before the sleep, whose length comes from
        /// BuscaTempoPadrao(TempoPadraoGREncerramento). The flag is checked after the work, so one
        /// pass always runs. The loop stops when bNonStop goes false or the flag is off; an
        /// exception ends it and goes to the Windows event log.
        /// </summary>
        private void ThreadProcessarGerenciamentoRiscoEncerramento()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        ProcessarEncerrarGerenciamentoRisco(pTransacao, plog);
                    }

                    if (!ParametroSistema.processarEncerramentoAutomaticoGerenciamentoRisco)
                        break;

                    //aguardar o tempo definido
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoGREncerramento));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        #endregion
    }
}

/*
 * Polls the insurance-averbação table in an endless loop and hands pending records to background
 * threads, one thread per document type and per grupo/empresa/filial combination. On each pass,
 * every enabled document type is queried for recent records that have fewer than three
 * transmission attempts and an eligible situacao. The results are grouped, and each group goes to
 * ProcedimentoAverbacao_Repetir on a new Thread. The shared list ControleExecucaoThreadAverbacao
 * records which process/key pairs already have a thread, so a group is not dispatched twice while
 * its entry remains. The loop is stopped by clearing bNonStop or by disabling all seven type
 * flags, and an exception ends it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs until bNonStop is false, until every averbação flag in ParametroSistema is off
        /// after a pass, or until an exception escapes. The seven document-type blocks below repeat
        /// the same steps and differ only in the tipodocumento value, the process name and the
        /// enabling flag.
        /// </summary>
        public void ExecutarProcedimentoAverbacao()
        {
            // Holds the registry key "grupo.empresa.filialdocumento" for the group being examined.
            // It is declared outside the try and reused by every block and every pass, because
            // each block overwrites it before use.
            string cGefu = "";
            try
            {
                // bNonStop is read at the start of each pass and again before sleeping, so
                // clearing it from elsewhere ends the loop at the next check without interrupting
                // a pass.
                while (bNonStop)
                {
                    // Each pass gets its own transaction, and the repositories below share its
                    // context. It is disposed at the end of the pass, before the sleep, so no
                    // context is held open while the loop waits.
                    using (Transacao transacao = new Transacao())
                    {
                        // Creates the logger bound to this pass's transaction context. It is used
                        // for the debug entries written when a thread is registered.
                        LogIncluir evento = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte,transacao.getContext(), false, false, false, false, false);
                        // Routes the transaction's own log output through the same logger, so both
                        // kinds of entry go through one writer.
                        transacao.SetProcedureLog(evento.GravaLog);

                        // Runs at the start of every pass, before any query and before any
                        // registry lookup. The dispatch checks below therefore see the registry as
                        // this call leaves it.
                        RemoveThreadListaAverbacao(evento);

                        // Both repositories are built on the same transaction context. Their
                        // queries in this pass therefore run through that one context.
                        using (averbacaoseguroRepositorio averbacaoseguroRepositorio = new averbacaoseguroRepositorio(transacao.getContext()))
                        {
                            List<string> lstReprocessar;
                            int[] situacaoAverbar;

                            using (averbacaoseguro_listaerroRepositorio averbacaoseguro_listaerroRepositorio = new averbacaoseguro_listaerroRepositorio(transacao.getContext()))
                            {
                                // Only the count of this list is used, to decide the situacao
                                // filter; the error codes themselves are not read further here.
                                lstReprocessar = averbacaoseguro_listaerroRepositorio.Get(x => x.servicoreprocessarerro == 1).Select(x => x.codigoerroadministradora).ToList();
                                // Situacao 1 is always eligible. Situacao 3 is eligible only while
                                // at least one row in the error-list table has
                                // servicoreprocessarerro equal to 1.
                                situacaoAverbar = new int[] { 1, 3 };
                                if (lstReprocessar.Count() == 0)
                                {
                                    // Example: if no error-list row is flagged with 1, the set is
                                    // {1}, and records in situacao 3 are left untouched this pass.
                                    situacaoAverbar = new int[] { 1 };
                                }
                            }

                            //Captura a data para priorizar na Query.
                            var dtInclusaoFiltro = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorProcessarDocumento * - 1);

                            //AverbacaoCTE
                            if (ParametroSistema.processarAverbacaoCTe)
                            {
                                // CT-e query (tipodocumento 6). Example: with
                                // DiaAnteriorProcessarDocumento = 5, only rows with dtinc on or
                                // after now minus 5 days qualify. The condition
                                // qtdtentativatransmissao < 3 admits counts 0, 1 and 2. Ordering
                                // by sequencia keeps each group's records in that order.
                                List<averbacaoseguro> lstAverbarCTe = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 6
                                                                                    && x.dtinc >= dtInclusaoFiltro
                                                                                    && x.qtdtentativatransmissao < 3
                                                                                    && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();

                                // With no qualifying rows, the block is skipped and no thread is
                                // started for this type.
                                if (lstAverbarCTe.Count() > 0)
                                {
                                    // Enumerable.GroupBy keeps the source order inside each group,
                                    // so every group stays sorted by sequencia. Groups come out in
                                    // the order of their first record.
                                    var lstGroup = lstAverbarCTe.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        // Example: grupo 1, empresa 20, filialdocumento 3 gives
                                        // the key "1.20.3".
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // The lookup matches both process name and key. If an
                                        // entry exists, this group is skipped for now, and its
                                        // records remain in the table to be read again on a later
                                        // pass.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoCTE" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            // The registry entry records the process, the key, the
                                            // dispatch time and the thread that handles the group.
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoCTE";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // Each foreach iteration declares a new item, so every
                                            // lambda captures its own group. The ToList inside the
                                            // lambda builds the record list on the worker thread
                                            // when it starts.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            // The thread is started before its entry is added to
                                            // the registry, and both steps happen on this polling
                                            // thread.
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            // Writes a debug entry naming the process and key that
                                            // were just registered.
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoNFS
                            if (ParametroSistema.processarAverbacaoNFS)
                            {
                                // NFS-e query (tipodocumento 10), with the same date, attempt and
                                // situacao filters as the CT-e block.
                                List<averbacaoseguro> lstAverbarNFS = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 10
                                                                                    && x.dtinc >= dtInclusaoFiltro
                                                                                    && x.qtdtentativatransmissao < 3
                                                                                    && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();

                                if (lstAverbarNFS.Count() > 0)
                                {
                                    // Grouped by the same three fields, so a branch can have
                                    // registered threads under several process names at once.
                                    var lstGroup = lstAverbarNFS.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // The process name "AverbacaoNFS" separates these entries
                                        // from other types that share the same key.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoNFS" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoNFS";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // Each thread receives only the records of its own
                                            // group.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoCRT
                            if (ParametroSistema.processarAverbacaoCRT)
                            {
                                // CRT query (tipodocumento 13), with the same filters and the same
                                // ordering by sequencia.
                                List<averbacaoseguro> lstAverbarCRT = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 13
                                                                                && x.dtinc >= dtInclusaoFiltro
                                                                                && x.qtdtentativatransmissao < 3
                                                                                && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();
                                if (lstAverbarCRT.Count() > 0)
                                {
                                    // Same grouping as the other types. Each group becomes a
                                    // candidate thread under "AverbacaoCRT".
                                    var lstGroup = lstAverbarCRT.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // A still-registered "AverbacaoCRT" entry for this key
                                        // blocks a second thread for the group.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoCRT" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoCRT";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // The thread is started, then registered, as in the
                                            // CT-e block.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoMDFe
                            if (ParametroSistema.processarAverbacaoMDFe)
                            {
                                // MDF-e query (tipodocumento 142), with the same filters as the
                                // other types.
                                List<averbacaoseguro> lstAverbarMDFe = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 142
                                                                                && x.dtinc >= dtInclusaoFiltro
                                                                                && x.qtdtentativatransmissao < 3
                                                                                && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();
                                if (lstAverbarMDFe.Count() > 0)
                                {
                                    // Grouping and per-group dispatch are the same as for the
                                    // other types.
                                    var lstGroup = lstAverbarMDFe.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // Registry check scoped to "AverbacaoMDFe" plus the branch
                                        // key.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoMDFe" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoMDFe";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // The group's records are copied into a list on the
                                            // new thread before processing.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoColeta
                            if (ParametroSistema.processarAverbacaoColeta)
                            {
                                // Coleta query (tipodocumento 27), with the same filters as the
                                // other types.
                                List<averbacaoseguro> lstAverbarColeta = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 27
                                                                                && x.dtinc >= dtInclusaoFiltro
                                                                                && x.qtdtentativatransmissao < 3
                                                                                && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();
                                if (lstAverbarColeta.Count() > 0)
                                {
                                    // Groups by grupo, empresa and filialdocumento, as in every
                                    // block.
                                    var lstGroup = lstAverbarColeta.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // Registry check scoped to "AverbacaoColeta" plus the
                                        // branch key.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoColeta" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoColeta";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // One thread per group, running the same
                                            // ProcedimentoAverbacao_Repetir used by every type.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoRecibo
                            if (ParametroSistema.processarAverbacaoRecibo)
                            {
                                // Recibo query (tipodocumento 8), with the same filters as the
                                // other types.
                                List<averbacaoseguro> lstAverbarRecibo = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 8
                                                                                && x.dtinc >= dtInclusaoFiltro
                                                                                && x.qtdtentativatransmissao < 3
                                                                                && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();
                                if (lstAverbarRecibo.Count() > 0)
                                {
                                    // Same grouping, so each branch's receipts are handled by one
                                    // thread at a time.
                                    var lstGroup = lstAverbarRecibo.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // Registry check scoped to "AverbacaoRecibo" plus the
                                        // branch key.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoRecibo" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoRecibo";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // The thread is started and then registered, as in the
                                            // other blocks.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            //AverbacaoMIC
                            if (ParametroSistema.processarAverbacaoMIC)
                            {
                                // MIC query (tipodocumento 38), the last of the seven types, with
                                // the same filters.
                                List<averbacaoseguro> lstAverbarMIC = averbacaoseguroRepositorio.Get(x => x.tipodocumento == 38
                                                                                && x.dtinc >= dtInclusaoFiltro
                                                                                && x.qtdtentativatransmissao < 3
                                                                                && situacaoAverbar.Contains(x.situacao)).OrderBy(x => x.sequencia).ToList();
                                if (lstAverbarMIC.Count() > 0)
                                {
                                    // Same grouping as the other types.
                                    var lstGroup = lstAverbarMIC.GroupBy(x => new { x.grupo, x.empresa, x.filialdocumento }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filialdocumento, grupolista = y }).ToList();
                                    foreach (var item in lstGroup)
                                    {
                                        cGefu = string.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filialdocumento);

                                        // Registry check scoped to "AverbacaoMIC" plus the branch
                                        // key.
                                        if (ControleExecucaoThreadAverbacao.Where(x => x.processo == "AverbacaoMIC" && x.controle == cGefu).FirstOrDefault() == null)
                                        {
                                            ControleEmissao reg = new ControleEmissao();
                                            reg.processo = "AverbacaoMIC";
                                            reg.controle = cGefu;
                                            reg.dtexecucao = DateTime.Now;
                                            // The final dispatch of the pass. Control then leaves
                                            // the repositories and the transaction before the stop
                                            // checks below.
                                            reg.thrd = new Thread(() => ProcedimentoAverbacao_Repetir(item.grupolista.ToList()));
                                            reg.thrd.Start();
                                            ControleExecucaoThreadAverbacao.Add(reg);
                                            evento.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", reg.processo, reg.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The flags are read again after the pass, so a change between passes takes
                    // effect. If all seven are off, the pass that just ran dispatched nothing, and
                    // the loop exits without sleeping.
                    if (!ParametroSistema.processarAverbacaoCTe
                            && !ParametroSistema.processarAverbacaoNFS
                            && !ParametroSistema.processarAverbacaoMDFe
                            && !ParametroSistema.processarAverbacaoColeta
                            && !ParametroSistema.processarAverbacaoCRT
                            && !ParametroSistema.processarAverbacaoRecibo
                            && !ParametroSistema.processarAverbacaoMIC)
                    {
                        // Leaves the loop with bNonStop possibly still true. In that case the
                        // cleanup call after the loop is not made.
                        break;
                    }
                    else if (bNonStop)
                    {
                        // Sleeps only while the service should keep running, so a stop request
                        // seen here ends the loop without an extra wait.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoAverbacao));
                    }
                }
                // Runs only when the loop ended because bNonStop was cleared. It passes null
                // because this pass's logger and transaction have already been disposed.
                if (!bNonStop) RemoveThreadListaAverbacao(null);
            }
            catch (Exception ex)
            {
                // Any exception from any pass lands here. It is written to the Windows event log
                // as an Error, and the method returns, which ends polling. Threads already started
                // are not stopped by this method.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }

        }
    }
}

/*
 * Runs the service's electronic freight payment (PEF) work and its REINF loop: it transmits PEF
 * contracts to a web service, and it closes PEFs automatically on background threads.
 * ExecutarProcedimentoPEFEncerramento polls on a timer while bNonStop holds. Each cycle it starts
 * at most one ThreadPEFEncerramento per group/company/branch and tracks it in
 * ControleExecucaoThreadPEFEncerramento, and RemoveThreadListaPEFEncerramento prunes that list.
 * Transmission and closing each use a persisted counter to stop after three attempts. Every loop
 * or thread opens its own Transacao and LogIncluir, and wires the log into the transaction before
 * any database work.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;

using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.PEF;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region ThreadPEF

        /// <summary>
        /// Processa (transmite o pef)
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pFilial"></param>
        /// <param name="pPEF"></param>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        public void ProcessarPEF(int pGrupo, int pEmpresa, int pFilial, List<pagamentoeletronicofrete> pPEF, Transacao pTransacao, LogIncluir plog)
        {
            // The outer catch handles only failures outside the per-item loop, such as creating
            // the web service client. Those are logged with the caller's group and company, since
            // no item is known yet.
            try
            {
                RetornoWSDrateVio RetornoPEF;

                using (global::Services.WS.PEF.PEF pef = new global::Services.WS.PEF.PEF())
                {
                    // The endpoint is built by appending the PEF service path to the configured
                    // base URL, so cUrlWebService must end with a separator.
                    pef.Url = cUrlWebService + "DrateVio/EDIWS/PEF.asmx";
                    // 600000 ms is 10 minutes per call. One client instance is reused for every
                    // PEF in the list.
                    pef.Timeout = 600000; // 10 Mins

                    foreach (var itemPEF in pPEF)
                    {
                        // Each item has its own try, so an exception on one PEF is logged and the
                        // loop moves on to the next item instead of aborting the batch.
                        try
                        {
                            // sempre que for transmitir o pef, vamos validar se ele na tabela de auxiliar computa que o PEF já foi transmitido mais de três vezes
                            // se tiver transmitido já, geramos o log informando e enviamos para o próximo
                            using (var Gpefrepo = new gerardocumentoautomatico_pefRepositorio(pTransacao.getContext()))
                            {
                                // The auxiliary record is matched on group, company and the PEF's
                                // sequence. If none exists, the PEF is sent without any attempt
                                // limit.
                                var pefrep = Gpefrepo.Get(x => x.grupo == itemPEF.grupo 
                                                            && x.empresa == itemPEF.empresa
                                                            && x.sequenciapef == itemPEF.sequencia).FirstOrDefault();

                                if (pefrep != null)
                                {
                                    // The counter is checked before sending. For example, with a
                                    // counter of 2 it is raised to 3 and the PEF is sent; on the
                                    // next pass 3 >= 3 and the item is skipped.
                                    if (pefrep.tentativatransmitir >= 3)
                                    {
                                        string sMensagem = "Já foram efetuadas 3 tentativas de envio. Favor verifique o documento e se necessário atualize o documento para novo envio."; 
                                        plog.GravarLog(enuTipoLog.Trace, this.ToString() + ".ProcessarPEF", sMensagem, null, 133, itemPEF.grupo, itemPEF.empresa, null, null, null, null, itemPEF.sequencia);
                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.PEF, this.ToString() + ".ProcessarPEF", sMensagem, (int)itemPEF.codigousuario, 133, itemPEF.grupo, itemPEF.empresa, itemPEF.filial, itemPEF.unidade, null, null, itemPEF.sequencia);

                                        continue; // já vai pro próximo
                                    }
                                    else // incrementa 1 no controle
                                    {
                                        // The increment is saved before the web service call, so
                                        // an attempt counts even if the call throws or fails.
                                        pefrep.tentativatransmitir = pefrep.tentativatransmitir + 1;
                                        Gpefrepo.Atualizar(pefrep, "tentativatransmitir");
                                        Gpefrepo.SaveAll();
                                    }
                                }
                            }
                            RetornoPEF = pef.EnviarContratoFrete(itemPEF.grupo, itemPEF.empresa, itemPEF.sequencia);

                            // Item2 is logged as a trace in both the general log and the
                            // automatic-document log. Any other outcome is logged as a warning
                            // only.
                            if (RetornoPEF.SituacaoEnvio == SituacaoEnvio.Item2)
                            {
                                string sMensagem = RetornoPEF.MensagemCompleta;
                                plog.GravarLog(enuTipoLog.Trace, this.ToString() + ".ProcessarPEF", sMensagem, null, 133, itemPEF.grupo, itemPEF.empresa, null, null, null, null, itemPEF.sequencia);
                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.PEF, this.ToString() + ".ProcessarPEF", sMensagem, (int)itemPEF.codigousuario, 133, itemPEF.grupo, itemPEF.empresa, itemPEF.filial, itemPEF.unidade, null, null, itemPEF.sequencia);
                            }
                            else
                            {
                                // Only PEFs whose dratevioi is 2 trigger Contaapagar_PEF_Compor,
                                // and only on the non-Item2 branch.
                                if (itemPEF.dratevioi == 2)
                                    Contaapagar_PEF_Compor(itemPEF.grupo, itemPEF.empresa, itemPEF.sequencia, pTransacao, plog);

                                string sMensagem = RetornoPEF.MensagemCompleta;
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarPEF", sMensagem, null, 133, itemPEF.grupo, itemPEF.empresa, null, null, null, null, itemPEF.sequencia);
                            }
                        }
                        catch (Exception expPEF)
                        {
                            // The exception is written to both logs with the item's keys, and the
                            // Windows event log source is passed as well.
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarPEF", null, null, 133, itemPEF.grupo, itemPEF.empresa, null, null, null, null, itemPEF.sequencia, null, null, null, null, expPEF,
                                EventoWindowsLog, EventoWindowsFonte, null);

                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.PEF, this.ToString() + ".ProcessarPEF", expPEF, (int)itemPEF.codigousuario, 133, itemPEF.grupo, itemPEF.empresa, itemPEF.filial, itemPEF.unidade, null, null, itemPEF.sequencia);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarPEF", null, null, 133, pGrupo, pEmpresa, null, null, null, null, null, null, null, null, null, ex,
                                   EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// Prunes the transmission thread list. Dead threads are removed, and during shutdown live
        /// threads are waited on and then removed.
        /// </summary>
        private void RemoveThreadListaPEF(LogIncluir plog)
        {
            try
            {
                // The loop walks a ToList snapshot so Remove can modify the real list without
                // invalidating the enumeration.
                foreach (ControleEmissao itemControle in ControleExecucaoThreadPEF.ToList())
                {
                    if (!itemControle.thrd.IsAlive)
                    {
                        // plog may be null, as in the shutdown call pattern, so logging is skipped
                        // but pruning still happens.
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadPEF", itemControle.processo, itemControle.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        ControleExecucaoThreadPEF.Remove(itemControle);
                    }
                    else
                    {
                        // While the service keeps running, live threads are left in the list. Once
                        // bNonStop is false, Join blocks until each thread finishes.
                        if (!bNonStop)
                        {
                            itemControle.thrd.Join();
                            ControleExecucaoThreadPEF.Remove(itemControle);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // A failure while pruning is logged only when a log is available. With no log it
                // is silently swallowed.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadPEF", null, null, null, null, null, null, null, null, null, null, null, null, null, null, exp,
                                      EventoWindowsLog, EventoWindowsFonte, null);
                }
            }
        }

        /// <summary>
        /// Main polling loop for automatic PEF closing. It runs at least one cycle, repeats while
        /// bNonStop is true and the closing parameter stays enabled, and waits for outstanding
        /// threads on shutdown.
        /// </summary>
        private void ExecutarProcedimentoPEFEncerramento()
        {
            try
            {
                string cGefu = "";
                while (bNonStop)
                {
                    // Each cycle gets a fresh transaction and log, so state does not carry over
                    // from one poll to the next.
                    using (Transacao pTransacao = new Transacao())
                    {
                        // abre o log
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor,
                                                         EventoWindowsLog,
                                                         EventoWindowsFonte,
                                                         pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // Finished threads are removed first, so a group whose previous thread has
                        // ended can get a new one in this cycle.
                        RemoveThreadListaPEFEncerramento(plog);
                        using (var pefrepo = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                        {

                            // Candidates have a CIOT number, are not yet closed, are flagged for
                            // automatic closing and have fewer than 3 failed attempts. They are
                            // ordered oldest first by inclusion date. RegistraQtdDeTentativas
                            // raises that counter, so a PEF drops out after its third recorded
                            // failure.
                            var pefs = pefrepo.Get(x => !string.IsNullOrEmpty(x.numerociot) && x.dtencerramento == null && x.encerrarautomaticamente == 1 && x.qtdtentativaencerramento < 3).OrderBy(x => x.dtinc).ToList();

                            if (pefs.Count() > 0)
                            {

                                // PEFs are grouped by group, company and branch. Each group
                                // becomes the unit of work for one thread.
                                var lStrComNumeroCiots = from item in pefs
                                                         group item by new { item.grupo, item.empresa, item.filial } into grp
                                                         select new { grp.Key.grupo, grp.Key.empresa, grp.Key.filial, grp };

                                foreach (var item in lStrComNumeroCiots)
                                {
                                    // The control key joins the three codes with dots. For
                                    // example, group 1, company 2, branch 3 gives "1.2.3".
                                    cGefu = String.Format("{0}.{1}.{2}", item.grupo, item.empresa, item.filial);

                                    // A new thread starts only if no entry with this key is still
                                    // in the list. A branch whose closing thread is still running
                                    // is skipped until a later cycle.
                                    if (ControleExecucaoThreadPEFEncerramento.Where(x => x.processo == "PEFEncerramento"
                                                                                   && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        // Cria a thread e adiciona na lista de controle
                                        ControleEmissao itemControle = new ControleEmissao();
                                        itemControle.processo = "PEFEncerramento";
                                        itemControle.controle = cGefu;
                                        itemControle.dtexecucao = DateTime.Now;
                                        // The thread receives its own List copy of the group's
                                        // PEFs, taken from the grouping when the lambda runs.
                                        itemControle.thrd = new Thread(() => ThreadPEFEncerramento(item.grupo, item.empresa, item.filial, item.grp.Select(x => x).ToList()));
                                        itemControle.thrd.Start();
                                        ControleExecucaoThreadPEFEncerramento.Add(itemControle);
                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadPEFEncerramento", itemControle.processo, itemControle.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }
                    // The parameter is read after the cycle's work, so turning it off still allows
                    // the current cycle to finish and then ends the loop.
                    if (!ParametroSistema.processarEncerramentoAutomaticoPEF)
                    {
                        break;
                        // sair do while
                    }
                    // bNonStop is checked again so shutdown does not wait through a full sleep
                    // interval before exiting.
                    if (bNonStop)
                    {
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoPEFEncerramento));
                    }
                }
                // On shutdown, passing a null log makes the pruning join every live closing thread
                // without writing log entries.
                if (!bNonStop)
                {
                    RemoveThreadListaPEFEncerramento(null);
                }
            }
            catch (Exception exp)
            {
                // Errors that escape the loop end it. They go to the Windows event log because the
                // per-cycle log was disposed with its transaction.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, exp);
            }
        }

        /// <summary>
        /// Entry point for each closing thread. It opens its own transaction and log, since the
        /// polling loop's transaction is not shared across threads, then hands the group's PEFs to
        /// ProcessarEncerrarPEF.
        /// </summary>
        public void ThreadPEFEncerramento(int pGrupo, int pEmpresa, int pFilial, List<pagamentoeletronicofrete> pPEF)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    var plog = new LogIncluir(enuCodigoServico.ZaldeTor,
                                        EventoWindowsLog,
                                        EventoWindowsFonte,
                                        pTransacao.getContext());
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarEncerrarPEF(pGrupo, pEmpresa, pFilial, pPEF, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                // Any exception here ends only this thread. The polling loop later sees it as not
                // alive and removes its control entry.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Same pruning rules as RemoveThreadListaPEF, applied to the closing thread list.
        /// </summary>
        private void RemoveThreadListaPEFEncerramento(LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao itemControle in ControleExecucaoThreadPEFEncerramento.ToList())
                {
                    if (!itemControle.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadPEFEncerramento", itemControle.processo, itemControle.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        ControleExecucaoThreadPEFEncerramento.Remove(itemControle);
                    }
                    else
                    {
                        if (!bNonStop)
                        {
                            itemControle.thrd.Join();
                            ControleExecucaoThreadPEFEncerramento.Remove(itemControle);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadPEFEncerramento", null, null, null, null, null, null, null, null, null, null, null, null, null, null, exp,
                                      EventoWindowsLog, EventoWindowsFonte, null);
                }
            }
        }

        /// <summary>
        /// Records a failed closing attempt. It does nothing when pErro is false.
        /// </summary>
        private void RegistraQtdDeTentativas(bool pErro, Transacao pTransacao, LogIncluir plog, pagamentoeletronicofrete pPgtoeFrete)
        {
            if (pErro)
            {
                pagamentoeletronicofrete vPagamentoEletronicoFrete = new pagamentoeletronicofrete();
                try
                {
                    using (var pefEncerraRepo = new pagamentoeletronicofreteRepositorio(pTransacao.getContext()))
                    {
                        // The record is reloaded by its key inside this transaction rather than
                        // updating the passed-in instance. If it is not found, nothing is changed.
                        vPagamentoEletronicoFrete = pefEncerraRepo.Find(pPgtoeFrete.grupo, pPgtoeFrete.empresa, pPgtoeFrete.sequencia);
                        if (vPagamentoEletronicoFrete != null)
                        {
                            // This counter feeds the fewer-than-3 filter in the polling query. For
                            // example, going from 2 to 3 excludes the PEF from future cycles.
                            vPagamentoEletronicoFrete.qtdtentativaencerramento = vPagamentoEletronicoFrete.qtdtentativaencerramento + 1;
                            pefEncerraRepo.Atualizar(vPagamentoEletronicoFrete, "qtdtentativaencerramento");
                            pefEncerraRepo.SaveAll();
                        }
                    }
                }
                catch (Exception)
                {
                    // A save failure is logged as a warning with an empty message, and the
                    // exception is not rethrown, so the caller continues.
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarEncerrarPEF.ConsumirWebService", "", null, 133, pPgtoeFrete.grupo, pPgtoeFrete.empresa, null, null, null, null, pPgtoeFrete.sequencia);
                }
            }
        }
        #endregion

        #region REINF
        /// <summary>
        /// REINF polling loop. It uses the same pattern as the closing loop: a fresh transaction
        /// and log each cycle, a stop when processarREINF is disabled, and a sleep between cycles
        /// while the service runs.
        /// </summary>
        private void ThreadREINF()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        // abre o log
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor,
                                                         EventoWindowsLog,
                                                         EventoWindowsFonte,
                                                         pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);
                        // ProcessarREINF runs on this thread, so each cycle finishes before the
                        // parameter check and the sleep.
                        ProcessarREINF(pTransacao, plog);
                    }
                    if (!ParametroSistema.processarREINF)
                    {
                        break;
                        // sair do while
                    }
                    if (bNonStop)
                    {
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoREINF));
                    }
                }
            }
            catch (Exception exp)
            {
                // Exceptions that escape ProcessarREINF end the loop entirely and are recorded
                // only in the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, exp);
            }
        }
        #endregion
    }
}

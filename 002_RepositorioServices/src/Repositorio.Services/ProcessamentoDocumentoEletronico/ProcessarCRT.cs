/*
 * Renumbers pending CRTs in the background. ExecutarProcedimentoCRT polls for CRTs of the
 * renumbering inclusion type and groups them by grupo, empresa, filial and unidade. For each group
 * that has no entry in ControleExecucaoThreadCRT, it starts a worker thread. Each worker
 * (ThreadCRT) opens its own Transacao and LogIncluir and calls ProcessarCRT. ProcessarCRT runs
 * fnc_cte_automatico_ratearFuncao per CRT and renumbers each CTe, CRT or NFS it returns,
 * committing or rolling back once per CRT. The shared bNonStop flag drives the polling loop and
 * the shutdown path, which joins tracked threads before dropping them.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Prunes ControleExecucaoThreadValePedagio. Finished threads are always removed. Live
        /// threads are joined and removed only once bNonStop is false, so during shutdown the call
        /// blocks until every tracked thread has ended.
        /// </summary>
        private void RemoveThreadListaValePedagio(LogIncluir plog)
        {
            try
            {
                // Iterates a copy, so removing entries from the tracked list inside the loop does
                // not invalidate the enumerator.
                foreach (ControleEmissao item in ControleExecucaoThreadValePedagio.ToList())
                {
                    // A dead thread is logged as removed only when a logger was passed in.
                    if (!item.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(Enums.enuTipoLog.Debug, "ControleExecucaoThreadValePedagio", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        ControleExecucaoThreadValePedagio.Remove(item);
                    }
                    else if (!bNonStop)
                    {
                        // Blocks until the worker finishes, so the entry is removed only after its
                        // thread has stopped.
                        item.thrd.Join();
                        ControleExecucaoThreadValePedagio.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // With a null logger, cleanup errors are swallowed without any record.
                if (plog != null)
                    plog.GravarLog(Enums.enuTipoLog.Error, "ControleExecucaoThreadValePedagio", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Polling loop run while bNonStop is true. Each pass reads pending CRTs and starts at most
        /// one worker per grupo/empresa/filial/unidade key. When processarCRT_TrocarNumero is off
        /// it makes a single pass and returns.
        /// </summary>
        public void ExecutarProcedimentoCRT()
        {
            // Holds the key of the group currently being dispatched; it is rebuilt for every
            // group.
            string cGefu = "";
            try
            {
                while (bNonStop)
                {
                    // Each pass uses a fresh transaction and a logger bound to that transaction's
                    // context, and both are disposed before the sleep.
                    using (var transacao = new Transacao())
                    {
                        var plog = new LogIncluir(Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(plog.GravaLog);
                        // Runs before any new worker is launched, with this pass's logger.
                        RemoveThreadListaCRT(plog);

                        using (var repCRT = new crtRepositorio(transacao.getContext()))
                        {
                            // Lower date bound for the query: with DiaAnteriorProcessarDocumento =
                            // 3, this is the current time minus three days.
                            DateTime dDataInicio = DateTime.Now.AddDays(0 - ParametroSistema.DiaAnteriorProcessarDocumento);
                            List<crt> listaCRTPendentes = repCRT.BuscarCRTTipoInclusaoTrocarNumero(ParametroSistema.TipoInclusaoCRT_TrocarNumero, dDataInicio);

                            // When nothing is pending, no thread is started and the loop goes
                            // straight to the interval check and sleep.
                            if (listaCRTPendentes.Count() > 0)
                            {
                                // One bucket per grupo/empresa/filial/unidade, each keeping its
                                // own CRTs, so each worker only sees documents of a single unit.
                                var processarGefu = listaCRTPendentes.GroupBy(x => new
                                {
                                    x.grupo,
                                    x.empresa,
                                    x.filial,
                                    x.unidade
                                }).Select(y => new
                                {
                                    grupo = y.Key.grupo,
                                    empresa = y.Key.empresa,
                                    filial = y.Key.filial,
                                    unidade = y.Key.unidade,
                                    crts = y
                                });
                                foreach (var item in processarGefu)
                                {
                                    cGefu = string.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, item.filial, item.unidade);
                                    // A group whose key is still in the list is skipped on this
                                    // pass, so two workers never run for the same key at once; its
                                    // CRTs wait for a later pass.
                                    if (ControleExecucaoThreadCRT.Where(x => x.controle == cGefu).FirstOrDefault() == null) // não existe ainda
                                    {
                                        var c = new ControleEmissao();
                                        c.processo = "CRT";
                                        c.controle = cGefu;
                                        c.dtexecucao = DateTime.Now;
                                        // The lambda captures this iteration's group, so each
                                        // thread gets only its own CRTs; the ToList copy is built
                                        // when the worker runs.
                                        c.thrd = new System.Threading.Thread(() => ThreadCRT(item.grupo, item.empresa, item.filial, item.unidade, item.crts.ToList()));
                                        c.thrd.Start();
                                        // The thread is started before it is tracked, so it may
                                        // already be running, or finished, when its entry is
                                        // added.
                                        ControleExecucaoThreadCRT.Add(c);
                                        plog.GravarLog(Enums.enuTipoLog.Debug, "ControleExecucaoThreadCRT", c.processo, c.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }
                    // Leaving here skips both the sleep and the shutdown cleanup below.
                    if (!ParametroSistema.processarCRT_TrocarNumero)
                        break;
                    // Sleeps only while still running, so a stop request made during the pass
                    // exits without waiting an extra interval.
                    if (bNonStop)
                        System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }
                // Shutdown path: the cleanup runs without a logger, so errors raised in it are not
                // logged.
                if (!bNonStop)
                    RemoveThreadListaCRT(null);
            }
            catch (Exception e)
            {
                // Any exception that escapes a pass ends the polling loop for good. It is written
                // only to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }
        /// <summary>
        /// Worker body. It gives ProcessarCRT a transaction and logger owned by this thread,
        /// because the polling loop disposes its own after each pass.
        /// </summary>
        private void ThreadCRT(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<crt> pCRT)
        {
            try
            {
                using (var transacao = new Transacao())
                {
                    var plog = new LogIncluir(Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                    transacao.SetProcedureLog(plog.GravaLog);
                    ProcessarCRT(pGrupo, pEmpresa, pFilial, pUnidade, pCRT, transacao, plog);
                }
            }
            catch (Exception e)
            {
                // Errors that escape ProcessarCRT or the transaction setup go to the Windows event
                // log, and the thread then ends.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }
        /// <summary>
        /// For each CRT in pCRT, opens a transaction and runs fnc_cte_automatico_ratearFuncao. It
        /// then renumbers the documents the function returns, dispatching on tipodocumento to
        /// trocarNumeroConhecimento, trocarNumeroCRT or trocarNumeroNotaFiscalServico. The
        /// transaction is committed only if every result succeeds. Failures are logged and the loop
        /// moves to the next CRT.
        /// </summary>
        public void ProcessarCRT(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<crt> pCRT, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Keys of CRTs already renumbered in this call. The function may return CRTs other
                // than the one passed in, and recording them makes later entries of pCRT with the
                // same key be skipped.
                var listaTratar = new List<crt>();
                foreach (var crt in pCRT)
                {
                    // Matches on grupo, empresa, filial, unidade, diferenciadorsequencia and
                    // sequencia; a match means the CRT was already handled through an earlier
                    // CRT's results.
                    if (!listaTratar.Exists(x => x.grupo == crt.grupo && x.empresa == crt.empresa && x.filial == crt.filial && x.unidade == crt.unidade && x.diferenciadorsequencia == crt.diferenciadorsequencia && x.sequencia == crt.sequencia))
                    {
                        // Set once the transaction has already been ended (rolled back or
                        // committed) by a failure, so the final commit below is skipped.
                        bool bContinue = false;
                        // One transaction per CRT, so a failure undoes only the renumbering done
                        // for this CRT.
                        pTransacao.Begin();
                        try
                        { 
                        using (var repFunction = new fnc_cte_automatico_ratearFuncao(pTransacao.getContext()))
                        {
                            // Results are handled in order. If usuarioemissor is null, .Value
                            // throws and the inner catch rolls back.
                            foreach (var item in repFunction.Executar((int)Enums.enuTipoDocEmissao.RateioCRT, crt.grupo, crt.empresa, crt.filial, crt.unidade, crt.diferenciadorsequencia, null, crt.sequencia, crt.usuarioemissor.Value))
                            {
                                // An error row stops processing of this CRT. Its own flag decides
                                // whether the work so far is kept or undone.
                                if (item.erro)
                                {
                                    bContinue = true;

                                    // When efetuarrollback is false, the commit keeps the
                                    // documents already renumbered before this error row.
                                    if (item.efetuarrollback)
                                        pTransacao.Rollback();
                                    else
                                        pTransacao.Commit();

                                    string cMensagem = item.mensagem;
                                    plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", cMensagem, null, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                    // The automatic-emission log uses the severity supplied by the
                                    // function (tipolog), unlike the fixed Error level of the
                                    // other failure paths.
                                    plog.GravarLogDocumentoAutomatico(item.tipolog, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", cMensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                    // Leaves the result loop; bContinue keeps the commit below
                                    // from running on a transaction that has already ended.
                                    break;
                                }
                                else
                                {
                                    string cMensagem = item.mensagem;
                                    plog.GravarLog(Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarCRT", cMensagem, null, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                    // Result rows of any type other than CTe, RateioCRT or NFS are
                                    // only logged at Debug level and change nothing.
                                    if (item.tipodocumento == (int)Enums.enuTipoDocEmissao.CTe)
                                    {
                                        // Looks up the conhecimento by the full key including
                                        // serie; a missing record rolls back this CRT's whole
                                        // transaction.
                                        var CTe = new conhecimentoRepositorio(pTransacao.getContext()).Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                        if (CTe == null)
                                        {
                                            cMensagem = "Não foi possível localizar o conhecimento.";
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", cMensagem, null, (int)Enums.enuTipoDocEmissao.CTe, item.grupo, item.empresa,item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", cMensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.CTe, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            break;
                                        }
                                        // Renumbering runs inside this CRT's transaction; an error
                                        // here undoes it along with every earlier result.
                                        var retorno = trocarNumeroConhecimento(CTe, pTransacao, plog);
                                        if (retorno.erro)
                                        {
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", retorno.mensagem, null, (int)Enums.enuTipoDocEmissao.CTe, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessaCRT", retorno.mensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.CTe, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            break;
                                        }
                                    }
                                    else if (item.tipodocumento == (int)Enums.enuTipoDocEmissao.RateioCRT)
                                    {
                                        // Unlike the CTe and NFS lookups, this Find call is not
                                        // given the serie.
                                        var registroCRT = new crtRepositorio(pTransacao.getContext()).Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.numero);
                                        if (registroCRT == null)
                                        {
                                            cMensagem = "Não foi possível localizar o crt.";
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", cMensagem, null, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", cMensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            break;
                                        }
                                        var retorno = trocarNumeroCRT(registroCRT, pTransacao, plog);
                                        // Only a successfully renumbered CRT is recorded, using
                                        // the key of the record found rather than that of the
                                        // loop's crt.
                                        if (!retorno.erro)
                                        {
                                            // Only the key fields are filled, since this entry is
                                            // used solely for the Exists check above.
                                            listaTratar.Add(new crt()
                                            {
                                                grupo = registroCRT.grupo,
                                                empresa = registroCRT.empresa,
                                                filial = registroCRT.filial,
                                                unidade = registroCRT.unidade,
                                                diferenciadorsequencia = registroCRT.diferenciadorsequencia,
                                                sequencia = registroCRT.sequencia
                                            });
                                        }
                                        else
                                        {
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", retorno.mensagem, null, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", retorno.mensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.RateioCRT, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            break;
                                        }
                                    }
                                    else if (item.tipodocumento == (int)Enums.enuTipoDocEmissao.NFS)
                                    {
                                        // Same pattern as the CTe branch: a missing note or a
                                        // failed renumber rolls back and logs at Warning and
                                        // Error.
                                        var registroNFS = new notafiscalservicoRepositorio(pTransacao.getContext()).Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                        if (registroNFS == null)
                                        {
                                            cMensagem = "Não foi possível localizar a nota fiscal serviço.";
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", cMensagem, null, (int)Enums.enuTipoDocEmissao.NFS, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", cMensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.NFS, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            break;
                                        }
                                        var retorno = trocarNumeroNotaFiscalServico(registroNFS, pTransacao, plog);
                                        if (retorno.erro)
                                        {
                                            pTransacao.Rollback();
                                            bContinue = true;
                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarCRT", retorno.mensagem, null, (int)Enums.enuTipoDocEmissao.NFS, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            plog.GravarLogDocumentoAutomatico((int)Enums.enuTipoLog.Error, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.emitirDocEletronico, this.ToString() + ".ProcessarCRT", retorno.mensagem, crt.codigousuario.Value, (int)Enums.enuTipoDocEmissao.NFS, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Reached with bContinue false only when every result row succeeded or no
                        // rows came back, so an empty result still commits.
                        if (!bContinue)
                            pTransacao.Commit();
                        }
                        catch (Exception erro)
                        {
                            // Any exception while handling this CRT undoes its transaction and is
                            // logged; the loop then continues with the next CRT.
                            pTransacao.Rollback();
                            plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarCRT", null, null, null, null, null, null, null, null, null, null, null, null, null, null, erro, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }
                }
            }
            catch (Exception errogeral)
            {
                // Catches what escapes the per-CRT handling, such as a failing rollback or log
                // call, and stops processing the remaining CRTs.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarCRT", null, null, null, null, null, null, null, null, null, null, null, null, null, null, errogeral, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

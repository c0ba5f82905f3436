/*
 * Runs a polling loop that finds Fusion integration work (pending deliveries, settled loads and,
 * optionally, occurrences) and hands each batch to its own background thread. Each pass opens a
 * fresh Transacao and LogIncluir and reads candidate rows from the last N days that have fewer
 * than three attempts. It groups them by grupo and empresa and starts one thread per group, unless
 * ControleExecucaoThreadIntegracaoFusion already holds an entry with the same processo and
 * "grupo.empresa" key. That shared list is what keeps a group from getting a second thread: the
 * loop adds entries, and RemoveThreadListaIntegracaoFusion is called at the start of each pass and
 * at shutdown. Every thread wrapper opens its own transaction and log, then delegates to a
 * Processar method; failed delivery sends raise the row's attempt counter.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.Fusion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region INTEGRAÇÃO FUSION

        /// <summary>
        /// Keeps looping while bNonStop is true; when processarIntegracaoFUSION is false it makes a
        /// single pass and returns. Any exception escaping a pass is written to the Windows event
        /// log and ends the method, and with it the loop.
        /// </summary>
        public void ExecutarProcedimentoIntegracaoFusion()
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao vTransacao = new Transacao())
                    {
                        LogIncluir vLogEntrada = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, vTransacao.getContext(), false, false, false, false, false);
                        // Passes GravaLog to the transaction as its log procedure; the log was
                        // built on the same context that the repositories below use.
                        vTransacao.SetProcedureLog(vLogEntrada.GravaLog);
                        
                        // Called with this pass's log before any new thread is considered, so the
                        // duplicate checks below see the control list as this call leaves it.
                        RemoveThreadListaIntegracaoFusion(vLogEntrada);
                        String cGefu = "";

                        // Lower bound on record dates: with DiaAnteriorProcessarDocumento = 7,
                        // only rows dated on or after now minus seven days qualify. The same bound
                        // filters deliveries by dtinc and loads by dtvinculacao.
                        DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-1 * ParametroSistema.DiaAnteriorProcessarDocumento);

                        #region BUSCA TODOS OS REGISTROS DA integracaofusion_entrega QUE ESTABELECIDO

                        using (integracaofusion_entregaRepositorio vRepositorioIntegracaoFusionEntrega = new integracaofusion_entregaRepositorio(vTransacao.getContext()))
                        {
                            List<integracaofusion_entrega> vLista = null;
                            // A row is picked with 0, 1 or 2 failed sends; the third failure sets
                            // the counter to 3 and the row is never selected again.
                            vLista = vRepositorioIntegracaoFusionEntrega.Get(x => x.situacaointegracao == 1 &&        // Aguardando Processamento
                                                                            x.dtinc >= dtInclusaoFiltro &&      // Busca somente registro dos ultimos X dias
                                                                            x.qtdtentativatransmissao < 3)      // Até 3 tentativas de envio
                                                                .OrderBy(x => x.grupo).ThenBy(x => x.empresa)   // Ordena por grupo e empresa
                                                                .ToList();
                            if (vLista.Count() > 0)
                            {
                                // One entry per distinct grupo and empresa pair, with agrupado
                                // holding that pair's rows; the query's ordering means threads are
                                // started grupo by grupo.
                                var vLstAgrupado = vLista.GroupBy(x => new { x.grupo, x.empresa }).Select(y => new { y.Key.grupo, y.Key.empresa, agrupado = y }).ToList();
                                foreach (var item in vLstAgrupado)
                                {
                                    // Key for the control list, e.g. grupo 5 and empresa 12 give
                                    // "5.12".
                                    cGefu = string.Format("{0}.{1}", item.grupo, item.empresa);
                                    // Skips the pair while a control entry for it exists, so one
                                    // pair never gets a second delivery thread; its rows are
                                    // simply queried again on a later pass.
                                    if (ControleExecucaoThreadIntegracaoFusion.Where(x => ((x.processo == "INTEGRACAOFUSION") && (x.controle == cGefu))).FirstOrDefault() == null)
                                    {
                                        ControleEmissao vControle = new ControleEmissao();
                                        vControle.processo = "INTEGRACAOFUSION";
                                        vControle.controle = cGefu;
                                        vControle.dtexecucao = DateTime.Now;
                                        // The delegate captures the foreach variable, which C#
                                        // creates fresh on each iteration, so every thread gets
                                        // its own group. ProcessarIntegracaoFusion reads only id,
                                        // grupo and empresa from these rows and reloads by id
                                        // before any update.
                                        vControle.thrd = new Thread(delegate () { ThreadIntegracaoFusion(item.grupo, item.empresa, item.agrupado.ToList()); });
                                        vControle.thrd.Start();
                                        // Added after Start, so the entry appears only once the
                                        // thread is already running.
                                        ControleExecucaoThreadIntegracaoFusion.Add(vControle);
                                        vLogEntrada.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadIntegracaoFusion", vControle.processo, vControle.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                        #endregion

                        #region BUSCA TODOS OS INTEGRAÇÃO FUSION DE CARGAS

                        using (integracaofusion_cargaRepositorio vRepositorioIntegracaoFusionCarga = new integracaofusion_cargaRepositorio(vTransacao.getContext()))
                        {
                            List<integracaofusion_carga> vLista = null;
                            // Same pattern as deliveries, but with its own processo name, so a
                            // pair can have a delivery thread and a load thread at the same time.
                            vLista = vRepositorioIntegracaoFusionCarga.Get(x => x.situacao == 2 &&  // Baixada 
                                                                                x.situacaoconfirmacaofusion == 1 && // Confirmação ainda não gerado 
                                                                                x.dtvinculacao >= dtInclusaoFiltro &&   // Busca somente registro dos ultimos X dias
                                                                                x.numerovinculado < 1000000 && // não pegar cargas agrupadas com pedido de entrega
                                                                                x.qtdtentativatransmissao < 3   // Até 3 tentativas de envio
                                                                    ).OrderBy(x => x.grupo).ThenBy(x => x.empresa)  // Ordena por grupo e empresa
                                                                     .ToList();

                            if (vLista.Count() > 0)
                            {
                                var vLstAgrupado = vLista.GroupBy(x => new { x.grupo, x.empresa }).Select(y => new { y.Key.grupo, y.Key.empresa, agrupado = y }).ToList(); ;
                                foreach (var item in vLstAgrupado)
                                {
                                    cGefu = string.Format("{0}.{1}", item.grupo, item.empresa);
                                    if (ControleExecucaoThreadIntegracaoFusion.Where(x => ((x.processo == "INTEGRACAOFUSIONCARGA") && (x.controle == cGefu))).FirstOrDefault() == null)
                                    {
                                        ControleEmissao vControle = new ControleEmissao();
                                        vControle.processo = "INTEGRACAOFUSIONCARGA";
                                        vControle.controle = cGefu;
                                        vControle.dtexecucao = DateTime.Now;
                                        vControle.thrd = new Thread(delegate () { ThreadIntegracaoFusionCarga(item.grupo, item.empresa, item.agrupado.ToList()); });
                                        vControle.thrd.Start();
                                        ControleExecucaoThreadIntegracaoFusion.Add(vControle);
                                        vLogEntrada.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadIntegracaoFusion", vControle.processo, vControle.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                        #endregion

                        #region BUSCA TODAS OCORRENCIAS PENDENTEs PARA ENVIAR PARA A FUSION
                        // Se o processamento estiver marcado para processar ocorrencias da fusion
                        if (ParametroSistema.processarImportacaoOcorrenciaFusion)
                        {
                            // Occurrences are not split by grupo and empresa: the fixed key allows
                            // at most one occurrence thread in the control list.
                            if (ControleExecucaoThreadIntegracaoFusion.Where(x => ((x.processo == "INTEGRACAOFUSIONOCORRENCIA") && (x.controle == "INTEGRACAOFUSIONOCORRENCIA"))).FirstOrDefault() == null)
                            {
                                ControleEmissao vControle = new ControleEmissao();
                                vControle.processo = "INTEGRACAOFUSIONOCORRENCIA";
                                vControle.controle = "INTEGRACAOFUSIONOCORRENCIA";
                                vControle.dtexecucao = DateTime.Now;
                                vControle.thrd = new Thread(delegate () { ThreadIntegracaoFusionOcorrencia(); });
                                vControle.thrd.Start();
                                ControleExecucaoThreadIntegracaoFusion.Add(vControle);
                                vLogEntrada.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadIntegracaoFusion", vControle.processo, vControle.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                            }
                        }
                        #endregion
                    }

                    // Checked after the transaction is disposed; with the flag off the loop
                    // performs exactly one pass, and the threads it started keep running on their
                    // own.
                    if (!ParametroSistema.processarIntegracaoFUSION)
                        break;
                    // Sleeps only if no stop was requested during the pass; the wait length comes
                    // from BuscaTempoPadrao applied to TempoPadraoIntegracaoFusion.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoIntegracaoFusion));
                }
                // Reached when bNonStop became false, and the call is made with no log. After a
                // break caused by the parameter, bNonStop is still true, so this call is skipped.
                if (!bNonStop)
                    RemoveThreadListaIntegracaoFusion(null);
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Thread entry point for one grupo and empresa batch of deliveries. It opens its own
        /// Transacao and log instead of using the loop's, and catches everything so no exception
        /// escapes the thread, where .NET would end the process.
        /// </summary>
        private void ThreadIntegracaoFusion(int pGrupo, int pEmpresa, List<integracaofusion_entrega> pListaEntregas)
        {
            try
            {
                using (Transacao vTransacao = new Transacao())
                {
                    LogIncluir vLogEntrada = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, vTransacao.getContext(), false, false, false, false, false);
                    vTransacao.SetProcedureLog(vLogEntrada.GravaLog);
                    ProcessarIntegracaoFusion(pGrupo, pEmpresa, pListaEntregas, vTransacao, vLogEntrada);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Sends each delivery to the Fusion web service one at a time on the caller's transaction.
        /// Each item has its own try, so one failure does not stop the rest; a reported error or an
        /// exception is logged with grupo, empresa and id, and qtdtentativatransmissao is raised by
        /// one. A successful send changes nothing here. pGrupo and pEmpresa are not read; the
        /// values logged come from each item.
        /// </summary>
        public void ProcessarIntegracaoFusion(int pGrupo, int pEmpresa, List<integracaofusion_entrega> pListaEntregas, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                foreach (integracaofusion_entrega item in pListaEntregas)
                {
                    try
                    {
                        using (Fusion vFusion = new Fusion())
                        {
                            // A new proxy is created and disposed for every delivery, and its
                            // address is cUrlWebService with the fixed service path appended, so
                            // that base supplies everything before the path, including any
                            // trailing slash.
                            vFusion.Url = cUrlWebService + "DrateVio/EDIWS/Fusion.asmx";
                            RetornoWSEnviarEntrega vRetornoWS = vFusion.EnviarEntrega(item.id);
                            // erro marks a failure the service reported without throwing, and
                            // mensagem becomes the warning text.
                            if (vRetornoWS.erro)
                            {
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarIntegracaoFusion", vRetornoWS.mensagem, null, null, item.grupo, item.empresa, null, null, null, null, item.id);
                                using (integracaofusion_entregaRepositorio rep = new integracaofusion_entregaRepositorio(pTransacao.getContext()))
                                {
                                    // Reloads the row by id in this transaction's context and
                                    // updates only the counter column, saving at once so each
                                    // failure is stored even if later items fail. Example: a row
                                    // at 2 goes to 3 and drops out of the next query.
                                    integracaofusion_entrega vEntrega = rep.Find(item.id);
                                    vEntrega.qtdtentativatransmissao = vEntrega.qtdtentativatransmissao + 1;
                                    rep.Atualizar(vEntrega, new string[] { "qtdtentativatransmissao" });
                                    rep.SaveAll();
                                }
                            }
                        }
                    }
                    catch (Exception iex)
                    {
                        // An exception from the call itself counts as a failed attempt, the same
                        // as a reported error. If this counter update throws, control goes to the
                        // outer catch and the rest of the batch is not sent.
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegracaoFusion", iex.Message, null, null, item.grupo, item.empresa, null, null, null, null, item.id);
                        using (integracaofusion_entregaRepositorio rep = new integracaofusion_entregaRepositorio(pTransacao.getContext()))
                        {
                            integracaofusion_entrega vEntrega = rep.Find(item.id);
                            vEntrega.qtdtentativatransmissao = vEntrega.qtdtentativatransmissao + 1;
                            rep.Atualizar(vEntrega, new string[] { "qtdtentativatransmissao" });
                            rep.SaveAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when an exception escapes the per-item handling, e.g. from a
                // counter update; the remaining items of the batch are not processed.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegracaoFusion", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Same wrapper as ThreadIntegracaoFusion, for a grupo and empresa batch of loads,
        /// delegating to ProcessarIntegracaoFusionCarga.
        /// </summary>
        private void ThreadIntegracaoFusionCarga(int pGrupo, int pEmpresa, List<integracaofusion_carga> pListaCargas)
        {
            try
            {
                using (Transacao vTransacao = new Transacao())
                {
                    LogIncluir vLogEntrada = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, vTransacao.getContext(), false, false, false, false, false);
                    vTransacao.SetProcedureLog(vLogEntrada.GravaLog);
                    ProcessarIntegracaoFusionCarga(pGrupo, pEmpresa, pListaCargas, vTransacao, vLogEntrada);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Wrapper for the single occurrence thread; it takes no batch, so
        /// ProcessarIntegracaoFusionOcorrencia receives only the new transaction and log.
        /// </summary>
        private void ThreadIntegracaoFusionOcorrencia()
        {
            try
            {
                using (Transacao vTransacao = new Transacao())
                {
                    LogIncluir vLogEntrada = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, vTransacao.getContext(), false, false, false, false, false);
                    vTransacao.SetProcedureLog(vLogEntrada.GravaLog);
                    ProcessarIntegracaoFusionOcorrencia(vTransacao, vLogEntrada);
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

/*
 * Polls a queue of vale pedágio requests and transmits each one to an integration web service on
 * worker threads. ExecutarProcedimentoValePedagio loops while bNonStop is set, reads rows with
 * situacao 1 included within the configured number of days, groups them by grupo, empresa and
 * filial, and starts one thread per group whose key is not already in
 * ControleExecucaoThreadValePedagio. Each thread runs ThreadValePedagio, which opens its own
 * Transacao and log and calls ProcessarValePedagio. That method sends each item and moves its
 * queue row to situacao 2 or 3, or raises tentativatransmitir, so the row drops out of later
 * selections or is retried.
 */
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using Services.WS.ValePedagio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs until bNonStop is cleared, the processarValePedagio parameter is off, or an
        /// exception escapes. Each pass uses a fresh Transacao and log, and the thread list is
        /// shared with the worker threads.
        /// </summary>
        public void ExecutarProcedimentoValePedagio()
        {
            // Declared outside the loop so it holds the group key for the whole method; it is
            // reassigned for each group before use.
            string cGefu = "";

            try
            {
                while (bNonStop)
                {
                    using (Transacao license = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, license.getContext(), false, false, false, false, false);
                        license.SetProcedureLog(plog.GravaLog);

                        // Called at the start of every pass, before any new thread is registered,
                        // with this pass's log.
                        RemoveThreadListaValePedagio(plog);

                        // Sets the lower bound of the inclusion date. With
                        // DiaAnteriorProcessarDocumento = 5 it is now minus five days, and older
                        // pending rows are never selected.
                        DateTime dtInclusaoFiltro = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorProcessarDocumento * -1);

                        using (gerardocumentoautomatico_valepedagioRepositorio _gerardocumentoautomatico_valepedagioRepositorio = new gerardocumentoautomatico_valepedagioRepositorio(license.getContext()))
                        {
                            // Only situacao 1 rows are read, so rows set to 2 or 3 are left out of
                            // later passes. The ordering only fixes the order of groups and of
                            // items within each group.
                            var dados = _gerardocumentoautomatico_valepedagioRepositorio.Get(x => x.situacao == 1 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.grupo).ThenBy(x => x.empresa).ThenBy(x => x.filial).ThenBy(x => x.unidade).ToList();
                           
                            if (dados.Count() > 0)
                            {
                                var GEFU = (from x in dados
                                            group x
                                            by new { x.grupo, x.empresa, x.filial }
                                            into y
                                            select new { y.Key.grupo, y.Key.empresa, y.Key.filial, @group = y }).ToList();

                                foreach (var item in GEFU)
                                {
                                    // The key joins the three group fields with dots: grupo 1,
                                    // empresa 2, filial 3 gives "1.2.3". It is the unit of
                                    // deduplication, so one group never has two registered
                                    // threads.
                                    cGefu = $"{item.grupo}.{item.empresa}.{item.filial}";
                                    var Thread = ControleExecucaoThreadValePedagio.Where(x => x.controle == cGefu).FirstOrDefault();

                                    // If the group's key is still in the list, its rows are
                                    // skipped this pass even when new rows arrived. They stay at
                                    // situacao 1 and are picked up once the key is gone.
                                    if (Thread == null)
                                    {
                                        ControleEmissao controleEmissao = new ControleEmissao { processo = "VALEPEDAGIO", controle = cGefu, dtexecucao = DateTime.Now };
                                        // The delegate captures the per-iteration foreach
                                        // variable, so each thread gets its own group. ToList
                                        // gives the thread a separate list of that group's rows.
                                        controleEmissao.thrd = new Thread(delegate () { ThreadValePedagio(item.grupo, item.empresa, item.filial, item.group.ToList()); });
                                        controleEmissao.thrd.Start();

                                        // The entry is added after Start, recording the key and
                                        // start time under process "VALEPEDAGIO" so later passes
                                        // can find it.
                                        ControleExecucaoThreadValePedagio.Add(controleEmissao);
                                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThreadValePedagio", controleEmissao.processo, controleEmissao.controle, null, null, null, null, null, null, null, null, "ADICIONADO");

                                    }

                                }

                            }
                        }
                    }

                    // With the parameter off, the loop runs exactly one pass and exits without
                    // sleeping.
                    if (!ParametroSistema.processarValePedagio)
                        break;

                    // Waits the interval computed from TempoPadraoProcessamento and
                    // TipoIntervaloProcessamento. The check skips the wait when a stop was
                    // requested during the pass.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }


                // Runs only when the loop ended because bNonStop was cleared, not after the
                // parameter break. No log is passed because the pass's Transacao is already
                // disposed.
                if (!bNonStop)
                    RemoveThreadListaValePedagio(null);
            }
            catch (Exception ex)
            {
                // The catch is outside the while, so any exception here ends polling for good and
                // is only recorded in the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }

        }
        
        /// <summary>
        /// Thread entry point. It builds a separate Transacao and log so the worker does not share
        /// the polling loop's context.
        /// </summary>
        public void ThreadValePedagio(int pGrupo, int pEmpresa, int pFilial, List<gerardocumentoautomatico_valepedagio> pValePedagio)
        {
            try
            {
                // The using disposes the worker's context when processing ends, whether it returns
                // normally or throws.
                using (Transacao license = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, license.getContext(), false, false, false, false, false);
                    license.SetProcedureLog(plog.GravaLog);

                    ProcessarValePedagio(pGrupo, pEmpresa, pFilial, pValePedagio, license, plog);
                }
            } 
            catch (Exception ex)
            {
                // Catching here keeps an exception from escaping the thread, since an unhandled
                // thread exception in .NET ends the process.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Handles one group's items in order on the given transaction. Each item has its own try
        /// blocks, so one item's failure is logged and counted without stopping the rest.
        /// </summary>
        public void ProcessarValePedagio(int pGrupo, int pEmpresa, int pFilial, List<gerardocumentoautomatico_valepedagio> pValePedagio, Transacao pTransacao, LogIncluir plog)
        {
            string cErro = "";

            try
            {
                // One web service client is built per call and reused for every item in the group.
                using (ValePedagio integra = new ValePedagio())
                {
                    integra.Url = cUrlWebService + "DrateVio/EDIWS/IntegracaoValePedagio.asmx";
                    // Allows up to 300000 ms, five minutes, per Transmitir call.
                    integra.Timeout = 300000;

                    using (valepedagioRepositorio _valepedagioRepositorio = new valepedagioRepositorio(pTransacao.getContext()))
                    {
                        foreach (var item in pValePedagio)
                        {
                            // Reset per item. It is set only when the service returns Erro or an
                            // exception occurs, and it drives the retry counter below.
                            bool bErroTransmissao = false;
                            try
                            {

                                // Looks up the document by the queue row's key, without the queue
                                // sequencia.
                                valepedagio _valepedagio = _valepedagioRepositorio.Find(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, (int)item.sequenciadocumento);

                                // Writes an error log entry with the item's key when the document
                                // is missing.
                                if (_valepedagio == null)
                                {
                                    cErro = "Processo Abortado! Vale pedágio não encontrado.";
                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarValePedagio", cErro, null, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequenciadocumento);
                                }

                                // Items linked to a PEF are skipped without touching the queue
                                // row, so it stays at situacao 1 and is selected again on later
                                // passes inside the date window.
                                if (_valepedagio.vinculadopef == 1)
                                    continue;

                                // A document whose situacaointerno is not 1 is not transmitted.
                                // Its queue row is set to situacao 2 so it leaves the selection.
                                if (_valepedagio.situacaointerno != 1)
                                {
                                    using (gerardocumentoautomatico_valepedagioRepositorio _gerardocumentoautomatico_valepedagioRepositorio = new gerardocumentoautomatico_valepedagioRepositorio(pTransacao.getContext()))
                                    {
                                        gerardocumentoautomatico_valepedagio _gerardocumentoautomatico_valepedagio = _gerardocumentoautomatico_valepedagioRepositorio.Find(item.sequencia, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, (int)item.sequenciadocumento);
                                        if (_gerardocumentoautomatico_valepedagio != null)
                                        {
                                            _gerardocumentoautomatico_valepedagio.situacao = 2;
                                            _gerardocumentoautomatico_valepedagioRepositorio.Atualizar(_gerardocumentoautomatico_valepedagio, "situacao");
                                            _gerardocumentoautomatico_valepedagioRepositorio.SaveAll();
                                        }
                                    }
                                    continue;
                                }

                                // Sends the document by its key and returns a result with a status
                                // and a full message.
                                RetornoValePedagio retorno = integra.Transmitir(item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, (int)item.sequenciadocumento);

                                // For any status other than Erro, the full message is logged and
                                // the queue row is set to situacao 2, ending its processing.
                                if (retorno.SituacaoEnvio != global::Services.WS.ValePedagio.enumSituacaoEnvio.Erro) 
                                {
                                    cErro = retorno.MensagemCompleta;
                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarValePedagio", cErro, null, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequenciadocumento);

                                    using (gerardocumentoautomatico_valepedagioRepositorio _gerardocumentoautomatico_valepedagio05 = new gerardocumentoautomatico_valepedagioRepositorio(pTransacao.getContext()))
                                    {
                                        gerardocumentoautomatico_valepedagio _gerardocumentoautomatico_valepedagio = _gerardocumentoautomatico_valepedagio05.Find(item.sequencia, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, (int)item.sequenciadocumento);
                                        _gerardocumentoautomatico_valepedagio.situacao = 2;
                                        _gerardocumentoautomatico_valepedagio05.Atualizar(_gerardocumentoautomatico_valepedagio, "situacao");
                                        _gerardocumentoautomatico_valepedagio05.SaveAll();
                                    }

                                    continue;
                                }

                                // Only the Erro status reaches here. It is logged as a warning and
                                // in the automatic-document log, and marked for a retry count
                                // below.
                                bErroTransmissao = true;
                                cErro = retorno.MensagemCompleta;
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarValePedagio", cErro, null, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequenciadocumento);
                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica.Envio_VALE_PEDAGIO, ToString() + ".ProcessarValePedagio", cErro, 1, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequenciadocumento);
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from lookup, transmission or updates count as failed
                                // attempts, the same as an Erro status.
                                bErroTransmissao = true;
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarValePedagio", null, null, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica.Envio_VALE_PEDAGIO, ToString() + ".ProcessarValePedagio", ex, 1, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequenciadocumento);
                            }
                            
                            try
                            {
                                if (bErroTransmissao)
                                {
                                    // A fresh repository reloads the queue row to increment its
                                    // attempt counter.
                                    using (gerardocumentoautomatico_valepedagioRepositorio _gerardocumentoautomatico_valepedagio = new gerardocumentoautomatico_valepedagioRepositorio(pTransacao.getContext()))
                                    {
                                        gerardocumentoautomatico_valepedagio gda = _gerardocumentoautomatico_valepedagio.Find(item.sequencia, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, (int)item.sequenciadocumento);

                                        gda.tentativatransmitir += 1;

                                        // The third failure ends retries: counter 0 becomes 1 and
                                        // then 2 with the row still pending, and at 3 situacao
                                        // becomes 3 so the row is no longer selected.
                                        if (gda.tentativatransmitir >= 3)
                                        {
                                            gda.situacao = 3;
                                            // Only the named columns are passed to Atualizar, and
                                            // SaveAll persists them.
                                            _gerardocumentoautomatico_valepedagio.Atualizar(gda, "tentativatransmitir", "situacao");
                                        } else
                                            _gerardocumentoautomatico_valepedagio.Atualizar(gda, "tentativatransmitir");

                                        _gerardocumentoautomatico_valepedagio.SaveAll();
                                    }
                                }
                            } catch (Exception ex)
                            {
                                // Failures while recording the attempt are logged, and processing
                                // moves on to the next item.
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarValePedagio", null, null, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, Repositorio.Services.Maintenance.Enums.enuRotinaEmissaoAutomatica.Envio_VALE_PEDAGIO, ToString() + ".ProcessarValePedagio", ex, 1, 76, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadorsequencia, null, item.sequencia);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches errors outside the per-item blocks, such as creating the client or the
                // repository. Any items not yet handled in the group are not processed.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarValePedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        
    }
}

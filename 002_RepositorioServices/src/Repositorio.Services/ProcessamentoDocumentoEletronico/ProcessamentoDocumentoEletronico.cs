/*
 * Runs three background jobs: automatically closing risk-management records through the SolriRa
 * web service, and sending and closing temperature-management records through the SolreZo
 * GerenciamentoTemperatura class. Each Executar method loops while bNonStop is set. Each pass
 * opens a new Transacao, builds a LogIncluir on that transaction's context, calls the matching
 * Processar method, then either stops, if ParametroSistema.processarGerenciamentoTemperatura is
 * false, or sleeps. The Processar methods read pending rows, bump an attempt counter or status
 * column, call the service and store the outcome. Every repository is built on the same pTransacao
 * context. The class also shares cUrlWebService, EventoWindowsLog/EventoWindowsFonte and the
 * ControleExecucaoThreadGT list.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Arquivo;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Util;
using Repositorio.Services.SolreZo;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.SolriRa;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web.Services;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region Processa encerrar

        /// <summary>
        /// Closes, one by one, the rows with situacao 3, no cancel or close date, emitted in the
        /// last 90 days and encerrarautomaticamente 1. The outcome is written back into
        /// encerrarautomaticamente so a row is not picked again.
        /// </summary>
        public void ProcessarEncerrarGerenciamentoRisco(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {

            // Disposed in the finally block below rather than by using, so it is released whether
            // the loop finishes or the outer catch fires.
            gerenciamentoriscoRepositorio _repositorio = new gerenciamentoriscoRepositorio(pTransacao.getContext());
            try
            {
                // Cut-off for dtemissao, taken from the local clock. A run at noon on a given day
                // skips rows emitted before noon 90 days earlier.
                DateTime dtDataFiltro = DateTime.Now.AddDays(-90);
                // ToList loads the whole batch before the loop, so the SaveAll calls inside it do
                // not change the set being enumerated. Rows are handled oldest dtinc first. The
                // one-element list check is the same as encerrarautomaticamente == 1.
                foreach (gerenciamentorisco item in _repositorio.Get(x => x.situacao == 3
                                                                     && x.dtcancelamento == null
                                                                     && x.dtencerramento == null
                                                                     && x.dtemissao >= dtDataFiltro
                                                                     && new List<int> { 1 }.Contains(x.encerrarautomaticamente)).OrderBy(x => x.dtinc).ToList())
                {
                    // Per-item try: a failed call marks only that row and the loop moves on to the
                    // next one.
                    try
                    {
                        // A new proxy is created and disposed for each row.
                        using (global::Services.WS.SolriRa.SolriRa _SolriRa = new global::Services.WS.SolriRa.SolriRa())
                        {
                            // Plain string concatenation, so cUrlWebService must end with a path
                            // separator for the relative path to join correctly.
                            _SolriRa.Url = cUrlWebService + @"DrateVio/EDIWS/SolriRa.asmx";
                            // Timeout is in milliseconds: 300000 ms is 5 minutes per call.
                            _SolriRa.Timeout = 300000;
                            RetornoWSDrateVio retornoWS = _SolriRa.EncerrarGerenciamentoRisco(item.sequencia);
                            // Reloads the row by key so the update goes through the repository's
                            // tracked entity.
                            gerenciamentorisco gr = _repositorio.Find(item.sequencia);
                            if (retornoWS.SituacaoEnvio == enuSituacaoEnvioWS.Sucesso)
                            {
                                // Value 2 on success. Any value other than 1 takes the row out of
                                // the filter above.
                                gr.encerrarautomaticamente = 2;
                            }
                            else
                            {
                                // Any non-success SituacaoEnvio sets 3, which also leaves the
                                // filter, so a failed closing is not retried automatically.
                                gr.encerrarautomaticamente = 3;
                            }
                            // Saved per item, so rows handled before a later failure keep their
                            // new value.
                            _repositorio.Atualizar(gr);
                            _repositorio.SaveAll();
                        }

                    }
                    catch (Exception e)
                    {
                        // Logs the row's origin group, company and sequence with the exception. If
                        // the Find/SaveAll in this catch throws, control jumps to the outer catch
                        // and the rest of the batch is skipped.
                        String lrComando = "Processo Abortado! Ocorreu um erro ao efetuar o encerramento da GR.";
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarEncerrarGerenciamentoRisco", lrComando, grupodocumentoorigem: item.grupodocumentoorigem, empresadocumentoorigem: item.empresadocumentoorigem, codigoriscoreese: item.sequencia, exception: e, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte, Linha: 159);
                        gerenciamentorisco gr = _repositorio.Find(item.sequencia);
                        gr.encerrarautomaticamente = 3;
                        _repositorio.Atualizar(gr);
                        _repositorio.SaveAll();
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when the query itself fails or the inner catch throws. It logs the
                // exception and ends this pass.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ((Object)this).ToString() + ".ProcessarEncerrarGerenciamentoRisco", e, true, EventoWindowsLog, EventoWindowsFonte);
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        #endregion

        #region Processa Gerenciamento Temperatura Encerrar

        /// <summary>
        /// Worker loop for the temperature closing job. It runs until bNonStop is cleared, the
        /// runtime flag is turned off, or an exception escapes.
        /// </summary>
        public void ExecutarProcedimentoGerenciamentoTemperaturaEncerramento()
        {

            try
            {

                while (bNonStop)
                {

                    // One transaction per pass, disposed before the sleep, so no context is held
                    // while idle.
                    using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, _transacao.getContext());
                        // Hands the log's writer to the transaction so it can record its own
                        // procedure messages.
                        _transacao.SetProcedureLog(plog.GravaLog);

                        // Processar GR temperatura: Encerrar
                        ProcessarGerenciamentoTemperaturaEncerrar(_transacao, plog);
                    }

                    #region Verifica se serviço foi desativado em tempo de execução!
                    // Reread after every pass, so turning the flag off stops the loop even while
                    // bNonStop is still true.
                    if (ParametroSistema.processarGerenciamentoTemperatura == false)
                        break;
                    #endregion

                    // Skips the sleep when a stop was requested during the pass. The wait is
                    // computed by BuscaTempoPadrao from the configured time and interval type.
                    if (bNonStop)
                        System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.tempoPadraoGerenciamentoTemperatura, ParametroSistema.TipoIntervaloProcessamento));
                }

            }
            catch (Exception ex)
            {
                // Any exception escaping a pass ends the loop for good. It is only written to the
                // Windows event log.
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Sends AtualizarTemperatura for each pending event of type 2. Each call is counted before
        /// it is made, and its message is stored on the gerenciamentotemperatura_xml row for that
        /// method.
        /// </summary>
        public void ProcessarGerenciamentoTemperaturaEncerrar(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pLog)
        {
            try
            {

                // Buscar os eventos de gerenciamento temperatura do tipo 2 ainda não concluídos
                // e que não tenham atingido 3 tentativas de transmissão.
                // Para cada evento, invoca o método AtualizarTemperatura do 
                // serviço SolreZo.
                using (Repositorio.DAL.Repositorios.gerenciamentotemperatura_eventoRepositorio _repositorio = new Repositorio.DAL.Repositorios.gerenciamentotemperatura_eventoRepositorio(pTransacao.getContext()))
                {
                    // Because the counter is raised before each call, an event that never succeeds
                    // is tried on three passes (counter 0→1, 1→2, 2→3) and then drops out of this
                    // filter.
                    foreach (gerenciamentotemperatura_evento item in _repositorio.Get(x => x.situacao != 3 && x.tipoevento == 2 && x.qtdtentativatransmissao < 3).OrderBy(x => x.id).ToList())
                    {

                        // Incrementa número de tentativas de envio.
                        RegistraQtdDeTentativasGerenciamentoTemperaturaEvento(pTransacao, pLog, item);
                        // Invoca o serviço para atualizar a temperatura
                        GerenciamentoTemperatura _GerenciamentoTemperatura = new GerenciamentoTemperatura(null, EventoWindowsLog, EventoWindowsFonte);
                        // The service is given the parent idgerenciamentotemperatura, not the
                        // event's own id.
                        Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.RetornoWS retornoWS = _GerenciamentoTemperatura.AtualizarTemperatura((int)item.idgerenciamentotemperatura);

                        // An error is logged but does not skip the next step, so the failure
                        // message is still stored.
                        if (retornoWS.Erro == true)
                        {
                            pLog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ((Object)this).ToString() + ".EncerrarGerenciamentoTemperatura", retornoWS.Mensagem, idgerenciamentotemperatura_evento: item.id);
                        }

                        // Atualiza mensagem de retorno
                        AtualizaRetornoWSTransmissaoGerenciamentoTemperatura(pTransacao, pLog, "AtualizarTemperatura", item.idgerenciamentotemperatura, retornoWS.Mensagem);

                    }
                }

            }
            catch (Exception ex)
            {
                // Ends the pass. Counters already saved for earlier events stay incremented.
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Prunes ControleExecucaoThreadGT. Finished threads are removed, and while stopping, live
        /// threads are waited on before removal.
        /// </summary>
        private void RemoveThreadListaGerenciamentoTemperaturaEncerramento(Repositorio.Services.Maintenance.LogIncluir plog)
        {

            try
            {
                // Iterates a ToList copy so Remove on the original list is allowed inside the
                // loop.
                foreach (ControleEmissao item in ControleExecucaoThreadGT.ToList())
                {
                    if (item.thrd.IsAlive == false)
                    {
                        if (plog != null)
                        {
                            // Records the removal at Debug level with the entry's process and
                            // control values, when a log is available.
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadGT", item.processo, item.controle, situacaoProcessamentoXML: "REMOVIDO");
                        }

                        ControleExecucaoThreadGT.Remove(item);
                    }
                    else
                    {
                        // While running, live threads are left in the list. Once bNonStop is
                        // false, the next line blocks this caller until that thread ends.
                        if (!bNonStop)
                        {
                            item.thrd.Join();
                            ControleExecucaoThreadGT.Remove(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // plog may be null here. In that case errors are dropped silently.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadGT", null, null, exception: e, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Adds one to qtdtentativatransmissao for the event, reloaded by id, and saves just that
        /// column. A missing row is ignored.
        /// </summary>
        private void RegistraQtdDeTentativasGerenciamentoTemperaturaEvento(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, gerenciamentotemperatura_evento pGTEvento)
        {
            // Placeholder only: it is replaced by the Find result.
            gerenciamentotemperatura_evento gerenciamentotemperatura_Evento = new gerenciamentotemperatura_evento();
            try
            {

                using (Repositorio.DAL.Repositorios.gerenciamentotemperatura_eventoRepositorio _repositorio = new Repositorio.DAL.Repositorios.gerenciamentotemperatura_eventoRepositorio(pTransacao.getContext()))
                {
                    gerenciamentotemperatura_Evento = _repositorio.Find(pGTEvento.id);
                    if (gerenciamentotemperatura_Evento != null)
                    {
                        gerenciamentotemperatura_Evento.qtdtentativatransmissao += 1;
                        _repositorio.Atualizar(gerenciamentotemperatura_Evento, "qtdtentativatransmissao");
                        _repositorio.SaveAll();
                    }
                }

            }
            catch (Exception)
            {
                // The exception is swallowed and only the event id is logged, so the caller goes
                // on to call the service even if the counter was not saved.
                plog.GravarLog(enuTipoLog.Warning, ((Object)this).ToString() + ".ProcessarGerenciamentoTemperatura", "", idgerenciamentotemperatura_evento: pGTEvento.id, Linha: 212);
            }
        }

        #endregion

        #region Processar Gerenciamento Temperatura Enviar
        /// <summary>
        /// Worker loop for the temperature sending job. Same structure and exit rules as the
        /// closing loop, sharing the same flag and interval settings.
        /// </summary>
        public void ExecutarProcedimentoGerenciamentoTemperatura()
        {

            try
            {

                while (bNonStop)
                {

                    using (Repositorio.DAL.Contexto.Transacao _transacao = new Repositorio.DAL.Contexto.Transacao())
                    {
                        Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, _transacao.getContext());
                        _transacao.SetProcedureLog(plog.GravaLog);

                        // Processar GR temperatura: Enviar
                        ProcessarGerenciamentoTemperaturaEnviar(_transacao, plog);
                    }

                    #region Verifica se serviço foi desativado em tempo de execução!
                    if (ParametroSistema.processarGerenciamentoTemperatura == false)
                        break;
                    #endregion

                    if (bNonStop)
                        System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.tempoPadraoGerenciamentoTemperatura, ParametroSistema.TipoIntervaloProcessamento));
                }

            }
            catch (Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Sends EnviarTemperatura for every gerenciamentotemperatura row not in situacao 3 with
        /// fewer than 3 attempts. Unlike the closing path, it does not filter on event type.
        /// </summary>
        public void ProcessarGerenciamentoTemperaturaEnviar(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir pLog)
        {

            try
            {

                // Buscar os registros de gerenciamento temperatura ainda não concluídos
                // e que não tenham atingido 3 tentativas de transmissão.
                // Para cada registro do gerenciamento temperatura, invoca o método EnviarTemperatura do 
                // serviço SolreZo.
                using (Repositorio.DAL.Repositorios.gerenciamentotemperaturaRepositorio _repositorio = new Repositorio.DAL.Repositorios.gerenciamentotemperaturaRepositorio(pTransacao.getContext()))
                {
                    // The same three-attempt rule applies: the counter is raised before each call,
                    // so a record reaching 3 is no longer selected.
                    foreach (gerenciamentotemperatura item in _repositorio.Get(x => x.situacao != 3 && x.qtdtentativatransmissao < 3).OrderBy(x => x.id).ToList())
                    {

                        // Incrementa número de tentativas de envio.
                        RegistraQtdDeTentativasGerenciamentoTemperatura(pTransacao, pLog, item);
                        // Invoca o serviço para enviar a temperatura
                        GerenciamentoTemperatura _GerenciamentoTemperatura = new GerenciamentoTemperatura(null, EventoWindowsLog, EventoWindowsFonte);
                        // Here the record's own id is sent, and it is also the key used when
                        // storing the reply below.
                        Repositorio.Entidades.SolreZo.GerenciamentoTemperatura.RetornoWS retornoWS = _GerenciamentoTemperatura.EnviarTemperatura((int)item.id);

                        if (retornoWS.Erro == true)
                        {
                            // Logged as a Warning tagged with the sending thread's name, where the
                            // closing path logs an Error.
                            pLog.GravarLog(enuTipoLog.Warning, ((Object)this).ToString() + ".EnviarGerenciamentoTemperatura", retornoWS.Mensagem, identificacaothread: "ThreadGerenciamentoTemperaturaEnviar", idgerenciamentotemperatura: item.id);
                        }

                        // Atualiza mensagem de retorno
                        AtualizaRetornoWSTransmissaoGerenciamentoTemperatura(pTransacao, pLog, "EnviarTemperatura", item.id, retornoWS.Mensagem);

                    }
                }

            }
            catch (Exception ex)
            {
                // Stops the rest of the batch for this pass. The loop tries again after the sleep.
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Same attempt counter as for events, applied to the parent record and saving only
        /// qtdtentativatransmissao.
        /// </summary>
        private void RegistraQtdDeTentativasGerenciamentoTemperatura(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, gerenciamentotemperatura pGT)
        {
            gerenciamentotemperatura gerenciamentoTemperatura = new gerenciamentotemperatura();
            try
            {

                using (Repositorio.DAL.Repositorios.gerenciamentotemperaturaRepositorio _repositorio = new Repositorio.DAL.Repositorios.gerenciamentotemperaturaRepositorio(pTransacao.getContext()))
                {
                    gerenciamentoTemperatura = _repositorio.Find(pGT.id);
                    if (gerenciamentoTemperatura != null)
                    {
                        gerenciamentoTemperatura.qtdtentativatransmissao += 1;
                        _repositorio.Atualizar(gerenciamentoTemperatura, "qtdtentativatransmissao");
                        _repositorio.SaveAll();
                    }
                }

            }
            catch (Exception)
            {
                // Failure is logged without the exception. The send still goes ahead.
                plog.GravarLog(enuTipoLog.Warning, ((Object)this).ToString() + ".RegistraQtdDeTentativasGerenciamentoTemperatura", "", idgerenciamentotemperatura: pGT.id, Linha: 212);
            }
        }

        /// <summary>
        /// Stores the service reply in mensagemretornodetalhada of the xml row matching both record
        /// id and method name. pMetodo must equal the method name stored on that row, such as
        /// "EnviarTemperatura" or "AtualizarTemperatura".
        /// </summary>
        private void AtualizaRetornoWSTransmissaoGerenciamentoTemperatura(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog, String pMetodo, long pIdGerenciamentoTemperatura, String pMensagemRetornoWS)
        {
            gerenciamentotemperatura_xml gerenciamentotemperatura_XML = new gerenciamentotemperatura_xml();
            try
            {

                using (Repositorio.DAL.Repositorios.gerenciamentotemperatura_xmlRepositorio _repositorio = new Repositorio.DAL.Repositorios.gerenciamentotemperatura_xmlRepositorio(pTransacao.getContext()))
                {
                    // When several rows match, only the first one returned is updated. With none,
                    // nothing is written and no log is made.
                    gerenciamentotemperatura_XML = _repositorio.Get(x => x.idgerenciamentotemperatura == pIdGerenciamentoTemperatura && x.metodo == pMetodo).FirstOrDefault();
                    if (gerenciamentotemperatura_XML != null)
                    {
                        gerenciamentotemperatura_XML.mensagemretornodetalhada = pMensagemRetornoWS;
                        // Saves only the message column, leaving the rest of the row as stored.
                        _repositorio.Atualizar(gerenciamentotemperatura_XML, "mensagemretornodetalhada");
                        _repositorio.SaveAll();
                    }
                }

            }
            catch (Exception)
            {
                // Errors are downgraded to a Warning with an empty message, so a failed update
                // does not stop the caller's loop.
                plog.GravarLog(enuTipoLog.Warning, ((Object)this).ToString() + ".AtualizaRetornoWSTransmissaoGerenciamentoTemperatura", "", idgerenciamentotemperatura: pIdGerenciamentoTemperatura, Linha: 212);
            }
        }
        #endregion
    }
}

/*
 * Sends risk-management records (gerenciamentorisco) and pre-risk-management records to the
 * SolriRa web service one by one. After each failed send it adds one to a retry counter on the
 * record. Each Thread... entry point opens its own Transacao and a LogIncluir built on that
 * transaction's context, then runs the matching Processar... method with them, so every thread
 * works on its own database context. ExecutarProcedimentoDadosAuxiliares is a polling loop driven
 * by bNonStop: on each pass it starts one ThreadDadosAuxiliares per gerenciadora id that has no
 * entry in ControleExecucaoThreadDadosAuxiliares, then sleeps. RemoveThreadListaGR drops finished
 * threads from ControleExecucaoThreadGR and, once bNonStop is false, waits for the live ones.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Services.WS.SolriRa;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Thread entry for one batch of gerenciamentorisco rows. ProcessarGerenciamentoRisco
        /// catches its own errors, so this outer catch mainly sees failures while creating or
        /// disposing the Transacao or LogIncluir. Those go to the Windows event log, because no log
        /// object may exist yet.
        /// </summary>
        public void ThreadGerenciamentoRisco(int pGrupo, int pEmpresa, int pFilial, List<gerenciamentorisco> pGR)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    // The log is built on this transaction's context and its GravaLog is
                    // registered with the transaction before any record is processed, so anything
                    // the transaction reports reaches the same log.
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarGerenciamentoRisco(pGrupo, pEmpresa, pFilial, pGR, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Sends each record in pGR by its sequencia and logs the result. The per-item try/catch
        /// lets one failing record leave the rest of the list untouched. A reply other than Sim, or
        /// an exception, counts as an error and leads to RegistraQtdDeTentativasGerenciamentoRisco
        /// incrementing the record's attempt counter.
        /// </summary>
        public void ProcessarGerenciamentoRisco(int pGrupo, int pEmpresa, int pFilial, List<gerenciamentorisco> pGR, Transacao pTransacao, LogIncluir plog)
        {
            string cRetorno = "";
            try
            {
                using (SolriRa WSSolriRa = new SolriRa())
                {
                    // cUrlWebService is joined to the path with no separator added, so it must
                    // already end with one.
                    WSSolriRa.Url = cUrlWebService + "DrateVio/EDIWS/SolriRa.asmx";
                    // Proxy timeout in milliseconds: 300000 ms lets each call run up to five
                    // minutes. With the sequential loop below, ten slow records can hold this
                    // thread for up to fifty minutes.
                    WSSolriRa.Timeout = 300000;
                    using (gerenciamentoriscoRepositorio service = new gerenciamentoriscoRepositorio(pTransacao.getContext()))
                    {
                        #region Laco de Registros

                        foreach (var item in pGR)
                        {
                            // Reset for every record, so only the current record's outcome decides
                            // whether its counter moves.
                            var isErro = false;
                            try
                            {
                                // Only the record's sequencia is sent. The reply's SituacaoEnvio
                                // and Mensagem decide which log branch runs.
                                RetornoWSDrateVio oRetorWS = WSSolriRa.EnviarGerenciamentoRisco(item.sequencia);

                                // Any SituacaoEnvio other than Sim is handled as a failed send.
                                if (oRetorWS.SituacaoEnvio == EnviadoSucesso.Sim)
                                {

                                    cRetorno = oRetorWS.Mensagem;
                                    // On success only a Debug entry is written, keyed by the
                                    // source document's grupo, empresa, filial and unidade plus
                                    // the sequencia. Nothing is written back to the record.
                                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarGerenciamentoRisco", cRetorno, null, 159, item.grupodocumentoorigem, item.empresadocumentoorigem, item.filialdocumentoorigem, item.unidadedocumentoorigem, null, null, item.sequencia);
                                }
                                else
                                {
                                    cRetorno = oRetorWS.Mensagem;
                                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarGerenciamentoRisco", cRetorno, null, 159, item.grupodocumentoorigem, item.empresadocumentoorigem, item.filialdocumentoorigem, item.unidadedocumentoorigem, null, null, item.sequencia);
                                    // Besides the warning, the service's message is written to the
                                    // automatic-document log under the Transmitir routine, tied to
                                    // the user who created the record.
                                    plog.GravarLogDocumentoAutomatico(2, this.ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Transmitir, this.ToString() + ".ProcessarGerenciamentoRisco", cRetorno, item.usuariocodigoinclusao, 159, item.grupodocumentoorigem, item.empresadocumentoorigem, item.filialdocumentoorigem, item.unidadedocumentoorigem, null, null, item.sequencia);
                                    isErro = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // On an exception the message argument is null and the exception
                                // itself is passed, along with the event-log names.
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarGerenciamentoRisco", null, null, 159, item.grupodocumentoorigem, item.empresadocumentoorigem, item.filialdocumentoorigem, item.unidadedocumentoorigem, null, null, item.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                                plog.GravarLogDocumentoAutomatico(2, this.ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Transmitir, this.ToString() + ".ProcessarGerenciamentoRisco", ex, item.usuariocodigoinclusao, 159, item.grupodocumentoorigem, item.empresadocumentoorigem, item.filialdocumentoorigem, item.unidadedocumentoorigem, null, null, item.sequencia);
                                isErro = true;
                            }
                            // Runs after both the success and the failure paths, but only writes
                            // to the database when isErro is true.
                            this.RegistraQtdDeTentativasGerenciamentoRisco(isErro, pTransacao, plog, item);
                        }

                        #endregion Laco de Registros
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when something outside the per-item handling throws, such as
                // creating the proxy or repository, or the logging inside the per-item catch. Any
                // records not yet sent in this call are skipped.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarGerenciamentoRisco", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Same structure as ThreadGerenciamentoRisco, for the pre-risk-management rows: one
        /// transaction and log per thread, and only outer failures go to the Windows event log.
        /// </summary>
        public void ThreadPreGerenciamentoRisco(int pGrupo, int pEmpresa, int pFilial, List<gerardocumentoautomatico_pregerenciamentorisco> pPreGR)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    pTransacao.SetProcedureLog(plog.GravaLog);
                    ProcessarPreGerenciamentoRisco(pGrupo, pEmpresa, pFilial, pPreGR, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Mirrors ProcessarGerenciamentoRisco but sends each row by id through
        /// EnviarPreGerenciamentoRisco. Log entries use the row's grupo, empresa, filial and
        /// unidade and codigousuario, so a failure here is recorded against the pre-record rather
        /// than a source document.
        /// </summary>
        public void ProcessarPreGerenciamentoRisco(int pGrupo, int pEmpresa, int pFilial, List<gerardocumentoautomatico_pregerenciamentorisco> pPreGR, Transacao pTransacao, LogIncluir plog)
        {
            string cRetorno = "";
            try
            {
                using (SolriRa WSSolriRa = new SolriRa())
                {
                    WSSolriRa.Url = cUrlWebService + "DrateVio/EDIWS/SolriRa.asmx";
                    WSSolriRa.Timeout = 300000;
                    using (gerardocumentoautomatico_pregerenciamentoriscoRepositorio service = new gerardocumentoautomatico_pregerenciamentoriscoRepositorio(pTransacao.getContext()))
                    {
                        foreach (var item in pPreGR)
                        {
                            var isErro = false;
                            try
                            {
                                // The row's id is what identifies it to the service here, where
                                // the other method sends sequencia.
                                RetornoWSDrateVio oRetorWS = WSSolriRa.EnviarPreGerenciamentoRisco(item.id);

                                if (oRetorWS.SituacaoEnvio == EnviadoSucesso.Sim)
                                {
                                    cRetorno = oRetorWS.Mensagem;
                                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarPreGerenciamentoRisco", cRetorno, null, 173, item.grupo, item.empresa, item.filial, item.unidade, null, null, item.id);
                                }
                                else
                                {
                                    cRetorno = oRetorWS.Mensagem;
                                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarPreGerenciamentoRisco", cRetorno, null, 173, item.grupo, item.empresa, item.filial, item.unidade, null, null, item.id);
                                    plog.GravarLogDocumentoAutomatico(2, this.ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Transmitir, this.ToString() + ".ProcessarPreGerenciamentoRisco", cRetorno, item.codigousuario, 173, item.grupo, item.empresa, item.filial, item.unidade, null, null, item.id);
                                    // Marks the row so that the qtdtentativatransmissaopregr
                                    // counter is increased after this iteration.
                                    isErro = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarPreGerenciamentoRisco", null, null, 173, item.grupo, item.empresa, item.filial, item.unidade, null, null, item.id, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                                plog.GravarLogDocumentoAutomatico(2, this.ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Transmitir, this.ToString() + ".ProcessarPreGerenciamentoRisco", ex, item.codigousuario, 173, item.grupo, item.empresa, item.filial, item.unidade, null, null, item.id);
                                isErro = true;
                            }
                            // Called for every row and increments the counter only when isErro is
                            // true, whether that came from a rejected send or an exception.
                            this.RegistraQtdDeTentativasPreGerenciamentoRisco(isErro, pTransacao, plog, item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarPreGerenciamentoRisco", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Prunes ControleExecucaoThreadGR. Finished threads are logged and removed. Live threads
        /// stay while the service runs, but once bNonStop is false each one is joined and then
        /// removed, so the call blocks until they all end. plog may be null, in which case nothing
        /// is logged.
        /// </summary>
        private void RemoveThreadListaGR(LogIncluir plog)
        {
            try
            {
                // ToList iterates over a copy, because removing from the list being enumerated
                // would throw InvalidOperationException.
                foreach (var item in this.ControleExecucaoThreadGR.ToList())
                {
                    if (item.thrd.IsAlive == false)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadGR", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        this.ControleExecucaoThreadGR.Remove(item);
                    }
                    else
                    {
                        if (bNonStop == false)
                        {
                            // Join has no timeout, so a thread stuck in a five-minute web call
                            // delays shutdown by that long.
                            item.thrd.Join();
                            this.ControleExecucaoThreadGR.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                {
                    // With a null plog the error is not recorded anywhere.
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadGR", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Registra a quantidade de erros que ocorreram nas tentativas de processar e enviar as informações do gerenciamento de risco.
        /// </summary>
        /// <param name="pErro">Parametro que descreve se ouve erro no processamento de envio ou não.</param>
        /// <param name="pTransacao">Transação de contexto do banco de dados.</param>
        /// <param name="plog">Classe de log para gerar arquivos/eventos.</param>
        /// <param name="pGr">Classe que representa a entidade gerenciamentorisco</param>
        private void RegistraQtdDeTentativasGerenciamentoRisco(bool pErro, Transacao pTransacao, LogIncluir plog, gerenciamentorisco pGr)
        {
            // Se ocorrer erro, incrementa as variáveis abaixo:
            if (pErro)
            {
                // Variável que tem a entidade que será usada para trabalhar
                gerenciamentorisco entidade = new gerenciamentorisco();

                // A database failure here is only logged as a warning with an empty message. It is
                // not rethrown, so the caller's loop continues with the next record.
                try
                {
                    // Instância o repositório
                    using (gerenciamentoriscoRepositorio repGR = new gerenciamentoriscoRepositorio(pTransacao.getContext()))
                    {
                        // Faz um find para pegar os dados da entidade encontrada por meio do Id atual do objeto de negócio
                        entidade = repGR.Find(pGr.sequencia);
                        // Find returns null when the record is not found, and then no attempt is
                        // counted. For example, a record with qtdtentativatransmissaogr = 2
                        // becomes 3 after one more failed send.
                        if (entidade != null)
                        {
                            // Incrementa o número de tentativas
                            entidade.qtdtentativatransmissaogr = entidade.qtdtentativatransmissaogr + 1;
                            // Faz a atualização do objeto de negócio no repositório e depois faz o SaveAll
                            repGR.Atualizar(entidade, "qtdtentativatransmissaogr");
                            // The change is saved immediately for each failed record, through the
                            // shared transaction context, not batched at the end of the loop.
                            repGR.SaveAll();
                        }
                    }
                }
                catch (Exception)
                {
                    // Caso ocorrer erro, registra um aviso no log
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarGerenciamentoRisco", "", null, 159, pGr.grupodocumentoorigem, pGr.empresadocumentoorigem, pGr.filialdocumentoorigem, pGr.unidadedocumentoorigem, null, null, pGr.sequencia);
                }
            }
        }

         /// <summary>
        /// Registra a quantidade de erros que ocorreram nas tentativas de processar e enviar as informações do Pré Gerencimanto de risco.
        /// </summary>
        /// <param name="pErro">Parametro que descreve se ouve erro no processamento de envio ou não.</param>
        /// <param name="pTransacao">Transação de contexto do banco de dados.</param>
        /// <param name="plog">Classe de log para gerar arquivos/eventos.</param>
        /// <param name="pPreGr">Classe que representa a entidade pre gerenciamentorisco</param>
        private void RegistraQtdDeTentativasPreGerenciamentoRisco(bool pErro, Transacao pTransacao, LogIncluir plog, gerardocumentoautomatico_pregerenciamentorisco pPreGr)
        {
            // Se ocorrer erro, incrementa as variáveis abaixo:
            if (pErro)
            {
                // Variável que tem a entidade que será usada para trabalhar
                gerardocumentoautomatico_pregerenciamentorisco entidade = new gerardocumentoautomatico_pregerenciamentorisco();

                // Same handling as the risk-management version: any failure is downgraded to a
                // warning so the caller keeps going.
                try
                {
                    // Instância o repositório
                    using (gerardocumentoautomatico_pregerenciamentoriscoRepositorio repGR = new gerardocumentoautomatico_pregerenciamentoriscoRepositorio(pTransacao.getContext()))
                    {
                        // Faz um find para pegar os dados da entidade encontrada por meio do Id atual do objeto de negócio
                        entidade = repGR.Find(pPreGr.id);
                        // A missing row is skipped silently. Otherwise
                        // qtdtentativatransmissaopregr goes up by exactly one per failed attempt.
                        if (entidade != null)
                        {
                            // Incrementa o número de tentativas
                            entidade.qtdtentativatransmissaopregr = entidade.qtdtentativatransmissaopregr + 1;
                            // Faz a atualização do objeto de negócio no repositório e depois faz o SaveAll
                            repGR.Atualizar(entidade, "qtdtentativatransmissaopregr");
                            // Saved right away, so the count survives even if a later row in the
                            // same batch fails.
                            repGR.SaveAll();
                        }
                    }
                }
                catch (Exception)
                {
                    // Caso ocorrer erro, registra um aviso no log
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarPreGerenciamentoRisco", "", null, 173, pPreGr.grupo, pPreGr.empresa, pPreGr.filial, pPreGr.unidade, null, null, pPreGr.id);
                }
            }
        }

        #region Gerenciadora de Risco - Atualização dos dados auxiliares

        /// <summary>
        /// Processa as atualizações dos dados auxiliares das gerenciadoras de forma serializada.
        /// </summary>
        public void ExecutarProcedimentoDadosAuxiliares()
        {
            // Holds the current gerenciadora id as text, the key that identifies its thread in
            // ControleExecucaoThreadDadosAuxiliares.
            String cGefu = "";
            try
            {
                // Each pass creates and disposes its own transaction and log. Spawned threads open
                // their own, so they do not depend on this one staying open.
                while (bNonStop)
                {
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        // Finished threads are pruned first, so a gerenciadora whose previous run
                        // has ended can be started again in this same pass.
                        this.RemoveThreadListaDadosAuxiliares(plog);

                        using (gerenciadoraRisco_ConfiguracaoRepositorio service = new gerenciadoraRisco_ConfiguracaoRepositorio(pTransacao.getContext()))
                        {
                            // ToList reads the whole configuration set before any thread is
                            // started.
                            var grConfig = service.BuscarGerenciadorasAtualizar().ToList();
                            if (grConfig.Count() > 0)
                            {
                                foreach (var item in grConfig)
                                {
                                    cGefu = String.Format("{0}", item.idgerenciadorarisco);
                                    // At most one tracked thread per gerenciadora id. For example,
                                    // while an entry with controle "7" remains in the list, id 7
                                    // is not started again, even if it is returned on several
                                    // passes.
                                    if ((from x in ControleExecucaoThreadDadosAuxiliares where x.processo == "DadosAuxiliares" && x.controle == cGefu select x).FirstOrDefault() == null)
                                    {
                                        ControleEmissao itemthread = new ControleEmissao();
                                        itemthread.processo = "DadosAuxiliares";
                                        itemthread.controle = cGefu;
                                        itemthread.dtexecucao = DateTime.Now;
                                        // The lambda captures item. Since C# 5 a foreach variable
                                        // is new on every iteration, so each thread gets its own
                                        // configuration values.
                                        itemthread.thrd = new Thread(() => this.ThreadDadosAuxiliares(item.grupo, item.empresa, item.idgerenciadorarisco, item.id));
                                        itemthread.thrd.Start();
                                        this.ControleExecucaoThreadDadosAuxiliares.Add(itemthread);
                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadDadosAuxiliares", itemthread.processo, itemthread.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // When this parameter is off the loop stops after one pass, whatever the value
                    // of bNonStop.
                    if (!ParametroSistema.processarDadosAuxiliaresGerenciadoraRisco)
                    {
                        break;
                    }

                    // bNonStop is checked again so that a stop requested during the pass does not
                    // wait through a full sleep interval.
                    if (bNonStop)
                    {
                        // The pause between passes is whatever BuscaTempoPadrao derives from
                        // TempoPadraoDadosAuxiliares.
                        System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoDadosAuxiliares));
                    }
                }
                // Final cleanup runs only on a real stop, with a null log because the last pass's
                // transaction has already been disposed. Exiting through the parameter break with
                // bNonStop still true skips it.
                if (bNonStop == false)
                {
                    this.RemoveThreadListaDadosAuxiliares(null);
                }
            }
            catch (Exception itemErro)
            {
                // Any exception that escapes ends the polling loop entirely, and it is only
                // reported to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, itemErro);
            }
        }
        /// <summary>
        /// Thread body for one gerenciadora configuration. It gets its own transaction and log, so
        /// parallel gerenciadoras never share a database context.
        /// </summary>
        private void ThreadDadosAuxiliares(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, int pIdConfiguracao)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarDadosAuxiliares(pGrupo, pEmpresa, pIdGerenciadoraRisco, pIdConfiguracao, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// Checks that the group and company have an empresa_configuracao before handing the work
        /// to Processar with the same arguments.
        /// </summary>
        public void ProcessarDadosAuxiliares(int pGrupo, int pEmpresa, int pIdGerenciadoraRisco, int pIdConfiguracao, Transacao pTransacao, LogIncluir plog)
        {
            try
            {

                using (gerenciadoraRisco_ConfiguracaoRepositorio repGerenciadoraRisco = new gerenciadoraRisco_ConfiguracaoRepositorio(pTransacao.getContext()))
                {
                    // Busca a configuração da empresa
                    empresa_configuracao empConfiguracao = null;
                    using (empresa_configuracaoRepositorio service = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                    {
                        // The configuration is looked up by the pair (grupo, empresa) only; the
                        // gerenciadora id plays no part in it.
                        empConfiguracao = service.Find(pGrupo, pEmpresa);
                    }
                    // With no company configuration the gerenciadora is skipped with a warning and
                    // Processar is never called. The configuration row is not marked either, so it
                    // can be picked up again on the next pass.
                    if (empConfiguracao == null)
                    {
                        var cMensagem = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pGrupo, pEmpresa);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarDadosAuxiliares", cMensagem, null, null, pGrupo, pEmpresa);
                        return;
                    }

                    //Processando as informações e atualizando a base - Dados Auxiliares.
                    Processar(pGrupo, pEmpresa, pIdGerenciadoraRisco, pIdConfiguracao, pTransacao, plog);

                }
            }
            catch (Exception itemerro)
            {
                // Errors from the lookup or from Processar are logged as Error here and not
                // rethrown, so the thread ends normally and is pruned on the next pass.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarDadosAuxiliares", itemerro, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        // Fim Gerenciadora de Risco - Atualização de dados auxiliares.
    }
}

/*
 * Runs automatic document work against the database and records every outcome through LogIncluir.
 * One path sends a queued entry's organisation keys, access key, issuing user and sequence to
 * fnc_gerar_cte_apartir_xml. Another runs the pending-calculation function and reports whether any
 * document is still pending. A polling loop reads the operational-expense queue, groups rows by
 * grupo and empresa, and starts one worker thread per pair that is not already tracked in
 * ControleExecucaoThreadDespesaOperacional. Each worker opens its own Transacao and runs the
 * expense function once per row. Every method catches its exceptions and logs them, so callers get
 * no exceptions back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Enums;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System.Threading;
using System.Diagnostics;
using Repositorio.Entidades.Funcoes;

using System.Diagnostics.CodeAnalysis;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Takes the first row returned by fnc_gerar_cte_apartir_xml and writes a log entry for it.
        /// The outcome is visible only in the log, because the method returns nothing.
        /// </summary>
        private void GerarCTeApartirXML(gerardocumentoautomatico pGerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // The repository is built on the caller's transaction context, so the procedure
                // runs inside that transaction. The repository is disposed when the block ends.
                using (var gerardocumentoautomaticoCOntext = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    // Arguments go in this order: grupo, empresa, filial, unidade, access key,
                    // issuing user, sequence. The access key is the only one wrapped in single
                    // quotes; the rest are passed as plain ToString text.
                    fnc_gerar_cte_apartir_xml result = gerardocumentoautomaticoCOntext.ExecuteProc<fnc_gerar_cte_apartir_xml>("fnc_gerar_cte_apartir_xml",
                                                                                                                            pGerardocaut.grupo.ToString(),
                                                                                                                            pGerardocaut.empresa.ToString(),
                                                                                                                            pGerardocaut.filial.ToString(),
                                                                                                                            pGerardocaut.unidade.ToString(),
                                                                                                                            "'" + pGerardocaut.chaveacesso.ToString() + "'",
                                                                                                                            pGerardocaut.usuariocodigoemissor.ToString(),
                                                                                                                            pGerardocaut.sequencia.ToString()).FirstOrDefault();

                    // The erro flag on the returned row picks the branch. An error entry gets the
                    // full parameter list prefixed to the procedure's message so the failing call
                    // can be traced.
                    if (result.erro)
                    {
                        string ms = string.Format("Retorno método \"fnc_gerar_cte_apartir_xml\" paramêtros({0},{1},{2},{3},{4},{5},{6}): ", pGerardocaut.grupo, pGerardocaut.empresa, pGerardocaut.filial, pGerardocaut.unidade, pGerardocaut.chaveacesso, pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia) + result.mensagem;

                        // No document was produced, so the document fields are null. The entry is
                        // keyed by access key and sequence and carries the procedure's
                        // exceptioncontext.
                        plog.GravarLog(enuTipoLog.Error,
                                        this.ToString() + ".GerarCTeApartirXML",
                                        ms,
                                        result.exceptioncontext,
                                        null, null, null, null, null, null, null, null, null, null, pGerardocaut.chaveacesso, pGerardocaut.sequencia);
                    }
                    else
                    {
                        string ms = string.Format("Retorno: {0}", result.mensagem);
                        // On success the log is keyed by the generated document's identity, with
                        // record type 6. Each .Value read throws InvalidOperationException if that
                        // nullable field came back empty, and the exception is handled by the
                        // catch below.
                        plog.GravarLog(enuTipoLog.Debug,
                                        this.ToString() + ".GerarCTeApartirXML",
                                        ms,
                                        null,
                                        6,
                                         result.grupo.Value,
                                         result.empresa.Value,
                                         result.filial.Value,
                                         result.unidade.Value,
                                         result.diferenciadornumero.Value,
                                         result.serie.Value,
                                         result.numero.Value,
                                         null, null,
                                         pGerardocaut.chaveacesso,
                                         pGerardocaut.sequencia);
                    }
                }
            }
            catch (Exception exs)
            {
                // Swallows the exception after logging it with the queue entry's organisation keys
                // and sequence. The log call also receives the Windows event log name and source.
                plog.GravarLog(enuTipoLog.Error,
                                this.ToString() + ".GerarCTeApartirXML",
                                null,
                                null,
                                null,
                                pGerardocaut.grupo,
                                pGerardocaut.empresa,
                                pGerardocaut.filial,
                                pGerardocaut.unidade,
                                null, null, null, null, null, null,
                                pGerardocaut.sequencia,
                                exs,
                                EventoWindowsLog,
                                EventoWindowsFonte);
            }
        }

        #region Processar Emissão Ade

        /// <summary>
        /// Runs the conhecimento-calculation function for the issuing user and sequence. The
        /// trailing argument limits the batch to ParametroSistema.QtdXmlProcessarInteracao; the
        /// eight arguments between are null. Returns true when any returned row has docpendente
        /// set.
        /// </summary>
        private bool ProcessarCalculoDocumentosPendentes(gerardocumentoautomatico pGerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            // Stays false when the function returns no rows or fails before returning any.
            bool documentopendente = false;

            try
            {
                using (var processarcarloconhecimento = new fnc_gerardocumentoautomatico_processar_conhecimentocalcularFuncao(pTransacao.getContext()))
                {
                    // An exception while iterating stops the loop at that row. Rows already read
                    // may have set documentopendente, so the method can return true even after an
                    // error.
                    try
                    {
                        // Each returned row carries its own document identity (grupo through
                        // numero) plus flags for error, warning and pending.
                        foreach (fnc_gerardocumentoautomatico_processar_conhecimentocalcular v in processarcarloconhecimento.Executar(pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia, null, null, null, null, null, null, null, null, ParametroSistema.QtdXmlProcessarInteracao))
                        {
                            // An error row is written twice. The general log gets a Debug entry
                            // keyed by the queue entry's document fields. The document-automatic
                            // log gets an Incluir entry keyed by the row's own identity.
                            if (v.erro)
                            {
                                // The text lists the call's parameters, including the literal 6
                                // and the row's identity, with the function's message on a new
                                // line.
                                string ms = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_conhecimentocalcular\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},null): ", pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia, 6, v.grupo, v.empresa, v.filial, v.unidade, v.diferenciadornumero, v.serie, v.numero) + Environment.NewLine + v.mensagem;

                                plog.GravarLog(enuTipoLog.Debug,
                                                this.ToString() + ".ProcessarCalculoDocumentosPendentes",
                                                ms,
                                                v.exceptioncontext,
                                                pGerardocaut.tipodocumento,
                                                pGerardocaut.grupo,
                                                pGerardocaut.empresa,
                                                pGerardocaut.filial,
                                                pGerardocaut.unidade,
                                                pGerardocaut.diferenciadornumero,
                                                pGerardocaut.serie,
                                                pGerardocaut.numero,
                                                null, null, null, pGerardocaut.sequencia);

                                // This entry ties the error to the queue sequence, the service
                                // code and the Processar routine so it is visible per queued item.
                                plog.GravarLogDocumentoAutomatico(enuDigEmiAutomaticaTipoOperacaoDocAut.Incluir,
                                                                  ParametroSistema.CodigoServico,
                                                                  pGerardocaut.sequencia,
                                                                  enuRotinaEmissaoAutomatica.Processar,
                                                                  this.ToString() + ".GerarCTeApartirColeta",
                                                                  ms,
                                                                  pGerardocaut.usuariocodigoemissor,
                                                                  pTipoRegistro: 6,
                                                                  pGrupo: v.grupo,
                                                                  pEmpresa: v.empresa,
                                                                  pFilial: v.filial,
                                                                  pUnidade: v.unidade,
                                                                  pDiferencaNumero: v.diferenciadornumero,
                                                                  pSerie: v.serie,
                                                                  pNumero: v.numero);
                            }

                            // The warning is checked independently of erro, so a single row can
                            // produce both an error entry and an Alterar warning entry.
                            if (!String.IsNullOrEmpty(v.mensagemaviso))
                            {
                                string ms = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_conhecimentocalcular\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},null): ", pGerardocaut.usuariocodigoemissor, pGerardocaut.sequencia, 6, v.grupo, v.empresa, v.filial, v.unidade, v.diferenciadornumero, v.serie, v.numero) + Environment.NewLine + v.mensagemaviso;

                                plog.GravarLogDocumentoAutomatico(enuDigEmiAutomaticaTipoOperacaoDocAut.Alterar,
                                                                  ParametroSistema.CodigoServico,
                                                                  pGerardocaut.sequencia,
                                                                  enuRotinaEmissaoAutomatica.Processar,
                                                                  this.ToString() + ".GerarCTeApartirColeta",
                                                                  ms,
                                                                  pGerardocaut.usuariocodigoemissor,
                                                                  pTipoRegistro: 6,
                                                                  pGrupo: v.grupo,
                                                                  pEmpresa: v.empresa,
                                                                  pFilial: v.filial,
                                                                  pUnidade: v.unidade,
                                                                  pDiferencaNumero: v.diferenciadornumero,
                                                                  pSerie: v.serie,
                                                                  pNumero: v.numero);
                            }

                            // Once a pending row is seen the flag stays true; later rows cannot
                            // reset it.
                            if (v.docpendente)
                                documentopendente = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each part is replaced with an empty string when null, so the combined
                        // text can always be formatted.
                        string message = ex.Message == null ? "" : ex.Message.ToString();
                        string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                        string val = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", message, innerException, stackTrace);

                        plog.GravarLog(enuTipoLog.Error,
                                        this.ToString() + ".ProcessarCalculoDocumentosPendentes",
                                        val,
                                        null, pGerardocaut.tipodocumento,
                                        pGerardocaut.grupo,
                                        pGerardocaut.empresa,
                                        pGerardocaut.filial,
                                        pGerardocaut.unidade,
                                        pGerardocaut.diferenciadornumero,
                                        pGerardocaut.serie,
                                        pGerardocaut.numero,
                                        null, null, null, pGerardocaut.sequencia);

                        // No row is available here, so the entry is keyed by the queue entry's
                        // tipodocumento and document fields instead of a row's identity.
                        plog.GravarLogDocumentoAutomatico(enuDigEmiAutomaticaTipoOperacaoDocAut.Incluir,
                                                          ParametroSistema.CodigoServico,
                                                          pGerardocaut.sequencia,
                                                          enuRotinaEmissaoAutomatica.Processar,
                                                          this.ToString() + ".GerarCTeApartirColeta",
                                                          val,
                                                          pGerardocaut.usuariocodigoemissor,
                                                          pGerardocaut.tipodocumento,
                                                          pGerardocaut.grupo,
                                                          pGerardocaut.empresa,
                                                          pGerardocaut.filial,
                                                          pGerardocaut.unidade,
                                                          pGerardocaut.diferenciadornumero,
                                                          pGerardocaut.serie,
                                                          pGerardocaut.numero);
                    }

                }
            }
            catch (Exception exs)
            {
                // The outer catch handles failures that the inner try does not cover, such as
                // creating the function object or an exception thrown while logging in the inner
                // catch.
                plog.GravarLog(enuTipoLog.Error,
                                this.ToString() + ".ProcessarCalculoDocumentosPendentes",
                                null, null, null,
                                pGerardocaut.grupo,
                                pGerardocaut.empresa,
                                pGerardocaut.filial,
                                pGerardocaut.unidade,
                                null, null, null, null, null, null,
                                pGerardocaut.sequencia,
                                exs,
                                EventoWindowsLog,
                                EventoWindowsFonte);
            }

            // Callers receive false on any failure that happens before a pending row was read.
            return documentopendente;
        }

        #endregion

        #region Processar Despesa Operacional

        /// <summary>
        /// Polls the expense queue while bNonStop is true. Each cycle opens a fresh Transacao and
        /// LogIncluir, calls RemoveThreadListaDespesaOperacional, starts workers for new
        /// grupo/empresa pairs, then sleeps.
        /// </summary>
        public void ExecutarProcedimentoDespesaOperacional()
        {
            // Holds the "grupo.empresa" key of the group currently being examined, which is the
            // lookup key in the thread control list.
            string parametroOperadorboletoempresa = "";
            DateTime hrexe = DateTime.Now;

            try
            {
                while (bNonStop)
                {
                    // The transaction lasts one polling cycle and is disposed before the sleep.
                    // For that reason workers open their own transactions instead of sharing this
                    // one.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                        RemoveThreadListaDespesaOperacional(plog);

                        using (var despesaoerpro = new despesaoperacionalRepositorio(pTransacao.getContext()))
                        {

                            // Cutoff date is now minus DiaAnteriorGerarDocumento days; with a
                            // value of 3, the date three days before the current moment is passed
                            // to BuscarFilaDespesaOperacional.
                            DateTime dataDespesaOperacional = DateTime.Now.AddDays(-(this.ParametroSistema.DiaAnteriorGerarDocumento));

                            // Materialised once, so the count and the grouping below both work on
                            // the same in-memory rows.
                            var listaDespesa = despesaoerpro.BuscarFilaDespesaOperacional(dataDespesaOperacional).ToList();
                            if (listaDespesa.Count() > 0)
                            {
                                // Rows for (1,10), (1,10) and (1,20) give two groups, "1.10" with
                                // two rows and "1.20" with one.
                                foreach (var item in listaDespesa.GroupBy(x => new { x.grupo, x.empresa }).Select(y => new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, lItem = y }))
                                {
                                    parametroOperadorboletoempresa = string.Format("{0}.{1}", item.Grupo, item.Empresa);

                                    // A worker starts only when no control entry has this key, so
                                    // a pair already listed is skipped in this cycle even if new
                                    // rows exist for it.
                                    if (ControleExecucaoThreadDespesaOperacional.Where(x => x.controle == parametroOperadorboletoempresa).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        ce.processo = "DESPESAOPERACIONAL";
                                        ce.controle = parametroOperadorboletoempresa;
                                        ce.dtexecucao = DateTime.Now;
                                        // The lambda captures the per-iteration item, so each
                                        // thread receives its own group. The ToList on the group
                                        // runs on the new thread when it starts.
                                        ce.thrd = new Thread(() => this.ThreadFaturaDespesaOperacional(item.Grupo, item.Empresa, item.lItem.ToList()));
                                        // The thread is started before its entry is added to the
                                        // control list.
                                        ce.thrd.Start();

                                        ControleExecucaoThreadDespesaOperacional.Add(ce);

                                        // The debug entry records the process name, the key and
                                        // the marker "ADICIONADO" for each thread started.
                                        plog.GravarLog(enuTipoLog.Debug,
                                                        "ControleExecucaoThreadDespesaOperacional",
                                                        ce.processo,
                                                        ce.controle,
                                                        null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null, null);
                                    }
                                }
                            }
                        }
                    }

                    // The setting is read only after a cycle has run, so one pass happens before
                    // it is consulted. A break here leaves bNonStop true.
                    if (!ParametroSistema.HabilitarDespesaOperacional)
                    {
                        break;
                    }

                    // Skips the wait when a stop was requested during the cycle. The wait length
                    // comes from BuscaTempoPadrao applied to
                    // TempoPadraoProcessamentoDespesaOperacional.
                    if (bNonStop)
                    {
                        Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoDespesaOperacional));
                    }
                }

                // Reached only when the loop ended because bNonStop became false. At that point no
                // cycle log exists, so null is passed.
                if (!bNonStop)
                {
                    RemoveThreadListaDespesaOperacional(null);
                }
            }
            catch (Exception exs)
            {
                // Any exception ends polling for good. It goes only to the Windows event log
                // because each cycle's LogIncluir lives inside the loop.
                EventoWindows.GravarEvento(EventoWindowsLog,
                                           EventoWindowsFonte,
                                           null,
                                           EventLogEntryType.Error,
                                           exs);
            }
        }

        /// <summary>
        /// Entry point of a worker thread. It opens its own transaction and log so its work
        /// outlives the polling cycle that started it.
        /// </summary>
        private void ThreadFaturaDespesaOperacional(int pGrupo, int pEmpresa, List<despesaoperacional> pDespesaOperacional)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    pTransacao.SetProcedureLog(new Action<string>(plog.GravaLog));

                    // All rows of one grupo/empresa pair are processed inside this single
                    // transaction.
                    ProcessarDespesaOperacional(pGrupo, pEmpresa, pDespesaOperacional, pTransacao, plog);
                }
            }
            catch (Exception exs)
            {
                EventoWindows.GravarEvento(EventoWindowsLog,
                                           EventoWindowsFonte,
                                           null,
                                           EventLogEntryType.Error,
                                           exs);
            }
        }


        /// <summary>
        /// Processar Conhecimento Operacional, geração da Fatura na de despesa operacional
        /// </summary>
        public void ProcessarDespesaOperacional(int pGrupo, int pEmpresa, List<despesaoperacional> pDespesaOperacional, Transacao pTransacao, LogIncluir plog)
        {
            // For each expense row, finds its queue entry to get usuariocodigo, then runs
            // fnc_despesaoperacional_processar_servico with that user, the row's grupo, empresa,
            // filialdocumento, unidadedocumento and id. The first result row is then logged. Every
            // entry here uses dadosEx 172 and the expense id as chaveEnvio.
            try
            {
                using (var despesaoerpro = new fnc_despesaoperacional_processar_servicoFuncao(pTransacao.getContext()))
                {

                    foreach (despesaoperacional despesaOperacional in pDespesaOperacional)
                    {
                        try
                        {
                            ///Buscar Usuarios para criação do conhecimento
                            filadespesaoperacional filaDespesa = new filadespesaoperacional();
                            // A separate repository is used only for this lookup and disposed
                            // right after it. When several queue rows match, the first one is
                            // used.
                            using (var filadespesaoerpro = new filadespesaoperacionalRepositorio(pTransacao.getContext()))
                            {
                                filaDespesa = filadespesaoerpro.Get(x => x.iddespesaoperacional == despesaOperacional.id).FirstOrDefault();
                            }
                            // An expense with no queue entry is logged as an error and skipped;
                            // the remaining rows still run.
                            if (filaDespesa == null)
                            {
                                string ms = "Não foi possível encontrar o registro na fila de emissão.";
                                plog.GravarLog(enuTipoLog.Error,
                                               this.ToString() + ".ProcessarDespesaOperacional",
                                               ms,
                                               null,
                                               dadosEx: 172,
                                               grupo: despesaOperacional.grupo,
                                               empresa: despesaOperacional.empresa,
                                               filial: despesaOperacional.filialdocumento,
                                               unidade: despesaOperacional.unidadedocumento,
                                               chaveEnvio: despesaOperacional.id
                                              );
                                continue;
                            }
                            ///Processar -- Executa a Func fnc_despesaoperacional_processar_servico
                            fnc_despesaoperacional_processar_servico result = despesaoerpro.Executar(filaDespesa.usuariocodigo,
                                                                                                  despesaOperacional.grupo,
                                                                                                  despesaOperacional.empresa,
                                                                                                  despesaOperacional.filialdocumento,
                                                                                                  despesaOperacional.unidadedocumento,
                                                                                                  despesaOperacional.id).FirstOrDefault();
                            // The function's message is logged at Error when erro is set,
                            // otherwise at Debug. The identifying fields are the same in both
                            // cases.
                            if (result.erro)
                            {
                                ///Erro na execução da procedure
                                string ms = result.mensagem;
                                plog.GravarLog(enuTipoLog.Error,
                                              this.ToString() + ".ProcessarDespesaOperacional",
                                              ms,
                                              null,
                                              dadosEx: 172,
                                              grupo: despesaOperacional.grupo,
                                              empresa: despesaOperacional.empresa,
                                              filial: despesaOperacional.filialdocumento,
                                              unidade: despesaOperacional.unidadedocumento,
                                              chaveEnvio: despesaOperacional.id
                                             );

                            }
                            else
                            {
                                string ms = result.mensagem;
                                ///Log de retorno da execução
                                plog.GravarLog(enuTipoLog.Debug,
                                              this.ToString() + ".ProcessarDespesaOperacional",
                                              ms,
                                              null,
                                              dadosEx: 172,
                                              grupo: despesaOperacional.grupo,
                                              empresa: despesaOperacional.empresa,
                                              filial: despesaOperacional.filialdocumento,
                                              unidade: despesaOperacional.unidadedocumento,
                                              chaveEnvio: despesaOperacional.id
                                             );

                            }
                        }
                        catch (Exception ex)
                        {
                            // The per-row catch logs the exception with that row's keys and moves
                            // on, so one failing expense does not stop the rest of the group.
                            plog.GravarLog(enuTipoLog.Error,
                                          this.ToString() + ".ProcessarDespesaOperacional",
                                          null,
                                          null,
                                          dadosEx: 172,
                                          grupo: despesaOperacional.grupo,
                                          empresa: despesaOperacional.empresa,
                                          filial: despesaOperacional.filialdocumento,
                                          unidade: despesaOperacional.unidadedocumento,
                                          chaveEnvio: despesaOperacional.id,
                                          ex: ex,
                                          eventoWindowsLog: EventoWindowsLog,
                                          eventoWindowsFonte: EventoWindowsFonte
                                         );

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the group's grupo and empresa are known at this level, so the entry carries
                // just those with the exception.
                plog.GravarLog(enuTipoLog.Error,
                              this.ToString() + ".ProcessarDespesaOperacional",
                              null,
                              null,
                              grupo: pGrupo,
                              empresa: pEmpresa,
                              ex: ex,
                              eventoWindowsLog: EventoWindowsLog,
                              eventoWindowsFonte: EventoWindowsFonte
                             );
        }
        }

        #endregion
    }
}

/*
 * Generates MIC, afretamento and carregamento documents from pending gerardocumentoautomatico
 * rows, and also keeps the script-queue thread list and its error log. Each Thread* entry point
 * opens its own Transacao, builds a LogIncluir on that transaction's context, registers the log's
 * GravaLog with the transaction, and passes both to a Processar* method. ProcessarMic queries its
 * own rows, while ProcessarAfretamento walks the list it is given. For each row, a Gerar* method
 * calls a database function and logs an erro result through two log channels. Exceptions are
 * caught per row, so one failing row does not stop the rest; failures that reach a Thread* method
 * go to the Windows event log.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using Repositorio.DAL.Contexto; 
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Writes one Error-type row to filaexecucaoscript_log for the queue entry
        /// pIdFilaExecucaoScript. Everything is inside a catch that swallows all exceptions, so a
        /// failure while logging never reaches the caller. A null plog, for example, throws inside
        /// the try and is silently discarded.
        /// </summary>
        private void GravaLogFilaScripts(long pIdFilaExecucaoScript, string pMensagem, LogIncluir plog, Exception ex = null)
        {
            try
            {
                // With an exception, the exception details are appended to the caller's text. For
                // example, pMensagem "Falha" gives "Falha", a newline, then "Message: ...," / "
                // InnerException: ...," / " StackTrace: ..." on three lines. An empty or null
                // pMensagem gives only the exception block. Without an exception, pMensagem is
                // stored as passed, even if it is null.
                if (ex != null)
                {
                    // Null parts become empty strings, so string.Format never receives a null and
                    // the three labels are always present.
                    var strMessage = ex.Message == null ? "" : ex.Message.ToString();
                    var strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    var strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    string strConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;

                    if (string.IsNullOrEmpty(pMensagem))
                    {
                        pMensagem = "";
                    }
                    else
                    {
                        pMensagem = pMensagem + Environment.NewLine;
                    }
                    pMensagem = pMensagem + string.Format("Message: {0}," + Environment.NewLine +
                                                          " InnerException: {1}," + Environment.NewLine +
                                                          " StackTrace: {2}",
                                                          strMessage,
                                                          strInnerException,
                                                          strStackTrace);
                }
                // The repository and the sequence function are both built from plog.GravaLog, so
                // the row is written through the logger's channel rather than through any
                // Transacao of the caller.
                using (var repLog = new filaexecucaoscript_logRepositorio(plog.GravaLog))
                {
                    filaexecucaoscript_log entity = new filaexecucaoscript_log();
                    // The key is fetched from the "manutencao.filaexecucaoscript_log" sequence
                    // before the insert, so the row carries an explicit id instead of relying on
                    // the database to assign one.
                    entity.id = (new fnc_sequenceFuncao(plog.GravaLog)).Executar("manutencao.filaexecucaoscript_log");
                    entity.idfilaexecucaoscript = pIdFilaExecucaoScript;
                    entity.mensagem = pMensagem;
                    // The log type is Error whether or not an exception was supplied.
                    entity.tipolog = (int)enuTipoLog.Error;
                    entity.dtinc = DateTime.Now;
                    repLog.Adicionar(entity);
                    repLog.SaveAll();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Prunes the shared ControleExecucaoThreadFilaScripts list. Threads that have finished are
        /// removed. Live threads are either waited on or left in place, depending on bNonStop. Any
        /// exception is logged only when plog is not null; otherwise it is swallowed.
        /// </summary>
        private void RemoveThreadListaFilaScripts(LogIncluir plog)
        {
            try
            {
                // Iterates over a ToList snapshot because Remove is called on the live collection
                // inside the loop. Enumerating that collection directly while removing from it
                // would invalidate the enumerator and throw.
                List<ControleEmissao> removeControl = ControleExecucaoThreadFilaScripts.ToList();
                foreach (ControleEmissao item in removeControl)
                {
                    if (!item.thrd.IsAlive)
                    {
                        // A Debug entry tagged "REMOVIDO" records the processo and controle of
                        // each thread taken off the list, but only when a logger was supplied.
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaFilaScripts", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        ControleExecucaoThreadFilaScripts.Remove(item);
                    }
                    else
                    {
                        // When bNonStop is false, Join blocks the caller until this thread ends,
                        // so a single call can wait on every live thread in turn. When bNonStop is
                        // true, live threads stay in the list for a later pass.
                        if (bNonStop == false)
                        {
                            item.thrd.Join();
                            ControleExecucaoThreadFilaScripts.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaFilaScripts", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        #region Documentos MIC
        /// <summary>
        /// Thread entry point for MIC generation for one grupo/empresa/filial/unidade. Everything,
        /// including logging, runs inside one Transacao that is disposed when processing ends.
        /// Exceptions that escape, such as a failure to open the transaction, are written to the
        /// Windows event log because no database logger may exist yet.
        /// </summary>
        private void ThreadMic(int pGrupo, int pEmpresa,
                          Nullable<int> pFilial, Nullable<int> pUnidade,
                          List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {

            try
            {
                using (Transacao tran = new Transacao())
                {
                    // The logger shares the transaction's context, so its database log writes go
                    // through the same context as the processing.
                    var plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tran.getContext());
                    // Registers the logger's GravaLog with the transaction before any processing,
                    // so the transaction has it available from the first call onward.
                    tran.SetProcedureLog(plog.GravaLog);
                    this.ProcessarMic(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, tran, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Selects the MIC candidates itself and calls GerarMic for each one, in ascending
        /// sequencia order. If the query fails, the error is logged with grupo, empresa, filial and
        /// unidade. Per-row failures are handled inside GerarMic.
        /// </summary>
        public void ProcessarMic(int pGrupo, int pEmpresa,
                             Nullable<int> pFilial, Nullable<int> pUnidade,
                             List<gerardocumentoautomatico> pGerarDocumentoAutomatico,
                             Transacao pTransacao, LogIncluir plog)
        {
            DateTime dtInclusaoFiltro;
            try
            {
                // Only rows created within the last DiaAnteriorGerarDocumento days are considered.
                // For example, with a value of 3 and a current time of the 10th at 14:00, the
                // cutoff is the 7th at 14:00, and dtinc must be on or after it.
                dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                using (gerardocumentoautomaticoRepositorio repMicAut = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    // Candidates must match all of the following: tipodocumento 27 or 200, the
                    // exact grupo/empresa/filial/unidade, gerartransporte 2, gerarmic 1, dratevioi
                    // 1, and the date cutoff. ToList reads the full result before the first
                    // GerarMic call runs. Rows are processed by ascending sequencia.
                    foreach (gerardocumentoautomatico i in repMicAut.Get(x => (x.tipodocumento == 27 || x.tipodocumento == 200) && x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.gerartransporte == 2 && x.gerarmic == 1 && x.dratevioi == 1 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.sequencia).ToList())
                    {
                        GerarMic(i, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarMic", null, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        /// <summary>
        /// Runs the MIC database function for one row, keyed by usuariocodigoemissor and sequencia.
        /// A successful result produces no log at all. An erro result is logged as Debug and as
        /// automatic-document routine F14_ProcessaMic. An exception is logged as Error and as
        /// routine F10_ProcessarMic_Erro.
        /// </summary>
        private void GerarMic(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            fnc_gerardocumentoautomatico_processar_mic processar_Mic;

            try
            {
                //verifica se pode processar agora a emissão da integração
                if (gerardocaut.dratevioi == 1)
                {
                    // The function object is disposed when the call ends, and it runs on the
                    // caller's transaction context.
                    using (fnc_gerardocumentoautomatico_processar_micFuncao fnc_ProcessarMic = new fnc_gerardocumentoautomatico_processar_micFuncao(pTransacao.getContext()))
                    {
                        processar_Mic = fnc_ProcessarMic.Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                        if (processar_Mic.erro)
                        {
                            // The message names the database function and its two arguments,
                            // followed by the text the function returned. The same msg goes into
                            // both log calls below so the two records match.
                            var msg = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_mic\" paramêtros({0},{1}): ",
                                                                                       gerardocaut.usuariocodigoemissor, gerardocaut.sequencia)
                                + Environment.NewLine
                                + processar_Mic.mensagem;

                            // Debug-level entry, with sequencia passed as the last argument,
                            // alongside the document key fields (tipodocumento, grupo, empresa,
                            // filial, unidade, diferenciadornumero, serie, numero).
                            plog.GravarLog(
                                            enuTipoLog.Debug,
                                            this.ToString() + ".GerarMic",
                                            msg,
                                            null, //pCodigo
                                            gerardocaut.tipodocumento,
                                            gerardocaut.grupo,
                                            gerardocaut.empresa,
                                            gerardocaut.filial,
                                            gerardocaut.unidade,
                                            gerardocaut.diferenciadornumero,
                                            gerardocaut.serie,
                                            gerardocaut.numero,
                                            null, //pParametros
                                            null, //pdtmovimentodiasindices
                                            null, //pExecutor
                                            gerardocaut.sequencia
                                            );
                            // Records the failure against this row's sequencia in the
                            // automatic-document log, with message type 2 and routine
                            // F14_ProcessaMic.
                            plog.GravarLogDocumentoAutomatico(
                                    2,      //pTipoMsg
                                    ParametroSistema.CodigoServico,
                                    gerardocaut.sequencia,
                                    enuRotinaEmissaoAutomatica.F14_ProcessaMic,
                                    this.ToString() + ".GerarMic",      //pOrigemLog,
                                    msg,   //pMensagem,
                                    gerardocaut.usuariocodigoemissor,
                                    gerardocaut.tipodocumento,
                                    gerardocaut.grupo,
                                    gerardocaut.empresa,
                                    gerardocaut.filial,
                                    gerardocaut.unidade,
                                    gerardocaut.diferenciadornumero,
                                    gerardocaut.serie,
                                    gerardocaut.numero,
                                    null,    //pstrData
                                    null);    //pdata
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // On an exception, the Error entry carries the exception object and the Windows
                // event log and source, instead of a text message.
                plog.GravarLog(
                                    enuTipoLog.Error,
                                    this.ToString() + ".GerarMic",
                                    null,
                                    null, //pCodigo
                                    gerardocaut.tipodocumento,
                                    gerardocaut.grupo,
                                    gerardocaut.empresa,
                                    gerardocaut.filial,
                                    gerardocaut.unidade,
                                    gerardocaut.diferenciadornumero,
                                    gerardocaut.serie,
                                    gerardocaut.numero,
                                    null, //pParametros
                                    null, //pdtmovimentodiasindices
                                    null, //pExecutor
                                    gerardocaut.sequencia,  //pIdTela
                                    e,                      //pEx
                                    EventoWindowsLog, 
                                    EventoWindowsFonte
                    );
                // The exception itself is passed as the message. Routine F10_ProcessarMic_Erro
                // distinguishes an exception from the F14 erro result logged above.
                plog.GravarLogDocumentoAutomatico(
                                        2,      //pTipoMsg
                                        ParametroSistema.CodigoServico,
                                        gerardocaut.sequencia,
                                        enuRotinaEmissaoAutomatica.F10_ProcessarMic_Erro,
                                        this.ToString() + ".GerarMic",      //pOrigemLog,
                                        e,   //pMensagem,
                                        gerardocaut.usuariocodigoemissor,
                                        gerardocaut.tipodocumento,
                                        gerardocaut.grupo,
                                        gerardocaut.empresa,
                                        gerardocaut.filial,
                                        gerardocaut.unidade,
                                        gerardocaut.diferenciadornumero,
                                        gerardocaut.serie,
                                        gerardocaut.numero,
                                        null,    //pstrData
                                        null);    //pdata
            }
        }
        #endregion Documentos MIC

        #region Documentos Afretamento
        /// <summary>
        /// Thread entry point for afretamento generation. It follows the same pattern as ThreadMic:
        /// a per-thread Transacao, a logger on that transaction's context registered with it, and a
        /// Windows event log entry for anything that escapes.
        /// </summary>
        private void ThreadAfretamento(int pGrupo, int pEmpresa,
                                  Nullable<int> pFilial, Nullable<int> pUnidade,
                                  List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {

            try
            {
                using (Transacao tran = new Transacao())
                {
                    var plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tran.getContext());
                    tran.SetProcedureLog(plog.GravaLog);
                    this.ProcessarAfretamento(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, tran, plog);
                }

            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Calls GerarAfretamento for each row of the supplied list, in list order, with no further
        /// filtering. Which rows are processed, and in what order, therefore depends entirely on
        /// the caller.
        /// </summary>
        public void ProcessarAfretamento(int pGrupo, int pEmpresa,
                                   Nullable<int> pFilial, Nullable<int> pUnidade,
                                   List<gerardocumentoautomatico> pGerarDocumentoAutomatico,
                                   Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (gerardocumentoautomaticoRepositorio repMic = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    foreach (gerardocumentoautomatico i in pGerarDocumentoAutomatico)
                    {
                        GerarAfretamento(i, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAfretamento", null, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Runs the afretamento database function for one row, keyed by usuariocodigoemissor and
        /// sequencia. Unlike GerarMic, there is no dratevioi check. Both the erro result and an
        /// exception are recorded under routine F08_ProcessaAfretamento.
        /// </summary>
        private void GerarAfretamento(gerardocumentoautomatico gerardocaut, Transacao pTransacao, LogIncluir plog)
        {
            fnc_gerardocumentoautomatico_processar_afretamento processar_Mic;

            try 
            {
                // The function object is created and executed in one expression on the caller's
                // transaction context. Its erro flag and mensagem decide whether anything is
                // logged.
                processar_Mic = new fnc_gerardocumentoautomatico_processar_afretamentoFuncao(pTransacao.getContext()).Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);
                if (processar_Mic.erro)
                {
                    // The message text names fnc_gerardocumentoautomatico_processar_afretamento
                    // and its arguments, followed by the returned mensagem.
                    var msg = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_afretamento\" paramêtros({0},{1}): ",
                                                                               gerardocaut.usuariocodigoemissor, gerardocaut.sequencia)
                        + Environment.NewLine
                        + processar_Mic.mensagem;

                    plog.GravarLog(
                                    enuTipoLog.Debug,
                                    this.ToString() + ".GerarAfretamento",
                                    msg,
                                    null, //pCodigo
                                    gerardocaut.tipodocumento,
                                    gerardocaut.grupo,
                                    gerardocaut.empresa,
                                    gerardocaut.filial,
                                    gerardocaut.unidade,
                                    gerardocaut.diferenciadornumero,
                                    gerardocaut.serie,
                                    gerardocaut.numero,
                                    null, //pParametros
                                    null, //pdtmovimentodiasindices
                                    null, //pExecutor
                                    gerardocaut.sequencia
                                    );
                    plog.GravarLogDocumentoAutomatico(
                            2,      //pTipoMsg
                            ParametroSistema.CodigoServico,
                            gerardocaut.sequencia,
                            enuRotinaEmissaoAutomatica.F08_ProcessaAfretamento,
                            this.ToString() + ".GerarAfretamento",      //pOrigemLog,
                            msg,   //pMensagem,
                            gerardocaut.usuariocodigoemissor,
                            gerardocaut.tipodocumento,
                            gerardocaut.grupo,
                            gerardocaut.empresa,
                            gerardocaut.filial,
                            gerardocaut.unidade,
                            gerardocaut.diferenciadornumero,
                            gerardocaut.serie,
                            gerardocaut.numero,
                            null,    //pstrData
                            null);    //pdata
                }

            }
            catch (Exception e)
            {
                // Error entry carrying the exception. If this logging itself throws, the exception
                // leaves GerarAfretamento and is caught in ProcessarAfretamento, which ends the
                // loop for the remaining rows.
                plog.GravarLog(
                                    enuTipoLog.Error,
                                    this.ToString() + ".GerarAfretamento",
                                    null,
                                    null, //pCodigo
                                    gerardocaut.tipodocumento,
                                    gerardocaut.grupo,
                                    gerardocaut.empresa,
                                    gerardocaut.filial,
                                    gerardocaut.unidade,
                                    gerardocaut.diferenciadornumero,
                                    gerardocaut.serie,
                                    gerardocaut.numero,
                                    null, //pParametros
                                    null, //pdtmovimentodiasindices
                                    null, //pExecutor
                                    gerardocaut.sequencia,  //pIdTela
                                    e,                      //pEx
                                    EventoWindowsLog, 
                                    EventoWindowsFonte
                    );
                // Uses the same F08_ProcessaAfretamento routine as the erro path, so only the
                // exception passed as the message tells the two cases apart in this log.
                plog.GravarLogDocumentoAutomatico(
                                        2,      //pTipoMsg
                                        ParametroSistema.CodigoServico,
                                        gerardocaut.sequencia,
                                        enuRotinaEmissaoAutomatica.F08_ProcessaAfretamento,
                                        this.ToString() + ".GerarAfretamento",      //pOrigemLog,
                                        e,   //pMensagem,
                                        gerardocaut.usuariocodigoemissor,
                                        gerardocaut.tipodocumento,
                                        gerardocaut.grupo,
                                        gerardocaut.empresa,
                                        gerardocaut.filial,
                                        gerardocaut.unidade,
                                        gerardocaut.diferenciadornumero,
                                        gerardocaut.serie,
                                        gerardocaut.numero,
                                        null,    //pstrData
                                        null);    //pdata
            }
        }
        #endregion Documentos Afretamento

        #region Documentos CARREGAMENTO
        /// <summary>
        /// Thread entry point for carregamento. It sets up a per-thread Transacao and a registered
        /// logger exactly like the MIC and afretamento entry points, then delegates to
        /// ProcessarCarregamento. Anything that escapes goes to the Windows event log.
        /// </summary>
        private void ThreadCarregamento(int pGrupo, int pEmpresa,
                                  Nullable<int> pFilial, Nullable<int> pUnidade,
                                  List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {

            try
            {
                using (Transacao tran = new Transacao())
                {
                    LogIncluir plog = null;
                    plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tran.getContext());
                    // As in the other entry points, the logger is registered with the transaction
                    // before processing starts.
                    tran.SetProcedureLog(plog.GravaLog);
                    this.ProcessarCarregamento(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, tran, plog);
                }

            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        #endregion Documentos CARREGAMENTO
    }
}

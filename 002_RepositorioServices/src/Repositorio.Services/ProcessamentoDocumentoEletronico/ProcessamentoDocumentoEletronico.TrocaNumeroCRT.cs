/*
 * Renumbers a CRT document of type 13 during printing and runs a polling dispatcher that hands
 * receipts awaiting a number exchange to worker threads. trocarNumeroCRT loads the print
 * configuration, asks a verification database function whether printing may go ahead, and then
 * asks a swap function for the range of new numbers, calling a lookup function once for each
 * number in that range. ExecutarProcedimentoRecibo loops while bNonStop is true, groups pending
 * receipts by grupo, empresa, filial and unidade, and starts at most one ThreadRecibo per group.
 * The threads it starts are tracked in ControleExecucaoThreadRecibo, and RemoveThreadListaCRT
 * prunes the parallel ControleExecucaoThreadCRT list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region Troca o número do CRT
        /// <summary>
        /// Returns a retornoTrocaNumero where erro is true and mensagem holds the reason when any
        /// check or database call fails. Every failure is also written to two logs, the general log
        /// and the automatic-document log. All calls run on pTransacao's context, so the caller's
        /// transaction carries the renumbering. The one exception is the empty-range case, which
        /// rolls that transaction back here.
        /// </summary>
        private retornoTrocaNumero trocarNumeroCRT(crt pCRT, Transacao pTransacao, LogIncluir plog)
        {
            int ti;
            retornoTrocaNumero retorno = new retornoTrocaNumero();
            try
            {
                // pCRT.codigousuario.Value throws if the user code is null. That exception lands
                // in the outer catch, which is why the outer catch reads the user code with
                // GetValueOrDefault.
                ConfiguracaoImpressao config = BuscarConfiguracaoImpressao(pTransacao, 13 /*fatura*/,
                                                                                pCRT.grupo,
                                                                                pCRT.empresa,
                                                                                pCRT.filial,
                                                                                pCRT.unidade,
                                                                                pCRT.diferenciadorsequencia,
                                                                                null,
                                                                                pCRT.sequencia,
                                                                                null,
                                                                                null,
                                                                                pCRT.codigousuario.Value);

                // A non-empty Mensagem means no usable print configuration was found. The method
                // returns before any database function runs, so nothing has been renumbered.
                if (!String.IsNullOrEmpty(config.Mensagem))
                {
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".trocarNumeroCRT",
                                                config.Mensagem,
                                                null,
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);

                    // This is the second record of the same warning, in the automatic-document
                    // log, which takes the user code and the receipt emission routine as extra
                    // keys.
                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor_Recibo, ToString() + ".trocarNumeroCRT",
                                                config.Mensagem,
                                                pCRT.codigousuario.Value,
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);

                    retorno.erro = true;
                    retorno.mensagem = config.Mensagem;

                    return retorno;
                }

                fnc_verifica_dados_imprimir retornoVerifica = null;
                using (fnc_verifica_dados_imprimirFuncao craFncVerifica = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext()))
                {
                    // Each argument is passed as SQL literal text. Absent values are the word
                    // NULL, and text values are wrapped in single quotes with any embedded quote
                    // doubled, so O'Neil becomes 'O''Neil'. Arguments are positional, so this
                    // order must match the function's parameter list. Here the user code comes
                    // before the number range, and the form-control number follows the 'I'
                    // literal.
                    retornoVerifica = craFncVerifica.ExecuteProc("fnc_verifica_dados_imprimir", "13",
                                                                pCRT.grupo.ToString(),
                                                                pCRT.empresa.ToString(),
                                                                pCRT.filial.ToString(),
                                                                pCRT.unidade.ToString(),
                                                                config.DiferenciadorNumeroaserUtilizado.ToString(),
                                                                "NULL",
                                                                pCRT.sequencia.ToString(),
                                                                string.IsNullOrEmpty(config.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + config.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                                                                "NULL",
                                                                pCRT.codigousuario.ToString(),
                                                                config.NumeroInicialASerImpresso.ToString(),
                                                                config.NumerofinalaSerImpresso.ToString(),
                                                                "'I'",
                                                                config.NumeroControleFormulario.ToString(),
                                                                config.NumeroInicial.ToString(),
                                                                config.FiltrarPorSituacao.HasValue  ? config.FiltrarPorSituacao.ToString() : "NULL").FirstOrDefault();
                }

                // If the function returns no row, retornoVerifica is null and this access throws.
                // The outer catch then handles it as an unexpected error. A non-empty mensagem is
                // a refusal to print, so it is logged as Info rather than Error.
                if (!String.IsNullOrEmpty(retornoVerifica.mensagem))
                {
                    plog.GravarLog(enuTipoLog.Info, ToString() + ".trocarNumeroCRT",
                                                retornoVerifica.mensagem,
                                                null,
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);
                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor_Recibo, ToString() + ".trocarNumeroCRT",
                                                retornoVerifica.mensagem,
                                                pCRT.codigousuario.Value,
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);

                    retorno.erro = true;
                    retorno.mensagem = retornoVerifica.mensagem;

                    return retorno;
                }

                // This inner try separates failures in the swap and lookup calls from earlier
                // ones. Errors caught here are logged with the full document key.
                try
                {
                    fnc_troca_numeros_documentos_na_impressao retornoTroca = null;
                    using (fnc_troca_numeros_documentos_na_impressaoFuncao craFncTroca = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext()))
                    {
                        // The argument order differs from the verification call above. Here the
                        // number range comes before the user code, and there is no form-control
                        // number and no 'I' literal. Keep the two calls aligned with their own
                        // functions when adding parameters.
                        retornoTroca = craFncTroca.ExecuteProc<fnc_troca_numeros_documentos_na_impressao>("fnc_troca_numeros_documentos_na_impressao", "13",
                                                                pCRT.grupo.ToString(),
                                                                pCRT.empresa.ToString(),
                                                                pCRT.filial.ToString(),
                                                                pCRT.unidade.ToString(),
                                                                config.DiferenciadorNumeroaserUtilizado.ToString(),
                                                                "NULL",
                                                                pCRT.sequencia.ToString(),
                                                                string.IsNullOrEmpty(config.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + config.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                                                                "NULL",
                                                                config.NumeroInicialASerImpresso.ToString(),
                                                                config.NumerofinalaSerImpresso.ToString(),
                                                                pCRT.codigousuario.ToString(),
                                                                config.NumeroInicial.ToString(),
                                                                config.FiltrarPorSituacao.HasValue ? config.FiltrarPorSituacao.ToString() : "NULL" ).FirstOrDefault();

                        // A zero for either bound means the function handed out no range of
                        // numbers. The work is abandoned instead of walking a range that does not
                        // exist. If no row comes back at all, retornoTroca is null, and the inner
                        // catch handles the resulting exception.
                        if (retornoTroca.numeroinicialaserretornado == 0 || retornoTroca.numerofinalaserretornado == 0)
                        {
                             // Rolling back here undoes everything done so far on pTransacao,
                             // including work the caller did before this method was called.
                             pTransacao.Rollback();

                            String pMensagem = String.Format("Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie, Numero) = ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}).", 13, pCRT.grupo, pCRT.empresa, pCRT.filial, pCRT.unidade, pCRT.diferenciadorsequencia, pCRT.sequencia, pCRT.sequencia);

                            plog.GravarLog(enuTipoLog.Info, ToString() + ".trocarNumeroCRT",
                                                        pMensagem,
                                                        null,
                                                        13,
                                                        pCRT.grupo,
                                                        pCRT.empresa,
                                                        pCRT.filial,
                                                        pCRT.unidade,
                                                        pCRT.diferenciadorsequencia,
                                                        null,
                                                        pCRT.sequencia,
                                                        null);
                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor_Recibo, ToString() + ".trocarNumeroCRT",
                                                        pMensagem,
                                                        pCRT.codigousuario.Value,
                                                        13,
                                                        pCRT.grupo,
                                                        pCRT.empresa,
                                                        pCRT.filial,
                                                        pCRT.unidade,
                                                        pCRT.diferenciadorsequencia,
                                                        null,
                                                        pCRT.sequencia,
                                                        null);


                            retorno.erro  = true;
                            retorno.mensagem = pMensagem;

                            return retorno;
                        }
                        

                        // Both bounds are inclusive, so a returned range of 5 to 7 makes three
                        // lookup calls, for 5, 6 and 7. If the start is above the end, no call is
                        // made.
                        for (ti = retornoTroca.numeroinicialaserretornado; ti <= retornoTroca.numerofinalaserretornado; ti++)
                        {
                            // This reuses the swap function's object to run a different function
                            // through the generic ExecuteProc. The number under test goes in the
                            // seventh position, and the document type is now the eighth argument
                            // rather than the first. The result is not kept.
                            craFncTroca.ExecuteProc<fnc_busca_faturas_documentos>("fnc_busca_faturas_documentos", pCRT.grupo.ToString(),
                                                                                            pCRT.empresa.ToString(),
                                                                                            pCRT.filial.ToString(),
                                                                                            pCRT.unidade.ToString(),
                                                                                            config.DiferenciadorNumeroaserUtilizado.ToString(),
                                                                                            "NULL",
                                                                                            ti.ToString(),
                                                                                            "13",
                                                                                            string.IsNullOrEmpty(config.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + config.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                                                                                            "NULL");
                        }
                    }  
                }
                catch (Exception ex)
                {
                    // This logs the exception as an Error with the document key, and also sends it
                    // to the Windows event log named by EventoWindowsLog and EventoWindowsFonte.
                    plog.GravarLog(enuTipoLog.Error, ToString() + ".trocarNumeroCRT",
                                                    null,
                                                    null,
                                                    13,
                                                    pCRT.grupo,
                                                    pCRT.empresa,
                                                    pCRT.filial,
                                                    pCRT.unidade,
                                                    pCRT.diferenciadorsequencia,
                                                    null,
                                                    pCRT.sequencia,
                                                    null,
                                                    null,
                                                    null,
                                                    null,
                                                    ex,
                                                    EventoWindowsLog,
                                                    EventoWindowsFonte);

                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor_Recibo, ToString() + ".trocarNumeroCRT",
                                                ex,
                                                pCRT.codigousuario.Value,
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);

                    // Each part is guarded against null so that building the message cannot throw
                    // inside the catch block.
                    String Message = ex.Message == null ? "" : ex.Message.ToString();
                    String InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    String StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    retorno.erro  = true;
                    // The caller receives the message, the inner exception and the stack trace,
                    // each on its own line.
                    retorno.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);

                    return retorno;
                }
            }
            catch (Exception ex)
            {
                // The outer catch also covers failures that happen before the document is known to
                // be valid, so this general log entry carries no document key.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".trocarNumeroCRT",
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            ex,
                                            EventoWindowsLog,
                                            EventoWindowsFonte);

                // GetValueOrDefault is used instead of Value, because a null user code may be the
                // very exception being handled. In that case the log records 0.
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor_Recibo, ToString() + ".trocarNumeroCRT",
                                                ex,
                                                pCRT.codigousuario.GetValueOrDefault(),
                                                13,
                                                pCRT.grupo,
                                                pCRT.empresa,
                                                pCRT.filial,
                                                pCRT.unidade,
                                                pCRT.diferenciadorsequencia,
                                                null,
                                                pCRT.sequencia,
                                                null);

                String Message = ex.Message == null ? "" : ex.Message.ToString();
                String InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                String StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);

                return retorno;
            }
            
            // This is reached only when the loop finishes without an exception. Success clears
            // erro, and mensagem stays unset.
            retorno.erro = false;
            return retorno;
        }
        #endregion


        #region Thread Crt
        /// <summary>
        /// Drops finished CRT worker threads from ControleExecucaoThreadCRT. Once bNonStop is
        /// false, it also waits for the live ones to finish, so the list is empty when the method
        /// returns. plog may be null, in which case nothing is logged.
        /// </summary>
        private void RemoveThreadListaCRT(LogIncluir plog)
        {
            try
            {
                // ToList iterates over a snapshot, so removing entries from the shared list inside
                // the loop does not break the enumeration.
                foreach (var item1 in ControleExecucaoThreadCRT.ToList())
                {
                    // A dead thread is removed whatever the bNonStop flag says. Live threads stay
                    // in the list while the service keeps running.
                    if (item1.thrd.IsAlive == false)
                    {
                        if(plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaCRT", item1.processo, item1.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        ControleExecucaoThreadCRT.Remove(item1);
                        continue;
                    }

                    if (bNonStop == false)
                    {
                        // During shutdown, Join blocks until the thread ends. This call can
                        // therefore take as long as the slowest worker.
                        item1.thrd.Join();
                        ControleExecucaoThreadCRT.Remove(item1);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error during cleanup is only logged when a log is available. Without one, it
                // is silently dropped.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaCRT", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }
        #endregion

        #region Funcao Process Recibo

        /// <summary>
        /// Runs the receipt dispatcher until bNonStop turns false, or after a single pass when
        /// processarRecibo_TrocarNumero is false. An exception anywhere ends the whole loop and is
        /// written only to the Windows event log.
        /// </summary>
        public void ExecutarProcedimentoRecibo()
        {
            String cGefu = "";
            try
            {
                while (bNonStop)
                {
                    // Each pass opens a fresh transaction and log bound to that transaction's
                    // context. SetProcedureLog routes the transaction's procedure logging through
                    // that same log.
                    using (var transacao = new Transacao())
                    {
                        var plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);

                        transacao.SetProcedureLog(plog.GravaLog);

                        // Pruning first frees the slot of any group whose thread has ended, so
                        // that group can be dispatched again in this pass.
                        RemoveThreadListaRecibo(plog);

                        using (var reciboRepositorio = new reciboRepositorio(transacao.getContext())) 
                        {
                            // Only receipts from the last DiaAnteriorProcessarDocumento days are
                            // considered. With a value of 3, the search starts three days before
                            // the current time.
                            DateTime dataInicial = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                            var dados = reciboRepositorio.BuscarReciboTipoInclusaoTrocarNumero(ParametroSistema.TipoInclusaoRecibo_TrocarNumero, dataInicial);
	                        if (dados.Count() > 0)
	                        {
	                             // One group is formed per grupo, empresa, filial and unidade, and
	                             // it carries all of that unit's pending receipts.
	                             var eRecibo = dados.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade })
                                                    .Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, fRecibo = y });

                                foreach (var item in eRecibo)
		                        {
			                        cGefu = string.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, item.filial, item.unidade);
			                        // A new thread is started only if no "RECIBO" entry with this
			                        // key is still listed. This keeps one worker per unit at a
			                        // time, and receipts found while that worker runs wait for a
			                        // later pass.
			                        if(ControleExecucaoThreadRecibo.Where(x => x.processo == "RECIBO" && x.controle == cGefu).FirstOrDefault() == null)
			                        {
			                            ControleEmissao ce = new ControleEmissao();
			                            ce.processo = "RECIBO";
                                        ce.controle = cGefu;
                                        ce.dtexecucao = DateTime.Now;
                                        // The lambda captures this iteration's item, giving each
                                        // thread its own group. The group's receipts are copied
                                        // into a list when the thread runs.
                                        ce.thrd = new Thread(() => ThreadRecibo(item.grupo, item.empresa, item.filial, item.unidade, item.fRecibo.ToList()));
                                        ce.thrd.Start();

                                        // The entry is added after Start, so the next pass's
                                        // pruning can see whether the thread has already ended.
                                        ControleExecucaoThreadRecibo.Add(ce);

                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadRecibo", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
			                        }
                                }
	                        }
                        }
                    }
                    
                    // When the number exchange is switched off, only one pass runs and the method
                    // returns without sleeping.
                    if(ParametroSistema.processarRecibo_TrocarNumero == false)
                        break;

                    if (bNonStop)
                    {
                        // The wait comes from BuscaTempoPadrao, using the configured interval and
                        // its type. It is skipped once a stop has been requested.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                    }
                }

                if (bNonStop == false)
                {
                    // Cleanup after a stop runs with no log, because no transaction is open
                    // outside the loop.
                    RemoveThreadListaRecibo(null);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Worker body for one unit. It opens its own transaction and log instead of sharing the
        /// dispatcher's, because that one is disposed at the end of each pass. It then hands the
        /// unit's receipts to ProcessarRecibo.
        /// </summary>
        private void ThreadRecibo(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List <recibo> pRecibo)
        {
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                    transacao.SetProcedureLog(plog.GravaLog);

                    //Processa os recibos
                    ProcessarRecibo(pGrupo, pEmpresa, pFilial, pUnidade, pRecibo, transacao, plog);
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception in the worker from going unhandled on its own
                // thread, which in .NET would end the process. The failure goes to the Windows
                // event log only.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        #endregion
    }
}

/*
 * Finds manifests awaiting number exchange, groups them by grupo, empresa, filial and unidade, and
 * hands each group to its own worker thread, with its own transaction, that processes the
 * manifests in order. A polling loop runs these passes while bNonStop is set, pausing between
 * passes, and does a single pass when ParametroSistema.processarManifesto_TrocarNumero is off.
 * Shared thread-tracking lists hold one entry per unit key; a pruning step drops finished threads
 * and, once stopping, waits for live ones. The same class also exchanges print numbers for a
 * conhecimento (document type 6) through a chain of database functions that validate, fetch
 * numbers, swap them and then fetch invoices for each number in the returned range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs the number exchange for one conhecimento as document type 6: resolve print
        /// settings, validate, fetch numbers, swap them, then fetch invoices for every number in
        /// the swapped range. It stops at the first failure and returns erro = true with a message;
        /// erro = false comes back only after every step finishes. Exceptions never leave the
        /// method: each is written to the Windows event log and copied into retorno.mensagem.
        /// </summary>
        private retornoTrocaNumero trocarNumeroConhecimento(conhecimento pConhecimento, Transacao pTransacao, LogIncluir plog)
        {
            retornoTrocaNumero retorno = new retornoTrocaNumero();

            // All wrappers are built on the transaction's context, so every procedure call runs
            // inside the caller's transaction.
            fnc_verifica_dados_imprimirFuncao fnc_verifica_dados_imprimirFuncao = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext());
            fnc_conhecimento_busca_numeroFuncao fnc_conhecimento_busca_numeroFuncao = new fnc_conhecimento_busca_numeroFuncao(pTransacao.getContext());
            fnc_busca_faturas_documentosFuncao fnc_busca_faturas_documentosFuncao = new fnc_busca_faturas_documentosFuncao(pTransacao.getContext());
            fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao = new fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(pTransacao.getContext());

            try
            {
                empresa_configuracao pEmpresaConfiguracao = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pConhecimento.grupo, pConhecimento.empresa);
                filial pFilial = new filialRepositorio(pTransacao.getContext()).Find(pConhecimento.grupo, pConhecimento.empresa, pConhecimento.filial);

                // The resolved configuration supplies the diferenciador, série, CNPJ/CPF and
                // number range that all later calls use in place of the document's own values.
                // codigousuario.Value throws when the user code is null, and the outer catch turns
                // that into an error result.
                ConfiguracaoImpressao cfgImpressao = BuscarConfiguracaoImpressao(pTransacao, 6, pConhecimento.grupo, pConhecimento.empresa, pConhecimento.filial, pConhecimento.unidade, pConhecimento.diferenciadornumero, pConhecimento.serie, pConhecimento.numero, null, null, pConhecimento.codigousuario.Value);
                // A non-empty Mensagem means the print settings could not be resolved, so no
                // procedure runs.
                if (string.IsNullOrEmpty(cfgImpressao.Mensagem) == false)
                {
                    retorno.erro = true;
                    retorno.mensagem = cfgImpressao.Mensagem;
                    return retorno;
                }
                // Text arguments are handed over already wrapped in single quotes, absent ones as
                // the word NULL, and 'I' is a fixed quoted flag; only the first returned row is
                // read.
                fnc_verifica_dados_imprimir Proc_verifica_dados_imprimir = fnc_verifica_dados_imprimirFuncao.ExecuteProc("fnc_verifica_dados_imprimir", "6", pConhecimento.grupo.ToString(), pConhecimento.empresa.ToString(), pConhecimento.filial.ToString(),
                                                                    pConhecimento.unidade.ToString(), cfgImpressao.DiferenciadorNumeroaserUtilizado.ToString(), cfgImpressao.SerieaserUtilizada.ToString(), pConhecimento.numero.ToString(), (string.IsNullOrEmpty(cfgImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfgImpressao.CnpjCpfCodigoaserUtilizado + "'"), "NULL", pConhecimento.codigousuario.ToString(), cfgImpressao.NumeroInicialASerImpresso.ToString(), cfgImpressao.NumerofinalaSerImpresso.ToString(), "'I'", cfgImpressao.NumeroControleFormulario.ToString(), cfgImpressao.NumeroInicial.ToString(),
                                                                    (cfgImpressao.FiltrarPorSituacao == null ? "NULL" : cfgImpressao.FiltrarPorSituacao.ToString())).FirstOrDefault();

                // The validation function reports a refusal through mensagem; an empty message
                // lets the exchange go ahead.
                if (string.IsNullOrEmpty(Proc_verifica_dados_imprimir.mensagem) == false)
                {
                    retorno.erro = true;
                    retorno.mensagem = Proc_verifica_dados_imprimir.mensagem;
                    return retorno;
                }


                try
                {

                    // The result is discarded; this step matters only in that a failure here stops
                    // the process before any number is swapped.
                    fnc_conhecimento_busca_numeroFuncao.ExecuteProc("fnc_conhecimento_busca_numero", pConhecimento.grupo.ToString(), pConhecimento.empresa.ToString(), pConhecimento.filial.ToString(), pConhecimento.unidade.ToString(),
                                                                     cfgImpressao.DiferenciadorNumeroaserUtilizado.ToString(), cfgImpressao.SerieaserUtilizada.ToString(), pConhecimento.codigousuario.ToString(), cfgImpressao.NumeroInicial.ToString(), cfgImpressao.NumeroInicialASerImpresso.ToString(), cfgImpressao.NumerofinalaSerImpresso.ToString());
                }
                catch (Exception ex)
                {
                    // Each part falls back to an empty string, so a missing inner exception yields
                    // "InnerException: ;". The same text goes to the event log as an Error and
                    // back to the caller, stack trace included.
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace}", EventLogEntryType.Error);
                    retorno.erro = true;
                    retorno.mensagem = $"Message: {Message}," + System.Environment.NewLine + $" InnerException: {InnerException}," + System.Environment.NewLine + $" StackTrace: {StackTrace}";
                    return retorno;
                }
                fnc_troca_numeros_documentos_na_impressaoFuncao fnc_troca_numeros_documentos_na_impressaoFuncao = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext());
                fnc_cte_documentoeletronicolote_insert pParam_fnc_cte_documentoeletronicolote_insert = new fnc_cte_documentoeletronicolote_insert();

                try
                {

                    // The swap function returns the range of numbers actually exchanged in
                    // numeroinicialaserretornado and numerofinalaserretornado.
                    Entidades.Funcoes.fnc_troca_numeros_documentos_na_impressao retFuncao = fnc_troca_numeros_documentos_na_impressaoFuncao.ExecuteProc<Entidades.Funcoes.fnc_troca_numeros_documentos_na_impressao>(
                            "fnc_troca_numeros_documentos_na_impressao", "6", pConhecimento.grupo.ToString(), pConhecimento.empresa.ToString(), pConhecimento.filial.ToString(), pConhecimento.unidade.ToString(),
                                                                     cfgImpressao.DiferenciadorNumeroaserUtilizado.ToString(), cfgImpressao.SerieaserUtilizada.ToString(), pConhecimento.numero.ToString(), (string.IsNullOrEmpty(cfgImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfgImpressao.CnpjCpfCodigoaserUtilizado + "'"), "NULL",
                                                                     cfgImpressao.NumeroInicialASerImpresso.ToString(), cfgImpressao.NumerofinalaSerImpresso.ToString(), pConhecimento.codigousuario.ToString(), cfgImpressao.NumeroInicial.ToString(),
                                                                    (cfgImpressao.FiltrarPorSituacao == null ? "NULL" : cfgImpressao.FiltrarPorSituacao.ToString())).FirstOrDefault();







                    // A zero in either bound means nothing was swapped. The function's own message
                    // is preferred; otherwise a message is built from the document's own
                    // diferenciadornumero and serie, not the configured ones.
                    if (retFuncao.numeroinicialaserretornado == 0 || retFuncao.numerofinalaserretornado == 0)
                    {

                        if (string.IsNullOrEmpty(retFuncao.mensagem) == false)
                        {
                            retorno.erro = true;
                            retorno.mensagem = retFuncao.mensagem;
                            return retorno;
                        }
                        else
                        {
                            retorno.erro = true;
                            retorno.mensagem = $"Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie, Numero) = ({6}, {pConhecimento.grupo}, {pConhecimento.empresa}, {pConhecimento.filial}, {pConhecimento.unidade}, {pConhecimento.diferenciadornumero}, {pConhecimento.serie}, {pConhecimento.numero}).";
                            return retorno;
                        }
                    }

                    // Inclusive range: bounds 501 and 503 give three calls, for 501, 502 and 503,
                    // and equal bounds give one. Results are discarded, and the first exception
                    // ends the loop, leaving later numbers unvisited.
                    for (int i = retFuncao.numeroinicialaserretornado; i <= retFuncao.numerofinalaserretornado; i++)
                    {
                        fnc_troca_numeros_documentos_na_impressaoFuncao.ExecuteProc<fnc_busca_faturas_documentos>(
                            "fnc_busca_faturas_documentos",
                                                        pConhecimento.grupo.ToString(),
                                                        pConhecimento.empresa.ToString(),
                                                        pConhecimento.filial.ToString(),
                                                        pConhecimento.unidade.ToString(),
                                                        cfgImpressao.DiferenciadorNumeroaserUtilizado.ToString(),
                                                        cfgImpressao.SerieaserUtilizada.ToString(),
                                                        i.ToString(),
                                                        "6",
                                                        (string.IsNullOrEmpty(cfgImpressao.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfgImpressao.CnpjCpfCodigoaserUtilizado + "'"),
                                                        "NULL");
                    }
                }
                catch (Exception ex)
                {
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace}", EventLogEntryType.Error);
                    retorno.erro = true;
                    retorno.mensagem = $"Message: {Message}," + System.Environment.NewLine + $" InnerException: {InnerException}," + System.Environment.NewLine + $" StackTrace: {StackTrace}";
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                // Covers everything outside the two inner blocks: the repository lookups, the
                // print configuration, the validation call and the null user code.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, $"Message: {Message};\r\n InnerException: {InnerException};\r\n StackTrace: {StackTrace}", EventLogEntryType.Error);
                retorno.erro = true;
                retorno.mensagem = $"Message: {Message}," + System.Environment.NewLine + $" InnerException: {InnerException}," + System.Environment.NewLine + $" StackTrace: {StackTrace}";
                return retorno;
            }
            // Reached only when every step above completed without an early return.
            retorno.erro = false;
            return retorno;
        }
        /// <summary>
        /// Iterates a ToList copy so that Remove inside the loop does not break enumeration of the
        /// shared list. Finished threads are logged as REMOVIDO and dropped. Live threads stay
        /// while bNonStop is true, but once stopping each is joined, which blocks until it ends,
        /// and then dropped, so the call waits for all workers. An exception ends pruning for the
        /// remaining entries.
        /// </summary>
        private void RemoveThreadListaConhecimento(LogIncluir plog)
        {
            try
            {
                foreach (var thr in ControleExecucaoThreadConhecimento.ToList())
                {
                    if (thr.thrd.IsAlive == false)
                    {
                        plog?.GravarLog(enuTipoLog.Debug,
                                        "ControleExecucaoThreadConhecimento",
                                        thr.processo,
                                        thr.controle,
                                        thr.grupo,
                                        thr.empresa,
                                        thr.filial,
                                        null,
                                        null,
                                        null,
                                        null,
                                        null,
                                        "REMOVIDO",
                                        thr.dtexecucao);
                        ControleExecucaoThreadConhecimento.Remove(thr);
                    }
                    else if (bNonStop == false)
                    {
                        thr.thrd.Join();
                        ControleExecucaoThreadConhecimento.Remove(thr);
                    }
                }
            }
            catch (Exception ex)
            {
                // With a null plog, both the removal logs and this error log are skipped.
                plog?.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadConhecimento", ex: ex, CodigoWindows: EventoWindowsLog, FonteWindows: EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Coordinator loop for manifests, meant to run on its own thread while bNonStop is true.
        /// Each pass prunes finished workers, queries pending manifests and starts one thread for
        /// every unit that has no tracked thread.
        /// </summary>
        private void ExecutarProcedimentoManifesto()
        {
            string cGefu = "";
            try
            {
                while (bNonStop)
                {
                    // A fresh transaction and log per pass, both disposed when the pass ends, so
                    // nothing here is shared with the worker threads.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor,
                                                         EventoWindowsLog,
                                                         EventoWindowsFonte,
                                                         pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);
                        // Pruning before scheduling frees the keys of finished units so that they
                        // can be scheduled again in this pass.
                        RemoveThreadListaManifesto(plog);
                        using (manifestoRepositorio manifestoRepositorio = new manifestoRepositorio(pTransacao.getContext()))
                        {
                            // Pegar a DATA de HOJE e subtrair a quantidade de DIAS configurada (ParametroSistema.DiaAnteriorProcessarDocumento),
                            // pois tem RNS que preenchem a DATA do CTR a mais de um dia para tras.
                            DateTime pDataDoDocumentoEmissao = DateTime.Now.AddDays(-(ParametroSistema.DiaAnteriorProcessarDocumento));

                            List<manifesto> TabelaManifestoTipoInclusaoTrocarNumero = manifestoRepositorio.BuscarManifestoTipoInclusaoTrocarNumero(ParametroSistema.TipoInclusaoManifesto_TrocarNumero, pDataDoDocumentoEmissao);
                            // An empty result skips scheduling, but the loop still pauses before
                            // the next pass.
                            if (TabelaManifestoTipoInclusaoTrocarNumero.Count() > 0)
                            {
                                // All manifests of one unit end up in a single group and therefore
                                // in a single worker thread.
                                var qryGrupoGrupoEmpresa = TabelaManifestoTipoInclusaoTrocarNumero
                                      .GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade })
                                      .Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, EntidadeManifesto = y });

                                foreach (var item in qryGrupoGrupoEmpresa)
                                {
                                    cGefu = $"{item.grupo}.{item.empresa}.{item.filial}.{item.unidade}";
                                    // A unit that still has a tracked thread is skipped in this
                                    // pass; its manifests are picked up again in a later pass if
                                    // the query still returns them.
                                    if (ControleExecucaoThreadManifesto.Where(u => u.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ControleExecucao = new ControleEmissao
                                        {
                                            processo = "MANIFESTO",
                                            controle = cGefu,
                                            dtexecucao = DateTime.Now
                                        };
                                        // The lambda captures this iteration's item, and ToList
                                        // turns the group into a list that the worker owns.
                                        ControleExecucao.thrd = new Thread(() => ThreadManifesto(item.grupo,
                                                                                                            item.empresa,
                                                                                                            item.filial,
                                                                                                            item.unidade,
                                                                                                            item.EntidadeManifesto.ToList()));
                                        // The thread is started before it is added to the list and
                                        // logged as ADICIONADO.
                                        ControleExecucao.thrd.Start();
                                        ControleExecucaoThreadManifesto.Add(ControleExecucao);
                                        plog.GravarLog(enuTipoLog.Debug,
                                                        "ControleExecucaoThreadManifesto",
                                                        ControleExecucao.processo,
                                                        ControleExecucao.controle,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }
                    // With number exchange for manifests turned off, the loop exits after a single
                    // pass.
                    if (ParametroSistema.processarManifesto_TrocarNumero == false)
                    {
                        break;
                    }

                    if (bNonStop)
                    {
                        // bNonStop is checked again only after the sleep, so a stop request can
                        // wait up to one full interval.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                    }
                }

                if (bNonStop == false)
                {
                    // Null is passed because the per-pass log has been disposed; this final prune
                    // waits for every worker still alive.
                    RemoveThreadListaManifesto(null);
                }
            }
            catch (Exception ex)
            {

                // Any exception ends the coordinator for good: it is written to the event log and
                // no further passes run.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// Entry point of a worker thread. It opens its own transaction and log because the
        /// coordinator's ones are disposed at the end of the pass that started it. Catching here
        /// keeps an exception from escaping the thread, which in .NET would end the process.
        /// </summary>
        private void ThreadManifesto(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<manifesto> pManifesto)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor,
                                                     EventoWindowsLog,
                                                     EventoWindowsFonte,
                                                     pTransacao.getContext());
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    ProcessarManifesto(pGrupo,
                                        pEmpresa,
                                        pFilial,
                                        pUnidade,
                                        pManifesto,
                                        pTransacao,
                                        plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// Calls trocarNumeroManifesto for each manifest in list order, all of them sharing the
        /// given transaction and log. The first exception stops the remaining manifests and is
        /// logged as an Error with this method's name as the source. The unit parameters are not
        /// read here.
        /// </summary>
        public void ProcessarManifesto(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<manifesto> pManifesto,
                                    Transacao pTransacao,
                                    LogIncluir plog)
        {
            try
            {
                foreach (manifesto item in pManifesto)
                {
                    trocarNumeroManifesto(item, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarManifesto", ex: ex, CodigoWindows: EventoWindowsLog, FonteWindows: EventoWindowsFonte);
            }
        }
    }
}

/*
 * Runs a polling loop that finds outgoing invoices marked for number swapping, groups them by
 * grupo, empresa, filial and unidade, and starts one worker thread per group. Each thread is
 * recorded in a shared list under the key "grupo.empresa.filial.unidade", and a group is not
 * started again while its key is still in that list. Each worker opens its own Transacao and log,
 * reloads every invoice and calls trocarNumeroNotaFiscalSaida for it. Helpers prune finished
 * threads from the manifesto and invoice lists, swap afretamento numbers through two database
 * functions, and submit a manifesto's insurance averbação before printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Averbacao;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System.Data.Common;
using System.Diagnostics;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region Funções

        /// <summary>
        /// Returns erro true with a message at the first step that fails: loading the print
        /// configuration, running fnc_verifica_dados_imprimir, or running
        /// fnc_troca_numeros_documentos_na_impressao. Exceptions are also written to the Windows
        /// event log. erro is set to false only when all steps get through.
        /// </summary>
        private retornoTrocaNumero trocarNumeroAfretamento(Repositorio.Entidades.Repositorios.afretamento pAfretamento, Transacao pTransacao, LogIncluir plog)
        {
            retornoTrocaNumero ret = new retornoTrocaNumero();
            var fnc_verifica_dados = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext());
            var fnc_busca_cte_impressao = new fnc_conhecimento_busca_numeroFuncao(pTransacao.getContext());
            var fnc_faturas_docs_impressao = new fnc_busca_faturas_documentosFuncao(pTransacao.getContext());
            var fnc_busca_bancos_dasfaturas = new fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(pTransacao.getContext());
            try
            {                
                var empRep = new Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pAfretamento.grupo, pAfretamento.empresa);
                var fiRep = new Repositorio.DAL.Repositorios.filialRepositorio(pTransacao.getContext()).Find(pAfretamento.grupo, pAfretamento.empresa,pAfretamento.filial);

                Enums.enuImpressaoDocumentoFiscal documento;
                documento = Enums.enuImpressaoDocumentoFiscal.Afretamento;
                // The document type goes in as the int value of Afretamento. codigousuario.Value
                // throws InvalidOperationException when the user code is null, and the outer catch
                // handles it.
                var cfg = BuscarConfiguracaoImpressao(pTransacao, (int)documento, pAfretamento.grupo, pAfretamento.empresa, pAfretamento.filial,
                                                            pAfretamento.unidade, pAfretamento.diferenciadornumero, null, pAfretamento.numero, null, null, pAfretamento.codigousuario.Value);
                // A non-empty configuration message stops the method before any database function
                // runs.
                if (!string.IsNullOrEmpty(cfg.Mensagem))
                {
                    ret.erro = true;
                    ret.mensagem = cfg.Mensagem;
                    return ret;
                }

                // Arguments are sent as SQL literal text. Absent values become the word NULL, and
                // the CNPJ/CPF/code is wrapped in single quotes with inner quotes doubled, so O'X
                // becomes 'O''X'. Positions must match the function's parameters, and only the
                // first returned row is read.
                var verifica_dados = fnc_verifica_dados.ExecuteProc("fnc_verifica_dados_imprimir", new string[] {
                                Convert.ToString((int)documento),
                                pAfretamento.grupo.ToString(),
                                pAfretamento.empresa.ToString(),
                                pAfretamento.filial.ToString(),
                                pAfretamento.unidade.ToString(),
                                cfg.DiferenciadorNumeroaserUtilizado.ToString(),
                                "NULL",
                                Convert.ToString(pAfretamento.numero),
                                string.IsNullOrEmpty(cfg.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfg.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                                "NULL",
                                Convert.ToString(pAfretamento.codigousuario),
                                Convert.ToString(cfg.NumeroInicialASerImpresso),
                                Convert.ToString(cfg.NumerofinalaSerImpresso),
                                "'I'",
                                Convert.ToString(cfg.NumeroControleFormulario),
                                Convert.ToString(cfg.NumeroInicial),
                                cfg.FiltrarPorSituacao != null ? cfg.FiltrarPorSituacao.ToString() : "NULL" }).FirstOrDefault();
                // A message from the verification function aborts the method before the swap
                // function is called, so no numbers change.
                if (!string.IsNullOrEmpty(verifica_dados.mensagem))
                {
                    ret.erro = true;
                    ret.mensagem = verifica_dados.mensagem;
                    return ret;
                }
                var fnc_troca_numeros = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext());
                try
                {
                    // The first ten arguments match the verification call. After them the order
                    // differs: here the number range comes before the user code. Keep each
                    // position aligned with this function's own signature when editing.
                    var troca_numeros = fnc_troca_numeros.ExecuteProc<fnc_troca_numeros_documentos_na_impressao>("fnc_troca_numeros_documentos_na_impressao", new string[] {
                                    Convert.ToString((int)documento),
                                    pAfretamento.grupo.ToString(),
                                    pAfretamento.empresa.ToString(),
                                    pAfretamento.filial.ToString(),
                                    pAfretamento.unidade.ToString(),
                                    cfg.DiferenciadorNumeroaserUtilizado.ToString(),
                                    "NULL",
                                    Convert.ToString(pAfretamento.numero),
                                    string.IsNullOrEmpty(cfg.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + cfg.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'",
                                    "NULL",
                                    Convert.ToString(cfg.NumeroInicialASerImpresso),
                                    Convert.ToString(cfg.NumerofinalaSerImpresso),
                                    Convert.ToString(pAfretamento.codigousuario),
                                    Convert.ToString(cfg.NumeroInicial),
                                    cfg.FiltrarPorSituacao != null ? cfg.FiltrarPorSituacao.ToString() : "NULL" }).FirstOrDefault();

                    // A zero in either returned bound counts as a failed swap. For example, a
                    // result of (0, 150) returns erro. The message reports the afretamento's own
                    // diferenciadornumero, not the configured one.
                    if (troca_numeros.numeroinicialaserretornado == 0 || troca_numeros.numerofinalaserretornado == 0)
                    {
                        ret.erro = true;
                        ret.mensagem = string.Format("Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Numero) = ({0}, {1}, {2}, {3}, {4}, {5}, {6}).", (int)documento, pAfretamento.grupo, pAfretamento.empresa, pAfretamento.filial,
                            pAfretamento.unidade, pAfretamento.diferenciadornumero, pAfretamento.numero);
                        return ret;
                    }
                }
                catch (Exception e)
                {
                    // Missing parts become empty strings. The same three parts are logged with
                    // semicolons and returned in ret.mensagem separated by commas and newlines.
                    string strMessage = e.Message == null ? "" : e.Message.ToString();
                    string strInnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                    string strStackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", strMessage, strInnerException, strStackTrace), EventLogEntryType.Error, null);
                    ret.erro = true;
                    ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMessage, strInnerException, strStackTrace);
                    return ret;
                }

            }
            catch (Exception e)
            {
                // Catches failures outside the swap call, such as the repository lookups, the
                // configuration lookup and the verification function.
                string strMessage = e.Message == null ? "" : e.Message.ToString();
                string strInnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string strStackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", strMessage, strInnerException, strStackTrace), EventLogEntryType.Error, null);
                ret.erro = true;
                ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMessage, strInnerException, strStackTrace);
                return ret;
            }
            ret.erro = false;                       
            return ret;
        }
        #endregion

        /// <summary>
        /// First registers an averbação request for this single manifesto, with numero passed as
        /// both the start and the end of the range. It then resends every pending or failed record
        /// to the web service and queries again. It returns false if any record is still pending or
        /// failed, and true otherwise.
        /// </summary>
        private bool EmitirAverbacaoManifesto(Repositorio.Entidades.Repositorios.manifesto pManifesto, Transacao pTransacao, LogIncluir plog)
        {
            var empRep = new Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pManifesto.grupo, pManifesto.empresa);
            // The client is built from the web service URL and the inclusion-minutes and days-back
            // system parameters.
            Averbacao.Averbacao averbacao = new Averbacao.Averbacao(cUrlWebService, ParametroSistema.MinutosInclusao, ParametroSistema.DiaAnteriorProcessarDocumento);
            new fnc_averbacaoseguro_incluirFuncao(pTransacao.getContext()).Executar(1, (int)enuTipoConhecimento.Manifesto, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero, pManifesto.numero, pManifesto.codigousuario.Value, (int)enuTipoDocumento.office);

            //Verificar se existe Averbacao Pendente            
            var averbacaoSeguroPendenteErro = new averbacaoseguroRepositorio(pTransacao.getContext()).averbacaoSeguroPendenteErroManifesto(pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
            // Each record is sent with the company's web service access key plus the record's own
            // grupo, empresa and sequencia.
            foreach (var avg in averbacaoSeguroPendenteErro)
            {
                var averbarDocumento = averbacao.AverbarDocumento(empRep.chaveacessowebservicedocumentoeletronico, avg.grupo, avg.empresa, avg.sequencia);
                // Logging happens only when the result asks for it. It writes both a general log
                // entry and an automatic-document entry under the RomaneioCargas model and the
                // TrocarNumeroDefinitivo routine.
                if (averbarDocumento.gravarlog)
                {
                    plog.GravarLog(averbarDocumento.tipolog, averbarDocumento.rotina, averbarDocumento.mensagem, null, (int)Enums.enuCodigoServico.Ava_C, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
                    plog.GravarLogDocumentoAutomatico((int)Enums.enuModeloDocumento.RomaneioCargas, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.TrocarNumeroDefinitivo,
                        averbarDocumento.rotina, averbarDocumento.mensagem, pManifesto.codigousuario.Value,
                        (int)Enums.enuCodigoServico.Ava_C, pManifesto.grupo, pManifesto.empresa, pManifesto.filial,
                        pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
                }
            }

            //Verificar se existe ave pendente com erro, para não Imprimir.            
            var aveVerificarPendErro = new Repositorio.DAL.Repositorios.averbacaoseguroRepositorio(pTransacao.getContext()).averbacaoSeguroPendenteErroManifesto(pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero).FirstOrDefault();
            // This second query runs after the retries, so only records that still failed or
            // stayed pending block the result.
            if (aveVerificarPendErro != null)
            {
                string msg = string.Format("Houve erro no processo de Averbação de seguro, não foi possível realizar a impressão do manifesto.");
                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".EmitirAverbacaoManifesto", msg, null, (int)Enums.enuCodigoServico.Ava_C, pManifesto.grupo, pManifesto.empresa, pManifesto.filial, pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
                plog.GravarLogDocumentoAutomatico((int)Enums.enuModeloDocumento.RomaneioCargas, ParametroSistema.CodigoServico, 0, Enums.enuRotinaEmissaoAutomatica.TrocarNumeroDefinitivo,
                     this.ToString() + ".EmitirAverbacaoManifesto", msg, pManifesto.codigousuario.Value,
                     (int)Enums.enuCodigoServico.Ava_C, pManifesto.grupo, pManifesto.empresa, pManifesto.filial,
                     pManifesto.unidade, pManifesto.diferenciadornumero, pManifesto.serie, pManifesto.numero);
                return false;
            }
            return true;
        }

        #region RemoveThreadListaManifesto - Remove a lista de threads que estão na memória

        /// <summary>
        /// Works on the shared manifesto thread list. Threads that have finished are removed, with
        /// a "REMOVIDO" debug entry when a log is given. A live thread is joined and then removed
        /// only when bNonStop is false. Otherwise it stays in the list.
        /// </summary>
        private void RemoveThreadListaManifesto(LogIncluir plog)
        {
            try
            {
                // The loop walks a copy of the list made with ToList, so removing entries from the
                // shared list does not break the enumeration.
                foreach (var item in ControleExecucaoThreadManifesto.ToList())
                {
                    if (!item.thrd.IsAlive)
                    {
                        // A null plog is allowed. It is passed at shutdown, when no transaction is
                        // open to log with.
                        if (plog != null)
                        { 
                            plog.GravarLog(Enums.enuTipoLog.Debug, "ControleExecucaoThreadManifesto", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        ControleExecucaoThreadManifesto.Remove(item);
                    }
                    else
                    {
                        if (!bNonStop)
                        {
                            // Join has no timeout, so a stop waits as long as each running worker
                            // takes.
                            item.thrd.Join();
                            ControleExecucaoThreadManifesto.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // With a null plog, an error here is not recorded anywhere.
                if (plog != null)
                { 
                    plog.GravarLog(Enums.enuTipoLog.Error, "ControleExecucaoThreadManifesto", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                }
            }
        }

        #endregion RemoveThreadListaManifesto - Remove a lista de threads que estão na memória


        #region ExecutarProcedimentoNotaFiscalSaida

        /// <summary>
        /// Runs while bNonStop is true. Each pass opens a new Transacao and log, prunes finished
        /// threads, queries the invoices and starts a thread for each group that has none running.
        /// Any exception leaves the loop and goes to the event log.
        /// </summary>
        private void ExecutarProcedimentoNotaFiscalSaida()
        {
            // Holds the key of the group being handled. It is declared before the try block.
            string cGefu = "";
            try
            {
                while (bNonStop)
                {
                    using (Transacao _Scope = new Transacao())
                    {
                        // The log is bound to this pass's context, and the transaction writes its
                        // procedure log through it.
                        LogIncluir plog = new LogIncluir(Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, _Scope.getContext());

                        _Scope.SetProcedureLog(plog.GravaLog);

                        // Pruning at the start of each pass frees the keys of finished groups so
                        // their invoices can get a new thread.
                        RemoveThreadListaNotaFiscalSaida(plog);

                        using (var rCTe = new notafiscalsaidaRepositorio(_Scope.getContext()))
                        {
                            // Example: with DiaAnteriorProcessarDocumento set to 3 and a current
                            // time of the 10th at 14:00, the cutoff passed to the query is the 7th
                            // at 14:00.
                            DateTime dtiDia = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                            var listaNotaFiscalSaida = rCTe.BuscarNFePorTipoInclusaoTrocarNumero(ParametroSistema.TipoInclusaoNFe_TrocarNumero, dtiDia);

                            if (listaNotaFiscalSaida.Count() > 0)
                            {
                                foreach (var item in
                                        from x in listaNotaFiscalSaida
                                        group x by new { x.grupo, x.empresa, x.filial, x.unidade } into y
                                        select new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, Unidade = y.Key.unidade, y }
                                        )
                                {
                                    cGefu = string.Format("{0}.{1}.{2}.{3}", item.Grupo, item.Empresa, item.Filial, item.Unidade);
                                    // When a thread with the same key is still listed, the group
                                    // is skipped for this pass. Its invoices are handled only if a
                                    // later query returns them again.
                                    if (ControleExecucaoThreadNotaFiscalSaida.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao cte = new ControleEmissao();
                                        cte.processo = "NOTAFISCALSAIDA";
                                        cte.controle = cGefu;
                                        cte.dtexecucao = DateTime.Now;
                                        // foreach gives each iteration its own item variable, so
                                        // each thread captures only its own group. The group's
                                        // ToList runs on the new thread once it starts.
                                        cte.thrd = new Thread(delegate () { ThreadNotaFiscalSaida(item.Grupo, item.Empresa, item.Filial, item.Unidade, item.y.ToList()); });
                                        cte.thrd.Start();
                                        // The thread is started before it is added to the list,
                                        // and later passes read the list to decide whether to skip
                                        // this key.
                                        ControleExecucaoThreadNotaFiscalSaida.Add(cte);

                                        plog.GravarLog(Enums.enuTipoLog.Debug, "ControleExecucaoThreadNotaFiscalSaida", cte.processo, cte.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // When this parameter is false, the loop ends after one pass and no sleep
                    // happens.
                    if (!ParametroSistema.processarNFe_TrocarNumero)
                    {
                        break;
                    }

                    if (bNonStop)
                    {
                        // The pause between passes comes from BuscaTempoPadrao, using the
                        // configured default time and interval type.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                    }
                }

                // On a stop request, pruning runs with a null log so that live workers are joined.
                // After the break at 250, with bNonStop still true, workers keep running and are
                // not joined here.
                if (!bNonStop)
                {
                    RemoveThreadListaNotaFiscalSaida(null);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Each worker opens its own Transacao and LogIncluir, because the polling pass's
        /// transaction is disposed when that pass ends. Exceptions that escape processing are
        /// written to the Windows event log.
        /// </summary>
        private void ThreadNotaFiscalSaida(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<Repositorio.Entidades.Repositorios.notafiscalsaida> pNotaFiscalSaida)
        {
            try
            {
                using (Transacao _Scope = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, _Scope.getContext());

                    _Scope.SetProcedureLog(plog.GravaLog);

                    ProcessarNotaFiscalSaida(pGrupo, pEmpresa, pFilial, pUnidade, pNotaFiscalSaida, _Scope, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Reloads each listed invoice through the given transaction and calls
        /// trocarNumeroNotaFiscalSaida for it. Missing invoices and per-invoice exceptions are
        /// logged and skipped, so one failure does not stop the rest of the list. An empty list
        /// does nothing.
        /// </summary>
        public void ProcessarNotaFiscalSaida(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<Repositorio.Entidades.Repositorios.notafiscalsaida> pNotaFiscalSaida, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (var notaFiscalSaidaRep = new Repositorio.DAL.Repositorios.notafiscalsaidaRepositorio(pTransacao.getContext()))
                {
                    foreach (var item in pNotaFiscalSaida)
                    {
                        try
                        {
                            // The lookup uses the full key: grupo, empresa, filial, unidade,
                            // emitter CNPJ/CPF/code, diferenciadornumero, serie and numero. The
                            // record therefore comes from this transaction's context rather than
                            // the query that listed it.
                            var notaRep = notaFiscalSaidaRep.Find(item.grupo, item.empresa, item.filial, item.unidade, item.cnpjcpfcodigoemissor, item.diferenciadornumero, item.serie, item.numero);
                            if (notaRep == null)
                            {
                                // The warning is logged with the invoice's key fields so the
                                // skipped record can be identified.
                                string msg = string.Format("Não foi possível localizar a nota fiscal de saída.");
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalSaida", msg, null, (int)Enums.enuCodigoServico.ZaldeTor, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero);
                                continue;
                            }
                            else
                            {
                                trocarNumeroNotaFiscalSaida(notaRep, pTransacao, plog);
                            }

                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalSaida", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the loop body, such as creating or disposing the
                // repository.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalSaida", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
            return;
        }
        #endregion ExecutarProcedimentoNotaFiscalSaida

        #region RemoveThreadListaNotaFiscalSaida - Remove a lista de threads que estão na memória

        /// <summary>
        /// Mirrors the manifesto pruning, but works on the invoice thread list. The polling loop
        /// calls it with a log at the start of every pass and with null once at shutdown.
        /// </summary>
        private void RemoveThreadListaNotaFiscalSaida(LogIncluir plog)
        {
            try
            {
                // The loop walks a ToList copy, so removals from the shared list are safe during
                // enumeration.
                foreach (var item in ControleExecucaoThreadNotaFiscalSaida.ToList())
                {
                    if (!item.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(Enums.enuTipoLog.Debug, "ControleExecucaoThreadNotaFiscalSaida", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        ControleExecucaoThreadNotaFiscalSaida.Remove(item);
                    }
                    else
                    {
                        // While the service is running, live workers are left alone. Only a stop
                        // request makes this method wait for them with Join.
                        if (!bNonStop)
                        {
                            item.thrd.Join();
                            ControleExecucaoThreadNotaFiscalSaida.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, "ControleExecucaoThreadNotaFiscalSaida", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
                }
            }
        }

        #endregion RemoveThreadListaNotaFiscalSaida - Remove a lista de threads que estão na memória

    }
}

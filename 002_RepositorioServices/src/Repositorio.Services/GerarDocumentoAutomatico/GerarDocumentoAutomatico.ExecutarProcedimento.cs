/*
 * Runs one scheduling pass of a background document service. It opens a transaction, creates the
 * error and information log, loads the system parameters on the first pass and reloads them once
 * they age past their configured interval. It then stamps the service execution, normalizes the
 * web service root URL and runs the blocking-date check. After that it starts worker threads: a
 * few single global processes, per-company processes, and per-document processes grouped by grupo,
 * empresa, filial and unidade. The class fields ParametroSistema, dtHoraCarregamentoParametro,
 * cUrlWebService and ControleExecucaoThread carry state between passes. Each thread is registered
 * in ControleExecucaoThread under a processo/controle pair, and a pair already present is not
 * started again.
 */
using DrateVio.Helpers;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using System;
using System.Linq;
using System.Threading;
using static Repositorio.Services.Maintenance.Enums;
using System.Diagnostics;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Meant to be called repeatedly. Each call only starts threads that are not yet registered
        /// and returns without waiting for any of them. Errors are caught in stages, so a failure
        /// while loading parameters or checking the blocking date does not stop the thread dispatch
        /// that follows.
        /// </summary>
        public void ExecutarProcedimento()
        {
            // Outermost guard. It catches anything that escapes the inner handlers, including
            // failures while creating or disposing the transaction, and reports it through the
            // Windows event writer, because the application log may not exist at that point.
            try
            {

                // Every repository and function below that receives tr.getContext() shares this
                // transaction's context. The manifestacaodestinatario_parametroRepositorio is the
                // exception: it is built from the log method instead of the context.
                using (Transacao tr = new Transacao())
                {

                    // Declared outside the first try so that the later try blocks and every catch
                    // handler in this method can use the same log instance.
                    LogIncluir log = null;

                    try
                    {

                        // Garantir Sempre não usar log de processamento, somente de erros e informações
                        log = new LogIncluir(Enums.enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, tr.getContext(), false, false, false, false, false);
                        // Must come after the log is created, because it passes the log's GravaLog
                        // method to the transaction.
                        tr.SetProcedureLog(log.GravaLog);

                        #region Parametros

                        // The parameters live in a class field, so only the first pass builds
                        // them. Later passes reuse the object and refresh it according to the
                        // timer below.
                        if (ParametroSistema == null)
                        {
                            ParametroSistema = new FensaBex(EventoWindowsLog, EventoWindowsFonte, tr.getContext());
                            // Starts the reload clock at the moment the parameters were first
                            // built.
                            dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            // Reloads once the age reaches TempoPadraoParametrosRecarregar
                            // minutes, since the TimeSpan arguments are hours, minutes and
                            // seconds. Example: a value of 10 with a load at 08:00 keeps the old
                            // values on a pass at 08:09 and reloads on a pass at 08:10 or later. A
                            // value of 0 reloads on every pass.
                            if ((DateTime.Now - dtHoraCarregamentoParametro) >= (new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0)))
                            {
                                // Refreshes the existing object in place, using the current
                                // transaction's context, rather than constructing a new one. The
                                // timestamp is reset right after so the interval starts again.
                                ParametroSistema.CarregarParametros(tr.getContext());
                                dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }

                        // Calls the last-execution function for this service's CodigoServico
                        // inside the same transaction context. The second argument is passed as
                        // null.
                        var gsa = new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(tr.getContext());
                        gsa.Executar(ParametroSistema.CodigoServico, null);

                        // Ajustar URL
                        cUrlWebService = ParametroSistema.EDIWS_RaizUrl;

                        if (cUrlWebService.Substring(cUrlWebService.Length - 1, 1) != "/")
                        {
                            cUrlWebService += "/";
                        }

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Parameter-loading failures are logged with the "_ErroCarregarParametros"
                        // suffix so they can be told apart from other failures of this method.
                        // Execution then continues with the next stages.
                        log.GravarLog(Enums.enuTipoLog.Error, ToString() + ".ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    // Kept in its own try so that a failure in the blocking-date check is logged
                    // and does not prevent the threads below from being dispatched.
                    try
                    {
                        VerificarDataBloqueioColetaIndevida(tr, log);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(Enums.enuTipoLog.Error, ToString() + ".ExecutarProcedimento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    try
                    {
                        // Runs before any of the existence checks below. Any entry it takes out of
                        // ControleExecucaoThread is therefore no longer found, and its process can
                        // be started again in this same pass.
                        RemoveThreadLista(log);

                        // Global processes get at most one thread each, keyed by fixed processo
                        // and controle strings. Each is gated by its own parameter flag. Here the
                        // controle is "FILAEMISSAO" instead of repeating the process name.
                        if (ParametroSistema.HabilitarFilaNotaFiscalEntrada)
                        {
                            // An existing entry with the same processo and controle means a thread
                            // for it is still registered, so nothing is started.
                            if (ControleExecucaoThread.Where(x => x.processo == "FILAEMISSAONOTAFISCALENTRADA" && x.controle == "FILAEMISSAO").FirstOrDefault() == null)
                            {
                                ControleEmissao ce = new ControleEmissao();
                                {
                                    ce.processo = "FILAEMISSAONOTAFISCALENTRADA";
                                    ce.controle = "FILAEMISSAO";
                                    ce.dtexecucao = DateTime.Now;
                                    // The thread is started before the entry is added to the list.
                                    // If Start throws, no entry is registered, and the exception
                                    // goes to the catch at the end of the dispatch block.
                                    // dtexecucao records when this dispatch happened.
                                    ce.thrd = new Thread(() => { ThreadNotaFiscalEntradaFilaEmissao(); });
                                    ce.thrd.Start();
                                    ControleExecucaoThread.Add(ce);
                                }
                            }
                        }

                        // Same single-thread pattern as above, keyed as "DESPESAOPERACIONAL" for
                        // both processo and controle.
                        if (ParametroSistema.HabilitarDespesaOperacional)
                        {
                            if (ControleExecucaoThread.Where(x => x.processo == "DESPESAOPERACIONAL" && x.controle == "DESPESAOPERACIONAL").FirstOrDefault() == null)
                            {
                                ControleEmissao ce = new ControleEmissao();
                                {
                                    ce.processo = "DESPESAOPERACIONAL";
                                    ce.controle = "DESPESAOPERACIONAL";
                                    ce.dtexecucao = DateTime.Now;
                                    ce.thrd = new Thread(() => { ExecutarProcedimentoDespesaOperacional(); });
                                    ce.thrd.Start();
                                    ControleExecucaoThread.Add(ce);
                                }
                            }
                        }

                        // Same single-thread pattern, keyed as "FILASCRIPTS" for both processo and
                        // controle.
                        if (ParametroSistema.HabilitarFilaProcessamentoFilaScripts)
                        {
                            if (ControleExecucaoThread.Where(x => x.processo == "FILASCRIPTS" && x.controle == "FILASCRIPTS").FirstOrDefault() == null)
                            {
                                ControleEmissao ce = new ControleEmissao();
                                {
                                    ce.processo = "FILASCRIPTS";
                                    ce.controle = "FILASCRIPTS";
                                    ce.dtexecucao = DateTime.Now;
                                    ce.thrd = new Thread(() => { ExecutarProcedimentoFilaScripts(); });
                                    ce.thrd.Start();
                                    ControleExecucaoThread.Add(ce);
                                }
                            }
                        }

                        // Same single-thread pattern, keyed as "COLETAXMLRECEBIDO" for both
                        // processo and controle.
                        if (ParametroSistema.HabilitarGerarColetaAutomatico)
                        {
                            if (ControleExecucaoThread.Where(x => x.processo == "COLETAXMLRECEBIDO" && x.controle == "COLETAXMLRECEBIDO").FirstOrDefault() == null)
                            {
                                ControleEmissao ce = new ControleEmissao();
                                {
                                    ce.processo = "COLETAXMLRECEBIDO";
                                    ce.controle = "COLETAXMLRECEBIDO";
                                    ce.dtexecucao = DateTime.Now;
                                    ce.thrd = new Thread(() => { ExecutarProcedimentoColetaXMLRecebido(); });
                                    ce.thrd.Start();
                                    ControleExecucaoThread.Add(ce);
                                }
                            }
                        }


                        #region Nota fiscal de Entrada

                        // cGefu is reused as the controle key in every loop below. Company
                        // sections format it as "grupo.codigo", for example grupo 1 and codigo 5
                        // give "1.5". Document sections use four parts instead.
                        string cGefu = "";
                        using (empresaRepositorio cm = new empresaRepositorio(tr.getContext()))
                        {
                            // Only companies with ativoinativo equal to 1 are considered. They are
                            // ordered by grupo and then codigo, so their threads start in that
                            // order. ToList materializes the list before the loop begins.
                            var lm = cm.Get(x => x.ativoinativo == 1).OrderBy(x => x.grupo).ThenBy(x => x.codigo).ToList();

                            // Each company can receive up to three independent threads.
                            // NOTAFISCALENTRADA also depends on the company's own parameter row,
                            // while NOTAFISCALWMS and FATURABAIXA depend only on the global flags.
                            foreach (var item in lm)
                            {
                                cGefu = String.Format("{0}.{1}", item.grupo, item.codigo);

                                // The key includes the company, so one company's running thread
                                // does not block the other companies.
                                if (ControleExecucaoThread.Where(x => x.processo == "NOTAFISCALENTRADA" && x.controle == cGefu).FirstOrDefault() == null)
                                {

                                    #region Verificar se a empresa trabalha de forma automatica

                                    // This repository is constructed with the log method rather
                                    // than tr.getContext().
                                    using (manifestacaodestinatario_parametroRepositorio ern = new manifestacaodestinatario_parametroRepositorio(log.GravaLog))
                                    {
                                        // A company qualifies when its parameter row has
                                        // notafiscalentradaautomatico equal to 1 or 3. A row with
                                        // any other value, or no row at all, starts no thread.
                                        // Only the existence of a matching row matters here.
                                        var parm = ern.Get(x => x.grupo == item.grupo && x.empresa == item.codigo && (x.notafiscalentradaautomatico == 1 || x.notafiscalentradaautomatico == 3)).FirstOrDefault();

                                        if (parm != null)
                                        {
                                            ControleEmissao ce = new ControleEmissao();
                                            {
                                                ce.processo = "NOTAFISCALENTRADA";
                                                ce.controle = cGefu;
                                                ce.dtexecucao = DateTime.Now;
                                                // Each loop iteration has its own item variable in
                                                // C#, so every thread receives the grupo and codigo
                                                // of the company it was created for.
                                                ce.thrd = new Thread(() => ThreadNotaFiscalEntrada(item.grupo, item.codigo));
                                                ce.thrd.Start();
                                                ControleExecucaoThread.Add(ce);

                                                // Records the registration, with process name and
                                                // key, at Sql log type and with the text
                                                // "ADICIONADO", so that thread creation can be
                                                // traced.
                                                log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                            }
                                        }
                                    }

                                    #endregion
                                }

                                // Not tied to the automatic-entry parameter. Every active company
                                // gets this thread whenever the global WMS import flag is on.
                                if (ParametroSistema.HabilitarImportacaoWms)
                                {
                                    if (ControleExecucaoThread.Where(x => x.processo == "NOTAFISCALWMS" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "NOTAFISCALWMS";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // Captures the current company's grupo and codigo for
                                            // ThreadNFWMS, keyed by the same "grupo.codigo" string
                                            // under the process name NOTAFISCALWMS.
                                            ce.thrd = new Thread(() => ThreadNFWMS(item.grupo, item.codigo));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }

                                // Also governed only by its global flag, with one FATURABAIXA
                                // thread per active company key.
                                if (ParametroSistema.HabilitarFaturaBaixa)
                                {
                                    if (ControleExecucaoThread.Where(x => x.processo == "FATURABAIXA" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "FATURABAIXA";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // Captures this iteration's grupo and codigo for
                                            // ThreadFaturaBaixa.
                                            ce.thrd = new Thread(() => ThreadFaturaBaixa(item.grupo, item.codigo));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        // Lower bound on dtinc shared by every document query below, including the
                        // time of day. Example: with DiaAnteriorGerarDocumento equal to 3 and a
                        // current time of day 10 at 10:00, only rows with dtinc at or after day 7
                        // at 10:00 are read.
                        DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);

                        // One repository instance serves all the document sections that follow,
                        // and all of them use the transaction context.
                        using (gerardocumentoautomaticoRepositorio gDoc = new gerardocumentoautomaticoRepositorio(tr.getContext()))
                        {
                            #region CT-e e NFSe

                            // CT-e and NFSe rows qualify when any of five generate flags equals 1
                            // and they fall inside the date window. The rows are ordered by
                            // sequencia, and grouping a materialized list keeps that order inside
                            // each group.
                            var listaGerarDoc = gDoc.Get(x => (x.gerarconhecimento == 1 || x.gerarnotafiscalservico == 1 || x.gerarredespachorecebido == 1 || x.gerarcrt == 1 || x.gerarrecibo == 1) && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.sequencia).ToList();

                            // An empty result skips grouping and dispatch for this section.
                            if (listaGerarDoc.Count() > 0)
                            {
                                // Groups the rows by grupo, empresa, filial and unidade. The
                                // projection exposes the key parts plus the group itself as item,
                                // and each group becomes one candidate thread.
                                foreach (var item in listaGerarDoc.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    // While a CTENFSE entry with this key stays registered, new
                                    // rows for the same grupo, empresa, filial and unidade are not
                                    // dispatched in this pass.
                                    if (ControleExecucaoThread.Where(x => x.processo == "CTENFSE" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "CTENFSE";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // The lambda runs on the new thread. That means
                                            // grupo.Value, empresa.Value and the ToList of the
                                            // group's rows are evaluated there, when the thread
                                            // runs. filial and unidade are passed as they are and
                                            // may be null.
                                            ce.thrd = new Thread(() => ThreadConhecimento(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Carregamento

                            // Carregamento rows must have tipodocumento Carregamento, a
                            // conhecimento or NFS flag equal to 2, and gerarmanifesto equal to 1,
                            // all within the date window. They are ordered by sequencia.
                            listaGerarDoc = gDoc.Get(x => x.tipodocumento == (int)Enums.enuTipoDocumentoGerarDoc.Carregamento && (x.gerarconhecimento == 2 || x.gerarnotafiscalservico == 2) && x.gerarmanifesto == 1 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.sequencia).ToList();

                            if (listaGerarDoc.Count() > 0)
                            {
                                foreach (var item in listaGerarDoc.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "CARREGAMENTO" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "CARREGAMENTO";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // Each CARREGAMENTO group gets its own thread,
                                            // receiving the group key parts and its rows in
                                            // sequencia order.
                                            ce.thrd = new Thread(() => ThreadCarregamento(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }
                            #endregion

                            #region Programação de embarque

                            // Selection of the programação de embarque rows happens inside the
                            // repository method, using the same date bound. Grouping and keying
                            // then follow the CT-e pattern under the process name
                            // PROGRAMACAOEMBARQUE.
                            var listaProgramacaoEmbarque = gDoc.BuscarDocGerarProgramacaoEmbarque(dtInclusaoFiltro);

                            if (listaProgramacaoEmbarque.Count() > 0)
                            {
                                foreach (var item in listaProgramacaoEmbarque.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "PROGRAMACAOEMBARQUE" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "PROGRAMACAOEMBARQUE";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // Hands the group's key and its rows to
                                            // ThreadProgramacaoEmbarque, one thread per key.
                                            ce.thrd = new Thread(() => ThreadProgramacaoEmbarque(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Transporte

                            // Transport rows come from the repository query with the same date
                            // bound and are grouped under the process name TRANSPORTE.
                            var listaTransporte = gDoc.BuscarDocGerarTransporte(dtInclusaoFiltro);

                            if (listaTransporte.Count() > 0)
                            {
                                foreach (var item in listaTransporte.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "TRANSPORTE" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "TRANSPORTE";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadTransporte per key, receiving the group's
                                            // key and rows.
                                            ce.thrd = new Thread(() => ThreadTransporte(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Afretamento

                            // Afretamento rows come from the repository query and are dispatched
                            // per four-part key under AFRETAMENTO.
                            var listaAfretamento = gDoc.BuscarDocGerarAfretamento(dtInclusaoFiltro);

                            if (listaAfretamento.Count() > 0)
                            {
                                foreach (var item in listaAfretamento.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "AFRETAMENTO" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "AFRETAMENTO";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadAfretamento per key, receiving the group's
                                            // key and rows.
                                            ce.thrd = new Thread(() => ThreadAfretamento(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Redespacho

                            // Redespacho reuses the Carregamento document type but needs
                            // gerarconhecimento equal to 2 and gerarredespacho equal to 1. This
                            // query has no OrderBy, so the rows inside each group follow the order
                            // returned by the repository.
                            listaGerarDoc = gDoc.Get(x => x.tipodocumento == (int)Enums.enuTipoDocumentoGerarDoc.Carregamento && x.gerarconhecimento == 2 && x.gerarredespacho == 1 && x.dtinc >= dtInclusaoFiltro).ToList();

                            if (listaGerarDoc.Count() > 0)
                            {
                                foreach (var item in listaGerarDoc.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "REDESPACHO" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "REDESPACHO";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadRedespacho per key, receiving the group's
                                            // key and rows.
                                            ce.thrd = new Thread(() => ThreadRedespacho(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Gerenciamento de risco

                            // Risk management rows come from a dedicated repository query and are
                            // keyed under GERENCIAMENTORISCO.
                            var listaGerenciamentoRisco = gDoc.BuscarDocGerarGerenciamentoRisco(dtInclusaoFiltro);

                            if (listaGerenciamentoRisco.Count() > 0)
                            {
                                foreach (var item in listaGerenciamentoRisco.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "GERENCIAMENTORISCO" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "GERENCIAMENTORISCO";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadGerenciamentoRisco per key, receiving the
                                            // group's key and rows.
                                            ce.thrd = new Thread(() => ThreadGerenciamentoRisco(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region PEF

                            // PEF rows come from a dedicated repository query and are keyed under
                            // PEF.
                            var listaPEF = gDoc.BuscarDocGerarPEF(dtInclusaoFiltro);

                            if (listaPEF.Count() > 0)
                            {
                                foreach (var item in listaPEF.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "PEF" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "PEF";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadPEF per key, receiving the group's key and
                                            // rows.
                                            ce.thrd = new Thread(() => ThreadPEF(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region MDFe

                            // MDF-e rows come from a dedicated repository query and are keyed
                            // under MDFE.
                            var listaMDFe = gDoc.BuscarDocGerarMDFe(dtInclusaoFiltro);

                            if (listaMDFe.Count() > 0)
                            {
                                foreach (var item in listaMDFe.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "MDFE" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "MDFE";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadMDFe per key, receiving the group's key
                                            // and rows.
                                            ce.thrd = new Thread(() => ThreadMDFe(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region MIC

                            // MIC rows come from a dedicated repository query and are keyed under
                            // MIC. This is the last dispatch section of the pass.
                            var listaMIC = gDoc.BuscarDocGerarMIC(dtInclusaoFiltro);

                            if (listaMIC.Count() > 0)
                            {
                                foreach (var item in listaMIC.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, (item.filial != null ? item.filial : 0), (item.unidade != null ? item.unidade : 0));

                                    if (ControleExecucaoThread.Where(x => x.processo == "MIC" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ce = new ControleEmissao();
                                        {
                                            ce.processo = "MIC";
                                            ce.controle = cGefu;
                                            ce.dtexecucao = DateTime.Now;
                                            // One ThreadMic per key, receiving the group's key and
                                            // rows.
                                            ce.thrd = new Thread(() => ThreadMic(item.grupo.Value, item.empresa.Value, item.filial, item.unidade, item.item.ToList()));
                                            ce.thrd.Start();
                                            ControleExecucaoThread.Add(ce);

                                            log.GravarLog(Enums.enuTipoLog.Sql, "ControleExecucaoThread", ce.processo, ce.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                    }
                    catch (Exception Ex)
                    {
                        // One handler covers the whole dispatch block, so an exception in any
                        // section stops the sections after it for this pass. Threads already
                        // started keep running and stay registered, and the next call resumes from
                        // the beginning.
                        log.GravarLog(Enums.enuTipoLog.Error, ToString() + ".ExecutarProcedimento", null, null, null, null, null, null, null, null, null, null, null, null, null, null, Ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Reached when the transaction or a catch handler above throws. The error goes
                // straight to the Windows event log source held in EventoWindowsLog and
                // EventoWindowsFonte.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, Ex);
            }
        }
    }
}

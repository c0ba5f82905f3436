/*
 * Two polling loops that keep running while bNonStop is true, with a sleep between passes, and
 * that make a single pass when their enabling parameter in ParametroSistema is off. The collection
 * loop uses one Transacao for its whole life. Each pass reads the pending gerarcoletaautomatico
 * rows (situacao 1) inside a look-back window, runs the fnc_coleta_processar_importarxml function
 * on each row and writes back situacao 2 or 3 together with the collection key it returned. The
 * script loop opens a new Transacao on each pass and groups the pending filaexecucaoscript rows by
 * identificadorthread. It starts one thread per identifier that has no entry in
 * ControleExecucaoThreadFilaScripts, and each thread runs the scripts of every idprocesso in
 * ordemexecucao order, stopping a process when a blocking script fails. Errors are logged instead
 * of thrown, so one bad row or pass does not end a loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.FensaBex.FilaScripts;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;


namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        private string cUrlWebService;
        private DateTime dtHoraCarregamentoParametro;

        /// <summary>
        /// The Transacao and LogIncluir are created once, outside the loop, so every pass shares
        /// the same context. An exception that escapes ends the loop and is written only to the
        /// Windows event log.
        /// </summary>
        public void ExecutarProcedimentoColetaXMLRecebido()
        {
            try
            {
                using (Transacao Ts = new Transacao())
                {
                    LogIncluir Log = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, Ts.getContext());
                    // Registers the logger's GravaLog method with the transaction, which then has
                    // the same log target as the code below.
                    Ts.SetProcedureLog(Log.GravaLog);

                    while (bNonStop)
                    {
                        ProcessarColetaXMLRecebido(Ts, Log);


                        // With the parameter off, the loop body runs exactly once and the method
                        // returns.
                        if (!ParametroSistema.HabilitarGerarColetaAutomatico)
                            break;

                        // Checking bNonStop again avoids a full sleep when a stop was requested
                        // during the pass.
                        if (bNonStop)
                            Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoGerarColetaAutomatico));
                    }
                }
            }
            catch (Exception ex)
            {
                //Grava na Evento de Windows
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Handles one pass. A failure on one row is logged under that row's id and access key, and
        /// the remaining rows are still processed.
        /// </summary>
        private void ProcessarColetaXMLRecebido(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (gerarcoletaautomaticoRepositorio Repo = new gerarcoletaautomaticoRepositorio(pTransacao.getContext()))
                {
                    // Example: with DiaAnteriorGerarDocumento = 5, a run at noon on day 10 only
                    // sees rows included since noon on day 5. Older rows with situacao 1 are never
                    // picked up.
                    DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);

                    // ToList materialises the rows before the loop, so updates made through Repo
                    // during the loop do not change what is iterated. Rows are handled in
                    // ascending id.
                    foreach (gerarcoletaautomatico item in Repo.Get(x => x.situacao == 1 && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.id).ToList())
                    {
                        try
                        {
                            using (fnc_coleta_processar_importarxmlFuncao fncFuncao = new fnc_coleta_processar_importarxmlFuncao(pTransacao.getContext()))
                            {
                                fnc_coleta_processar_importarxml GerarColetaAutomatico = fncFuncao.Executar(item.grupo, item.empresa, item.filial, item.unidade, item.chaveacesso, item.codigousuario, item.id);

                                // An error is logged as a warning even when a collection number
                                // was still returned.
                                if (GerarColetaAutomatico.erro)
                                {
                                    string sRetorno = string.Format("Retorno método \"fnc_coleta_processar_importarxml\" paramêtros({0},{1},{2},{3},{4},{5},{6}): ", item.grupo, item.empresa, item.filial, item.unidade, item.chaveacesso, item.codigousuario, item.id) + System.Environment.NewLine + GerarColetaAutomatico.mensagem;

                                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarColetaXMLRecebido.item", sRetorno, GerarColetaAutomatico.exceptioncontext, null, null, null, null, null, null, null, item.id, null, null, item.chaveacesso, null, null, null, null);
                                }

                                // The row is fetched again by id, and that fetched copy is the one
                                // that gets modified and saved.
                                gerarcoletaautomatico prmModel = Repo.Find(item.id);

                                // State rules: an error with no numero gives 3, keeping the
                                // message. Anything else gives 2, keeping the message only when
                                // erro is set and clearing it on a clean result.
                                if (GerarColetaAutomatico.erro && GerarColetaAutomatico.numero == null)
                                {
                                    prmModel.situacao = 3;
                                    prmModel.mensagemretorno = string.Format("Retorno método \"fnc_coleta_processar_importarxml\" paramêtros({0},{1},{2},{3},{4},{5},{6}): ", item.grupo, item.empresa, item.filial, item.unidade, item.chaveacesso, item.codigousuario, item.id) + System.Environment.NewLine + GerarColetaAutomatico.mensagem;
                                }
                                else
                                {
                                    prmModel.situacao = 2;

                                    if (GerarColetaAutomatico.erro)
                                        prmModel.mensagemretorno = string.Format("Retorno método \"fnc_coleta_processar_importarxml\" paramêtros({0},{1},{2},{3},{4},{5},{6}): ", item.grupo, item.empresa, item.filial, item.unidade, item.chaveacesso, item.codigousuario, item.id) + System.Environment.NewLine + GerarColetaAutomatico.mensagem;
                                    else
                                        prmModel.mensagemretorno = null;
                                }

                                // While numero is set, each .Value here throws if its field is
                                // null. The per-item catch then logs the row, and the update below
                                // is not reached for it.
                                if (GerarColetaAutomatico.numero != null)
                                {
                                    prmModel.acaoexecutada = GerarColetaAutomatico.acaoexecutada.Value;
                                    prmModel.grupocoleta = GerarColetaAutomatico.grupo.Value;
                                    prmModel.empresacoleta = GerarColetaAutomatico.empresa.Value;
                                    prmModel.filialcoleta = GerarColetaAutomatico.filial.Value;
                                    prmModel.unidadecoleta = GerarColetaAutomatico.unidade.Value;
                                    prmModel.diferenciadornumerocoleta = GerarColetaAutomatico.diferenciadornumero.Value;
                                    prmModel.seriecoleta = GerarColetaAutomatico.serie.Value;
                                    prmModel.numerocoleta = GerarColetaAutomatico.numero.Value;
                                }

                                prmModel.dtprocessado = DateTime.Now;

                                // Passes the names of every field set above, including
                                // dtprocessado, which is stamped for both outcomes.
                                Repo.Atualizar(prmModel, "situacao", "mensagemretorno", "acaoexecutada", "grupocoleta", "empresacoleta", "filialcoleta", "unidadecoleta", "diferenciadornumerocoleta", "seriecoleta", "numerocoleta", "dtprocessado");
                                // SaveAll is called per row, before the next row is handled.
                                Repo.SaveAll();
                            }
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarColetaXMLRecebido.Item", null, null, null, null, null, null, null, null, null, item.id, null, null, item.chaveacesso, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        }


                    }
                }


            }
            catch (Exception ex)
            {
                // Catches failures outside the per-row loop, such as creating the repository or
                // running the query. The caller's loop goes on to its next pass.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarColetaXMLRecebido", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }

        }


        /// <summary>
        /// Dispatcher for the script queue. Unlike the collection loop, each pass gets its own
        /// Transacao and logger, which are disposed before the sleep.
        /// </summary>
        public void ExecutarProcedimentoFilaScripts()
        {
            string cIdentificadorThread = "";

            try
            {
                while (bNonStop)
                {
                    using (Transacao Ts = new Transacao())
                    {
                        LogIncluir Log = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, Ts.getContext());
                        Ts.SetProcedureLog(Log.GravaLog);


                        // Runs before the lookup below, so any entry it takes out of
                        // ControleExecucaoThreadFilaScripts no longer keeps that identifier from
                        // getting a new thread in this pass.
                        RemoveThreadListaFilaScripts(Log);

                        using (filaexecucaoscriptRepositorio Repo = new filaexecucaoscriptRepositorio(Ts.getContext()))
                        {

                            // The window here is a fixed three days on dtprocessar. Example: at
                            // noon on day 10, rows scheduled before noon on day 7 are ignored.
                            DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-3);
                            List<filaexecucaoscript> lista = Repo.Get(x => x.situacao == 1 && x.dtprocessar >= dtInclusaoFiltro).OrderBy(x => x.id).ToList();

                            if (lista.Count() > 0)
                            {
                                // Each distinct identificadorthread becomes one group, and later
                                // one thread, so rows sharing an identifier always run on the same
                                // thread.
                                var grupos = from x in lista
                                             group x by new
                                             {
                                                 x.identificadorthread
                                             }
                                             into y
                                             select new
                                             {
                                                 IdentificadorThread = y.Key.identificadorthread,
                                                 y
                                             };

                                foreach (var item in grupos)
                                {
                                    // String.Format turns a null identifier into an empty string,
                                    // so rows with a null identifier are tracked under the empty
                                    // key.
                                    cIdentificadorThread = String.Format("{0}", item.IdentificadorThread);

                                    // When an entry already exists for the identifier, the group
                                    // is skipped in this pass. Its rows keep situacao 1 and are
                                    // read again on a later pass.
                                    var ControleAdd = ControleExecucaoThreadFilaScripts.Where(x => x.controle == cIdentificadorThread).FirstOrDefault();
                                    if (ControleAdd == null)
                                    {
                                        ControleEmissao ControleAtualizaCampos = new ControleEmissao();
                                        ControleAtualizaCampos.processo = "FILASCRIPTS";
                                        ControleAtualizaCampos.controle = cIdentificadorThread;
                                        ControleAtualizaCampos.dtexecucao = System.DateTime.Now;
                                        // The delegate captures item, the foreach variable, which
                                        // C# creates fresh on each iteration, so each thread
                                        // receives its own group. ToList runs on the new thread.
                                        ControleAtualizaCampos.thrd = new Thread(delegate () { ThreadFilaScripts(item.IdentificadorThread, item.y.ToList()); });
                                        ControleAtualizaCampos.thrd.Start();
                                        ControleExecucaoThreadFilaScripts.Add(ControleAtualizaCampos);

                                        Log.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadFilaScripts", ControleAtualizaCampos.processo, ControleAtualizaCampos.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null, null, null, null, null, null);
                                    }
                                }
                            }
                        }
                    }

                    // With the parameter off, only one dispatch pass happens, and threads already
                    // started keep running.
                    if (!ParametroSistema.HabilitarFilaProcessamentoFilaScripts)
                        break;

                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoFilaScripts));
                }


                // Runs only when the loop ended because of a stop request, not when it ended
                // because the parameter is off. No logger is passed here.
                if (!bNonStop)
                    RemoveThreadListaFilaScripts(null);

            }
            catch (Exception ex)
            {
                //Grava na Evento de Windows
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }


        /// <summary>
        /// Thread body. It opens its own Transacao and logger because the dispatcher's transaction
        /// is disposed at the end of its pass. Any exception is sent to the Windows event log, so
        /// none escapes the thread.
        /// </summary>
        void ThreadFilaScripts(String pIdentificadorThread, List<filaexecucaoscript> pFilaExecucaoScript)
        {
            try
            {
                using (Transacao Ts = new Transacao())
                {
                    LogIncluir Log = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, Ts.getContext());
                    Ts.SetProcedureLog(Log.GravaLog);
                    ProcessarFilaScripts(pIdentificadorThread, pFilaExecucaoScript, Ts, Log);
                }
            }
            catch (Exception ex)
            {
                //Grava na Evento de Windows
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }

        }
        private void ProcessarFilaScripts(String pIdentificadorThread, List<filaexecucaoscript> pFilaExecucaoScript, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Groups this thread's rows by idprocesso. The processes run one after another on
                // this thread.
                var grupos = from x in pFilaExecucaoScript
                             group x by new
                             {
                                 x.idprocesso
                             }
                             into y
                             select new
                             {
                                 IdProcesso = y.Key.idprocesso,
                                 listDoc = y
                             };

                foreach (var grupoFinalizador in grupos)
                {
                    try
                    {

                        foreach (filaexecucaoscript prmItem in grupoFinalizador.listDoc.OrderBy(x => x.ordemexecucao))
                        {
                            // A false result stops only the rest of this process. Example: process
                            // 7 has orders 1, 2 and 3. If order 2 fails with bloquearproximo 1,
                            // order 3 is not run in this pass, and the next process still runs.
                            if (!processarScript(pIdentificadorThread, prmItem, pTransacao, plog))
                                break;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Logs with the process id. The remaining processes of this thread
                        // continue.
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarFilaScripts", null, null, null, null, null, null, null, null, null, null, pIdentificadorThread, null, null, grupoFinalizador.IdProcesso, ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarFilaScripts", null, null, null, null, null, null, null, null, null, null, pIdentificadorThread, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Runs one script and records the outcome. It returns false when later scripts of the same
        /// process must not run now, and true otherwise.
        /// </summary>
        private Boolean processarScript(String pIdentificadorThread, filaexecucaoscript pScript, Transacao pTransacao, LogIncluir plog)
        {

            Boolean lRetorno = true;

            try
            {
                using (filaexecucaoscriptRepositorio repo = new filaexecucaoscriptRepositorio(pTransacao.getContext()))
                {

                    // An earlier script of this process that is at situacao 3 with bloquearproximo
                    // 1 blocks this one. This script is then neither run nor updated, and stays
                    // pending on every later pass.
                    if (repo.Get(x => x.idprocesso == pScript.idprocesso && x.ordemexecucao < pScript.ordemexecucao && x.situacao == 3 && x.bloquearproximo == 1).FirstOrDefault() != null)
                    {
                        lRetorno = false;
                        return lRetorno;
                    }

                    DateTime data_inicio = DateTime.Now;

                    // Only the SQL call is timed, and the resulting duration is stored in
                    // tempoexecucao.
                    retExecutaScript retorno = repo.ExecutarSQLCommand(pScript.sqlcommand);

                    TimeSpan tempoExecucao = DateTime.Now - data_inicio;


                    // A blocking script stops the chain on any failure, even when it still has
                    // attempts left.
                    if (retorno.erro && pScript.bloquearproximo == 1)
                    {
                        lRetorno = false;
                    }

                    filaexecucaoscript prmModel = repo.Find(pScript.id);

                    // Retry rule: each failure adds one attempt, and situacao becomes 3 only once
                    // the attempts reach quantidadetentativas. Example: with 3 allowed, the first
                    // two failures leave situacao as it was read, so the row is retried on later
                    // passes, and the third failure gives 3. With 0 allowed, the first failure
                    // gives 3. Success gives 2 at once.
                    if (retorno.erro)
                        prmModel.tentativasrealizadas = prmModel.tentativasrealizadas + 1;

                    if (retorno.erro)
                    {
                        if (prmModel.tentativasrealizadas >= prmModel.quantidadetentativas)
                        {
                            prmModel.situacao = 3;
                        }
                    }
                    else
                        prmModel.situacao = 2;


                    // The duration and execution time are stored for both success and failure.
                    prmModel.tempoexecucao = tempoExecucao;
                    prmModel.dtexecucao = DateTime.Now;

                    repo.Atualizar(prmModel, "tempoexecucao", "situacao", "tentativasrealizadas", "dtexecucao");
                    repo.SaveAll();


                    // The script's own error message is logged after the row has been saved.
                    if (retorno.erro)
                        GravaLogFilaScripts(pScript.id, retorno.mensagem, plog, null);

                }
            }
            catch (Exception ex)
            {
                // Reached when the execution or the save throws. The script is treated as a failed
                // attempt, and a blocking script stops the chain.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarFilaScripts", null, null, null, null, null, null, null, null, null, pScript.id, pIdentificadorThread, null, null, pScript.idprocesso, ex, EventoWindowsLog, EventoWindowsFonte);

                if (pScript.bloquearproximo == 1)
                    lRetorno = false;

                // The attempt is recorded with a new repository, without tempoexecucao. A failure
                // here is logged too, so nothing escapes and the current lRetorno is still
                // returned.
                try
                {

                    using (filaexecucaoscriptRepositorio repo = new filaexecucaoscriptRepositorio(pTransacao.getContext()))
                    {

                        filaexecucaoscript prmModel = repo.Find(pScript.id);

                        prmModel.tentativasrealizadas = prmModel.tentativasrealizadas + 1;

                        if (prmModel.tentativasrealizadas >= prmModel.quantidadetentativas)
                        {
                            prmModel.situacao = 3;
                        }

                        prmModel.dtexecucao = DateTime.Now;

                        repo.Atualizar(prmModel, "situacao", "tentativasrealizadas", "dtexecucao");
                        repo.SaveAll();

                    }

                    // This fixed message is logged together with the exception once the attempt
                    // has been saved.
                    string cMensagemGravarLog = "Processo Abortado: Ocorreu um erro ao executar o script.";

                    GravaLogFilaScripts(pScript.id, cMensagemGravarLog, plog, ex);
                }
                catch (Exception ex2)
                {
                    plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarFilaScripts", null, null, null, null, null, null, null, null, null, pScript.id, pIdentificadorThread, null, null, pScript.idprocesso, ex2, EventoWindowsLog, EventoWindowsFonte);
                }

            }


            return lRetorno;
        }
    }
}

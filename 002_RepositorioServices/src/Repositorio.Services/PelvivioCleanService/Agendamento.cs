/*
 * Runs scheduled record-deletion jobs. Each call to ExecutarProcedimento opens a transaction,
 * loads or periodically reloads the service parameters, records the last run and prunes finished
 * worker threads. It then reads every active schedule row and checks whether the row falls on
 * today's weekday and inside its time window, or up to 30 minutes before it. A qualifying schedule
 * gets its own thread, unless one for the same sequence is already tracked in
 * ControleExecucaoThread, the list kept between calls. Each thread waits until the window opens,
 * then deletes in batches until the window ends or a batch removes nothing, and then runs the
 * maintenance commands enabled for that table if anything was deleted.
 */
using Repositorio.Util;
using Repositorio.DAL.Funcoes;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Repositorio.Entidades.Funcoes;

namespace Repositorio.Services.PelvivioCleanService
{
    /// <summary>
    /// The parameters, their load time and the thread list are instance fields, so the same
    /// instance must be reused on every call for reload timing and duplicate-thread detection to
    /// work.
    /// </summary>
    public class Agendamento
    {

        /// <summary>
        /// Evento do Windows
        /// </summary>
        private static string EventoWindowsLog = "CleanService";
        /// <summary>
        /// Evento do Windows
        /// </summary>
        private static string EventoWindowsFonte = "ServicoLimpeza";

        /// <summary>
        /// Data e hora que o parâmetro foi carregado
        /// </summary>
        private DateTime dtHoraCarregamentoParametro;
        /// <summary>
        /// Parametros do Sistema
        /// </summary>
        public Maintenance.CleanService ParametroSistema;

        /// <summary>
        /// Classe privada para controlar a execução das threads (Somente esse programa tem acesso)
        /// </summary>
        private class ControleEmissao
        {
            /// <summary>
            /// Processo da thread
            /// </summary>
            public string processo { get; set; }
            /// <summary>
            /// Controle da thread
            /// </summary>
            public string controle { get; set; }
            /// <summary>
            /// Data execucao da Thread
            /// </summary>
            public DateTime dtexecucao { get; set; }
            /// <summary>
            /// Dados da Thread
            /// </summary>
            public Thread thrd { get; set; }
        }
        /// <summary>
        /// Classe controle de emissão
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();

        /// <summary>
        /// Montar o procedimento para executar os agendamentos
        /// </summary>
        public void ExecutarProcedimento()
        {
            // Buffer reused for each log message built in this method.
            var vMensagemLog = "";
            try
            {
                // This transaction and its context serve only the parameter load, the last-run
                // update and the schedule query; the worker threads do not use it and each opens
                // its own.
                using (var transacao = new DAL.Contexto.Transacao())
                {

                    Maintenance.LogIncluir vLog = null;
                    try
                    {
                        // The log object is bound to this transaction's context and then
                        // registered on the transaction through SetProcedureLog.
                        vLog = new Maintenance.LogIncluir(Maintenance.Enums.enuCodigoServico.CleanService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                        transacao.SetProcedureLog(vLog.GravaLog);
                        // The first call loads the parameters and stamps the load time. Later
                        // calls reload only when at least TempoPadraoParametrosRecarregar minutes
                        // have passed. Example: with a value of 10 and a load at 08:00, a call at
                        // 08:09 keeps the old values and a call at 08:10 reloads them.
                        if (ParametroSistema == null)
                        {
                            ParametroSistema = new Maintenance.CleanService(EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                            dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            var culture = new CultureInfo("pt-BR");
                            var ultimoCarregamento = DateTime.Now.Subtract(dtHoraCarregamentoParametro);
                            // The TimeSpan constructor takes hours, minutes and seconds, so the
                            // parameter is read as minutes.
                            if (ultimoCarregamento >= new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                            {
                                ParametroSistema.CarregarParametros(transacao.getContext());
                                dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }

                        //Atualizando a ultima execução 
                        new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(transacao.getContext()).Executar(ParametroSistema.CodigoServico);
                    }
                    catch (Exception Ex)
                    {
                        // Failures while loading parameters or updating the last run are logged,
                        // and execution goes on with whatever ParametroSistema currently holds.
                        vLog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExecutarProcedimento_ErroCarregarParametros", Ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    //Remover as thread que já foram executadas
                    RemoveThreadLista(vLog);


                    /********************************************************************************************/

                    using (var _agendamentodelecaoregistroRepositorio = new Repositorio.DAL.Repositorios.agendamentodelecaoregistroRepositorio(transacao.getContext()))
                    {
                        // Only rows with ativoinativo equal to 1 are considered; ToList
                        // materializes them before the loop starts.
                        var listaAgendamento = _agendamentodelecaoregistroRepositorio.Get(x => x.ativoinativo == 1).ToList();

                        foreach (var agendamento in listaAgendamento)
                        {
                            vMensagemLog = string.Format("Verificando agendamento de sequencia: {0}.", agendamento.sequencia);
                            vLog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".VerificarAgendamentos", vMensagemLog);

                            // horaAtual is used only for the weekday test; the window tests below
                            // read DateTime.Now again.
                            var horaAtual = DateTime.Now;
                            //Verificar se pode executar no dia
                            if ((horaAtual.DayOfWeek == DayOfWeek.Sunday && agendamento.executardomingo == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Monday && agendamento.executarsegunda == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Tuesday && agendamento.executarterca == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Wednesday && agendamento.executarquarta == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Thursday && agendamento.executarquinta == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Friday && agendamento.executarsexta == 1) ||
                                (horaAtual.DayOfWeek == DayOfWeek.Saturday && agendamento.executarsabado == 1))
                            {

                                var culture = new CultureInfo("pt-BR");
                                // Combines today's date with only the time part of
                                // hrexecucaoinicial by formatting and reparsing a pt-BR
                                // "dd/MM/yyyy HH:mm:ss" string. For example, a stored time of
                                // 22:35:00 becomes today at 22:35:00.
                                var dtInicioAgendamento = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy", culture) + " " + agendamento.hrexecucaoinicial.ToString("HH:mm:ss", culture), culture);
                                var dtFimAgendamento = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy", culture) + " " + agendamento.hrexecucaofinal.ToString("HH:mm:ss", culture), culture);
                                // Midnight at the start of today, used by the overnight-window
                                // test.
                                var dtInicialDia = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy", culture) + " 00:00:00", culture);

                                // A positive diffInicial means the start time is still ahead.
                                var diffInicial = dtInicioAgendamento - DateTime.Now;
                                var diffFinal = dtFimAgendamento - DateTime.Now;

                                var tsParametro = new TimeSpan(0);
                                bool vAptoExecucao = false;

                                // If the start is strictly between now and 30 minutes ahead, the
                                // thread is started now and told to sleep for diffInicial.
                                // Example: at 22:10 with a 22:35 start, tsParametro is 25 minutes.
                                // A start exactly now, or 30 or more minutes away, falls through
                                // to the window tests.
                                if (diffInicial > new TimeSpan(0, 0, 0) && diffInicial < new TimeSpan(0, 30, 0))
                                {
                                    vAptoExecucao = true;
                                    tsParametro = diffInicial;
                                }
                                else if (dtFimAgendamento > dtInicioAgendamento)
                                {
                                    //verificar se ele deve iniciar no momento
                                    if (DateTime.Now >= dtInicioAgendamento && DateTime.Now <= dtFimAgendamento)
                                    {
                                        // The window is already open on a same-day schedule, so
                                        // tsParametro stays zero and the thread starts deleting at
                                        // once.
                                        vAptoExecucao = true;
                                    }
                                }
                                else
                                {
                                    //Caso a hora final for menor que a inicial deve atender 2 possibilidades (Exmplo: 22:35 ás 02:34)
                                    if ((DateTime.Now >= dtInicioAgendamento && DateTime.Now <= dtInicialDia.AddDays(1)) || (DateTime.Now >= dtInicialDia && DateTime.Now <= dtFimAgendamento))
                                    {
                                        // A window that crosses midnight, such as 22:35 to 02:34,
                                        // is open from the start time to the end of today, or from
                                        // midnight to the end time. Example: at 01:00 the second
                                        // test holds, because 01:00 is at or before 02:34. Equal
                                        // start and end times also land in this branch, and then
                                        // every moment of the day passes.
                                        vAptoExecucao = true;
                                    }
                                }

                                //Apto para executar verificar se ja não esta em execução
                                if (vAptoExecucao)
                                {
                                    // Matches on "CLEAN" plus the sequence text. Finished threads
                                    // were pruned earlier in this call, so a match means a thread
                                    // for this sequence is still tracked, and no second one is
                                    // started.
                                    var verificarThreadJaExecutando = ControleExecucaoThread.Where(x => x.processo == "CLEAN" && x.controle == agendamento.sequencia.ToString()).FirstOrDefault();
                                    if (verificarThreadJaExecutando == null)
                                    {
                                        //Iniciar thread de execução do processo
                                        var thrdControle = new ControleEmissao();
                                        thrdControle.processo = "CLEAN";
                                        thrdControle.controle = agendamento.sequencia.ToString();
                                        thrdControle.dtexecucao = DateTime.Now;
                                        // The lambda captures agendamento and tsParametro, both
                                        // declared inside the loop body, so each thread gets the
                                        // values from its own iteration.
                                        thrdControle.thrd = new Thread(() => ThreadDeletarRegistro(agendamento, tsParametro));
                                        // The thread is started before it is added to the list.
                                        // Only ExecutarProcedimento and RemoveThreadLista touch
                                        // the list; the worker threads never do.
                                        thrdControle.thrd.Start();

                                        //Adicionar para controle dos processos
                                        ControleExecucaoThread.Add(thrdControle);

                                        // Records the new entry together with its wait time.
                                        vLog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", thrdControle.processo, thrdControle.controle, vlcontroleexecucao: tsParametro.ToString(), vstatuscontroleexecucao: "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    /********************************************************************************************/

                }
            }
            catch (Exception e)
            {
                // Anything thrown outside the inner try, such as the schedule query or a thread
                // start, goes to the Windows event log.
                EventoWindows.GravarEvento(Agendamento.EventoWindowsLog, Agendamento.EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Thread body. It opens its own transaction and log, sleeps for pTempoEspera (zero when
        /// the window is already open) with the transaction held open, and then runs the deletion.
        /// </summary>
        private void ThreadDeletarRegistro(Repositorio.Entidades.Repositorios.agendamentodelecaoregistro pAgendamento, TimeSpan pTempoEspera)
        {
            // Declared outside the try so the catch can tell whether the log object was created.
            DAL.Contexto.Transacao vTransacao = null;
            Maintenance.LogIncluir vLog = null;
            try
            {
                using (vTransacao = new DAL.Contexto.Transacao())
                {
                    vLog = new Maintenance.LogIncluir(Maintenance.Enums.enuCodigoServico.CleanService, EventoWindowsLog, EventoWindowsFonte, vTransacao.getContext());
                    vTransacao.SetProcedureLog(vLog.GravaLog);

                    //A thread deve aguarda o tempo informado par executar um procedimento
                    Thread.Sleep(pTempoEspera);

                    ProcessarDeletarRegistro(pAgendamento, vTransacao, vLog);
                }
            }
            catch (Exception ex)
            {
                // A null vLog means the failure happened before or while the log was created, so
                // the Windows event log is used instead.
                if (vLog != null)
                    vLog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".DeletarRegistro", pException: ex);
                else
                    EventoWindows.GravarEvento(Agendamento.EventoWindowsLog, Agendamento.EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Deletes rows for one schedule in repeated batches while its window lasts. Each batch
        /// builds a condition and then calls the dynamic-delete function with the table, the date
        /// field, the days to keep and the batch size.
        /// </summary>
        private void ProcessarDeletarRegistro(Repositorio.Entidades.Repositorios.agendamentodelecaoregistro pAgendamento, DAL.Contexto.Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            try
            {
                var vMensagemLog = "";

                var vTerminouQtd = false;
                var vExcluiuAlgumRegistro = false;

                var culture = new CultureInfo("pt-BR");

                vMensagemLog = string.Format("Inicio processo exclusão tabela {0}.", pAgendamento.nometabela);
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);

                // End time for today. For an overnight window whose thread runs after the start
                // time, the end moves to tomorrow. Example with 22:35 to 02:34: running at 22:40
                // gives tomorrow 02:34, while running at 01:00 keeps today's 02:34, because 01:00
                // is earlier than 22:35.
                var vDtFimExecucao = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy", culture) + " " + pAgendamento.hrexecucaofinal.ToString("HH:mm:ss", culture), culture);
                if (pAgendamento.hrexecucaofinal.TimeOfDay < pAgendamento.hrexecucaoinicial.TimeOfDay && DateTime.Now.TimeOfDay >= pAgendamento.hrexecucaoinicial.TimeOfDay)
                    vDtFimExecucao = vDtFimExecucao.AddDays(1);

                // The loop stops when the end time is reached or vTerminouQtd is set by a
                // condition error or a zero-row batch. If the end has already passed on entry, no
                // batch runs.
                while (vDtFimExecucao - DateTime.Now > new TimeSpan(0) && !vTerminouQtd)
                {
                    //Inicialmente Montar a condição inicial
                    var fncCondicao = new fnc_agendamentodelecaoregistro_montarcondicaoFuncao(pTransacao.getContext()).ExecuteProc("fnc_agendamentodelecaoregistro_montarcondicao", pAgendamento.sequencia.ToString()).FirstOrDefault();
                    // A failed condition build is logged as a warning and stops the loop.
                    if (!fncCondicao.retorno)
                    {
                        vMensagemLog = string.Format("Ocorre um erro ao montar a condição para o agendamento de sequencia {0}, retorno: {1}.", pAgendamento.sequencia, fncCondicao.mensagem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        vTerminouQtd = true;
                    }
                    else
                    {
                        // Single quotes and slashes are doubled before the condition is passed on.
                        // An empty condition is still sent to the delete; only the debug message
                        // is skipped.
                        var condicao = fncCondicao.condicao.Replace("'", "''").Replace("/", "//");

                        if (!string.IsNullOrEmpty(condicao))
                        {
                            vMensagemLog = string.Format("Condição montada com sucesso para o agendamento de sequencia {0}, condição: {1}.", pAgendamento.sequencia, condicao);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }

                        //Executar a função que realmente deleta os registros da tabela
                        fnc_delecaodinamica_registro fncExcluir = new fnc_delecaodinamica_registroFuncao(pTransacao.getContext()).Executar(pAgendamento.nometabela, pAgendamento.campodatafiltro, pAgendamento.qtddiapermanece, pAgendamento.qtddelecaoregistro, condicao);

                        //Não foram excluidos registros
                        if (fncExcluir.linhasafetadas == 0)
                        {
                            // A batch that deleted nothing ends the loop; otherwise another batch
                            // is attempted.
                            vTerminouQtd = true;
                        }
                        else
                        {
                            // This flag alone decides whether the maintenance commands run after
                            // the loop.
                            vExcluiuAlgumRegistro = true;
                        }

                        //Retorno da função
                        if (fncExcluir.retorno)
                        {
                            // The function's mensagem text is what the message reports as the
                            // total deleted.
                            vMensagemLog = string.Format("Os registros da tabela {0} foram excluidos com sucesso, total de registros excluídos: {1}.", pAgendamento.nometabela, fncExcluir.mensagem);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }
                        else
                        {
                            // A failed retorno does not stop the loop by itself; only a zero row
                            // count or the end time does.
                            vMensagemLog = string.Format("Ocorre um erro ao tentar excluir os registros da tabela {0}, retorno: {1}.", pAgendamento.nometabela, fncExcluir.mensagem);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }
                    }
                }

                //Executou algum comado de limpeza
                if (vExcluiuAlgumRegistro)
                {
            
                    // Each maintenance command has its own try, so a failure in one does not skip
                    // the next. They run in the order VACUUM ANALYZE, VACUUM FULL, REINDEX, each
                    // only when its flag equals 1.
                    if (pAgendamento.executarvacuumanalyze == 1)
                    {
                        try
                        {
                            new fnc_delecaodinamica_registroFuncao(pTransacao.getContext()).ExecutarVacuumANALYZE(pAgendamento.nometabela);

                            vMensagemLog = string.Format("Executado VACUUM ANALYZE tabela {0}.", pAgendamento.nometabela);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro_VacuumAnalyze", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarDeletarRegistro_VacuumAnalyze", pException: ex);
                        }
                    }

                    // Runs only if the schedule enables VACUUM FULL. A failure is logged and the
                    // REINDEX step still runs.
                    if (pAgendamento.executarvacuumfull == 1)
                    {
                        try
                        {
                            new fnc_delecaodinamica_registroFuncao(pTransacao.getContext()).ExecutarVacuumFULL(pAgendamento.nometabela);

                            vMensagemLog = string.Format("Executado VACUUM FULL tabela {0}.", pAgendamento.nometabela);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro_VacuumFull", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarDeletarRegistro_VacuumFull", pException: ex);
                        }
                    }

                    // Runs only if the schedule enables REINDEX, and only after the two VACUUM
                    // steps have been attempted.
                    if (pAgendamento.executarreindex == 1)
                    {
                        try
                        {
                            new fnc_delecaodinamica_registroFuncao(pTransacao.getContext()).ExecutarREINDEX(pAgendamento.nometabela);

                            vMensagemLog = string.Format("Executado REINDEX tabela {0}.", pAgendamento.nometabela);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro_Reindex", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarDeletarRegistro_Reindex", pException: ex);
                        }
                    }
                }

                // Logged whether or not anything was deleted, using the invariant culture for the
                // end time.
                vMensagemLog = string.Format("Finalizando agendamento, sequencia: {0}, hora final: {1}.", pAgendamento.sequencia, pAgendamento.hrexecucaofinal.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarDeletarRegistro", vMensagemLog, plseqagendamentodelecaoregistro: pAgendamento.sequencia);
            }
            catch (Exception ex)
            {
                // An error inside the loop ends this run and the thread finishes. Its entry is
                // pruned on a later call, which lets the schedule start again.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarDeletarRegistro", plseqagendamentodelecaoregistro: pAgendamento.sequencia, pException: ex);
            }
        }

        /// <summary>
        /// Remover thread que não estão mais em execução para limpar a memoria
        /// </summary>
        private void RemoveThreadLista(Maintenance.LogIncluir plog)
        {
            try
            {
                // Iterates over a copy so that removing items from the original list does not
                // break the enumeration.
                var listaThreadsProcessar = ControleExecucaoThread.ToList();
                foreach (var vItem in listaThreadsProcessar)
                {
                    // Only dead threads are removed; live ones stay listed and keep blocking
                    // duplicate starts for their sequence.
                    if (!vItem.thrd.IsAlive)
                    {
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThread", vItem.processo, vItem.controle, vstatuscontroleexecucao: "REMOVIDO");

                        ControleExecucaoThread.Remove(vItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // The positional nulls fill the log fields this entry does not use, ahead of the
                // exception and event-log names.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

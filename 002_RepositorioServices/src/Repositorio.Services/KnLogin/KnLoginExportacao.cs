/*
 * Exports audit sequences for each active shipment table and generates shipment XML through
 * database functions. ExecutarProcedimento reads the active embarque_tabela rows and walks them by
 * ascending execution order, either calling ExportarDocumento inline or, when the system parameter
 * enables simultaneous processing, starting one ThreadAuditoria thread per table. Those threads
 * share Thread_KnLogin, the names of tables being exported, and ordemexecucao_KnLogin, the order
 * level in progress; the last thread of a level clears that level so the next one can start.
 * ExportarDocumento applies each pending sequence in its own transaction and records progress per
 * table. GeraDocumento separately runs XML generation for shipments whose situacaoxml is 2 or 6.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.KnLogin
{
    public class KnLoginExportacao
    {
        /// <summary>
        /// Event log name and source used for Windows event entries in this class and also passed
        /// to ParametroSistema and to the service log writer.
        /// </summary>
        private static string EventoWindowsLog = "KnLogin";
        private static string EventoWindowsFonte = "ServicoExportacaoKnLogin";

        /// <summary>
        /// Names of tables whose export thread is running; ThreadAuditoria adds and removes entries
        /// under a lock on this list, and ExecutarProcedimento skips a table that is already
        /// listed.
        /// </summary>
        public List<string> Thread_KnLogin = new List<string>();
        /// <summary>
        /// Its ProcessoSimultaneoDeRegistro flag decides whether tables are exported on separate
        /// threads or one after another on the calling thread.
        /// </summary>
        public Repositorio.Services.Maintenance.KnLogin ParametroSistema = new Repositorio.Services.Maintenance.KnLogin(EventoWindowsLog, EventoWindowsFonte);

        LogIncluir log = new LogIncluir(Maintenance.Enums.enuCodigoServico.KnLogin, EventoWindowsLog, EventoWindowsFonte);

        /// <summary>
        /// Order level whose threads are running in simultaneous mode; null means no level is
        /// active, which lets any level start.
        /// </summary>
        private int? ordemexecucao_KnLogin = null;

        public void ExecutarProcedimento()
        {
            try

            {
                embarque_tabelaRepositorio _embarquetabela = new embarque_tabelaRepositorio(log.GravaLog);
                List<embarque_tabela> _embarquetabelas = _embarquetabela.Get(x => x.ativo == true).ToList();

                // Highest execution order among active tables; levels 0 through this value are
                // visited, so a table with a negative order is never exported.
                var ordem_ativa = _embarquetabelas.Max(x => x.ordemexecucao);

                // Reset before the walk so the first level does not wait on a level left over from
                // an earlier call.
                ordemexecucao_KnLogin = null;

                // Levels run in ascending order and tables within a level by name; for orders 0, 0
                // and 1, both level-0 tables are handled before the level-1 table.
                for (int i = 0; i <= ordem_ativa; i++)
                    foreach (embarque_tabela embTab in _embarquetabelas.Where(x => x.ordemexecucao == i).OrderBy(x => x.tabela))
                    {
                        if (ParametroSistema.ProcessoSimultaneoDeRegistro)
                        {
                            // A new level waits, checking every 100 seconds, until every thread of
                            // the previous level has finished and set the field back to null;
                            // tables of the same level pass straight through because the field
                            // already equals i.
                            while (i != ordemexecucao_KnLogin && ordemexecucao_KnLogin != null)
                                System.Threading.Thread.Sleep(100000);

                            ordemexecucao_KnLogin = i;

                            // The thread adds its own table name once it runs, so this check only
                            // skips a table whose earlier thread is still listed.
                            if (!Thread_KnLogin.Contains(embTab.tabela))
                            {
                                // embTab is the foreach variable, so each delegate captures the
                                // table of its own iteration.
                                Thread m_Auditoria = new System.Threading.Thread(delegate ()
                                {
                                    ThreadAuditoria(embTab);
                                });
                                m_Auditoria.Start();
                            }
                        }
                        else
                            ExportarDocumento(embTab);
                    }

                _embarquetabela.Dispose();
            }
            catch (Exception e)
            {
                // A failure while reading or scheduling tables is written both to the Windows
                // event log and to the service log, and no further tables are scheduled in this
                // call.
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);
                
                string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExecutarProcedimento", mensagem);

            }
        }

        private void ThreadAuditoria(embarque_tabela embTab)
        {

            try

            {
                // The inner try/finally removes the table from the list even when the export
                // throws, so the waiting loop in ExecutarProcedimento is not held up.
                try
                {
                    lock (Thread_KnLogin)
                        Thread_KnLogin.Add(embTab.tabela);
                    this.log.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".Add", embTab.tabela);
                    ExportarDocumento(embTab);
                }
                finally
                {
                    lock (Thread_KnLogin)
                    {
                        // RemoveAll drops every entry for the table; when the list becomes empty
                        // the level is cleared, which releases the wait loop for the next level.
                        Thread_KnLogin.RemoveAll(x => x == embTab.tabela);

                        if (Thread_KnLogin.Count == 0)
                            ordemexecucao_KnLogin = null;
                    }

                    this.log.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".Remove", embTab.tabela + "Contador " + Thread_KnLogin.Count.ToString() + "Ordem " + (ordemexecucao_KnLogin == null ? 0 : ordemexecucao_KnLogin).ToString());
                }
            }
            catch (Exception e)
            {
                // Failures in logging or list handling are recorded the same way as in
                // ExecutarProcedimento, since ExportarDocumento catches its own errors.
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);

                string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ThreadAuditoria", mensagem);
            }
        }

        /// <summary>
        /// Applies the audit sequences after the table's last exported one, up to the latest
        /// sequence in the table's audit control row.
        /// </summary>
        private void ExportarDocumento(embarque_tabela embTab)
        {
            try
            {
                string Mensagem = "";

                auditoriadetalhe_controleRepositorio _auditoriadetalhecontrole = new auditoriadetalhe_controleRepositorio(log.GravaLog);

                auditoriadetalhe_controle _controle = _auditoriadetalhecontrole.Find(embTab.tabela);

                // No control row for the table means auditing is not active for it, and only a
                // warning is logged.
                if (_controle == null)
                {
                    Mensagem = string.Format("Auditoria não está ativa para tabela: {0}.", embTab.tabela);
                    log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ExportarDocumento", Mensagem);
                    return;
                }

                // Nothing is pending when the control's latest sequence does not exceed the
                // table's last exported sequence.
                if (_controle.ultimasequencia <= embTab.ultimasequenciaauditoria)
                {
                    Mensagem = string.Format("Não existem registros para exportar para tabela: {0}.", embTab.tabela);
                    log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ExportarDocumento", Mensagem);
                    return;
                }

                // Example: with the last exported sequence at 10 and the control at 13, sequences
                // 11, 12 and 13 are processed in turn, each in its own transaction.
                for (long i = embTab.ultimasequenciaauditoria + 1; i <= _controle.ultimasequencia; i++)
                {
                    using (Transacao t = new Transacao(log.GravaLog))
                    {
                        t.Begin();

                        try
                        {
                            new fnc_shipment_verifica_condicaoFuncao(t.getContext()).Executar(i, embTab.tabela);

                            // Storing i as the table's last sequence after each step lets a later
                            // run start from the sequence after the last one stored.
                            new embarque_tabelaRepositorio(log.GravaLog).AtualizarSequenciaTabela(i, embTab.tabela);

                            t.Commit();
                        }
                        catch (Exception e)
                        {
                            // A failed sequence is rolled back and the method returns, so the
                            // remaining sequences wait for a later run.
                            t.Rollback();

                            string Message = e.Message == null ? "" : e.Message.ToString();
                            string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                            string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                            EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);

                            Mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                            log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExportarDocumento", Mensagem);

                            return;
                        }
                    }
                }

                _auditoriadetalhecontrole.Dispose();
            }
            catch (Exception e)
            {
                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);

                string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExportarDocumento", mensagem);
            }
        }

        /// <summary>
        /// Runs XML generation for each shipment in situacaoxml 2 or 6, one transaction per
        /// shipment.
        /// </summary>
        public void GeraDocumento()
        {
            embarque_shipmentRepositorio _shipment = new embarque_shipmentRepositorio(log.GravaLog);
            // The second OrderBy becomes the primary key, but LINQ sorting is stable, so the list
            // ends up ordered by situacaoxml and then by sequencia; for example (seq 5, sit 6),
            // (seq 3, sit 2), (seq 1, sit 6) become 3, 1, 5.
            List<embarque_shipment> _listaShipment = _shipment.Get(x => (x.situacaoxml == 2 || x.situacaoxml == 6)).ToList().OrderBy(x => x.sequencia).OrderBy(x => x.situacaoxml).ToList();

            foreach (embarque_shipment item in _listaShipment)
            {
                string Mensagem = "";
                using (Transacao t = new Transacao(log.GravaLog))
                {
                    try
                    {
                        t.Begin();
                        new fnc_shipment_geraxmlFuncao(t.getContext()).Executar(item.sequencia);
                        t.Commit();
                    }
                    catch (Exception e)
                    {
                        // The first failure rolls back that shipment and stops the loop, leaving
                        // later shipments for another call; the log entry names ExportarDocumento
                        // as its source.
                        t.Rollback();

                        string Message = e.Message == null ? "" : e.Message.ToString();
                        string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                        string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();

                        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);

                        Mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                        log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExportarDocumento", Mensagem);

                        return;
                    }
                }
            }
        }
    }
}

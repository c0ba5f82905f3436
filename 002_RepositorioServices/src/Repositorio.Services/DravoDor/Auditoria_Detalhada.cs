/*
 * Runs one pass of a detailed-audit service. ExecutarProcedimento opens a transaction, loads or
 * periodically reloads the service parameters, and records the last execution. When the system
 * version in aboutjetclass differs from the saved parameter, it refreshes the audit control table
 * structure and stores the new version. It then refreshes the audit schema of each control row
 * flagged as modified. If the current time passes the optional window check, it generates detail
 * audit for each active table, either inline or on one thread per table. ParametroSistema, its
 * load time and the thread list live on the instance, so they carry across passes.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Repositorio.Services.DravoDor
{
    public class Auditoria_Detalhada
    {

        /// <summary>
        /// Time of the last parameter load, compared against TempoPadraoParametrosRecarregar (in
        /// minutes) to decide when to reload.
        /// </summary>
        private DateTime dtHoraCarregamentoParametro;
        public Maintenance.DravoDor ParametroSistema;
        /// <summary>
        /// Threads started per table in earlier passes; finished ones are pruned before each
        /// generation pass, so a table gets a new thread only after its previous one has ended.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        private static string EventoWindowsLog = "DravoDor";
        private static string EventoWindowsFonte = "ServicoGerarAuditoriaDetalhada";

        public void ExecutarProcedimento()
        {
            try
            {
                using (Transacao cTransacao = new Transacao())
                {
                    LogIncluir plog = null;
                    // A failure while loading parameters is logged, and execution still continues
                    // to the audit steps below with whatever ParametroSistema holds.
                    try
                    {
                        plog = new LogIncluir(enuCodigoServico.DravoDor, EventoWindowsLog, EventoWindowsFonte, cTransacao.getContext(), false, false, false, false, false);
                        cTransacao.SetProcedureLog(plog.GravaLog);
                        #region Carregar Parametros do Serviço
                        // The first call builds the parameters from the database; later calls
                        // reload only once the interval has elapsed. For example, with an interval
                        // of 30 and a load at 10:00, a pass at 10:29 keeps the cached values,
                        // while one at 10:30 reloads them.
                        if (ParametroSistema == null)
                        {
                            ParametroSistema = new Maintenance.DravoDor(EventoWindowsLog, EventoWindowsFonte, cTransacao.getContext());
                            dtHoraCarregamentoParametro = DateTime.Now;
                        }
                        else
                        {
                            var culture = new CultureInfo("pt-BR");
                            if (DateTime.Now - dtHoraCarregamentoParametro >= new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                            {
                                ParametroSistema.CarregarParametros(cTransacao.getContext());
                                dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }

                        #endregion

                        (new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(cTransacao.getContext())).Executar(ParametroSistema.CodigoServico);

                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
                    }

                    using (var _repAuditoriaControle = new auditoriadetalhe_controleRepositorio(cTransacao.getContext()))
                    using (var _repAboutJectClass = new aboutjetclassRepositorio(cTransacao.getContext()))
                    {
                        // The version is assembled only when all three parts are non-empty; parts
                        // "5", "2" and "10" give "5.2.10".
                        aboutjetclass cVersao = _repAboutJectClass.GetAll().FirstOrDefault();
                        if (cVersao != null && !String.IsNullOrEmpty(cVersao.versaosistema) && !String.IsNullOrEmpty(cVersao.releasesistema) && !String.IsNullOrEmpty(cVersao.subreleasesistema))
                        {
                            string vVersao = cVersao.versaosistema + "." + cVersao.releasesistema + "." + cVersao.subreleasesistema;
                            // A different version triggers a structure refresh of the control
                            // table and then stores the new value in the parameter row, so the
                            // stored value matches the system version afterwards.
                            if (vVersao != ParametroSistema.VersaoDratevio)
                            {
                                _repAuditoriaControle.AtualizarEstruturaTabela();

                                //Atualiza a Versão
                                using (var _repGerenciamentoParametro = new gerenciamentoservico_parametroRepositorio(cTransacao.getContext()))
                                {
                                    var auditoriaversao = _repGerenciamentoParametro.Find(19, "VersaoDratevio");
                                    auditoriaversao.valorparametro = vVersao;
                                    _repGerenciamentoParametro.Atualizar(auditoriaversao);
                                    _repGerenciamentoParametro.SaveAll();
                                }
                            }
                        }


                        //Atualizar a tabela de auditoria
                        foreach (var tabela in _repAuditoriaControle.Get(x => x.modificado == true).OrderBy(x => x.tabela).ToList())
                        {
                            // Schema refresh for modified tables runs before the generation loop
                            // below, within the same transaction; each failure is logged inside
                            // AtualizarAuditoriaTabela, so the loop continues.
                            AtualizarAuditoriaTabela(tabela, cTransacao, plog);
                        }


                        //Valida se está dentro do horario especificado ao parametro para iniciar o processo de criação de auditoria detalhada
                        bool executar = true;
                        // Window check: today's date in pt-BR format plus horarioEspecifico, minus
                        // now, must lie between zero and one hour. With "14:00", a pass at 13:20
                        // gives 40 minutes and runs, while one at 14:05 gives minus 5 minutes and
                        // skips.
                        if (ParametroSistema.executarHorarioEspecifico)
                        {
                            var culture = new CultureInfo("pt-BR");
                            try
                            {
                                TimeSpan vDiferencaHorario = Convert.ToDateTime(DateTime.Now.ToString("dd/MM/yyyy", culture) + @" " + ParametroSistema.horarioEspecifico, culture) - DateTime.Now;
                                if (!(vDiferencaHorario >= new TimeSpan(0, 0, 0) && vDiferencaHorario <= new TimeSpan(1, 0, 0)))
                                    executar = false;
                            }
                            catch (Exception ex)
                            {
                                // A horarioEspecifico that fails to parse lands here, leaving
                                // executar true, so the pass still runs. The details go to the
                                // Windows event log.
                                string message = ex.Message == null ? "" : ex.Message.ToString();
                                string inerexception = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                string stacktrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                string conexaoutilizada = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
                                if (conexaoutilizada != null)
                                    conexaoutilizada = Regex.Replace(conexaoutilizada, @"(?i)(password|pwd)\s*=\s*[^;]*", "$1=***");
                                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", message, inerexception, stacktrace, conexaoutilizada), System.Diagnostics.EventLogEntryType.Error);
                            }
                        }

                        // Threads that have ended are removed first, so their tables can be
                        // started again in this pass.
                        if (executar)
                        {
                            //Criar as Auditorias detalhadas
                            ControleExecucaoThread.RemoveAll(x => x.thrd != null && !x.thrd.IsAlive);
                            foreach (var tabela in _repAuditoriaControle.Get(x => x.ativo == true).OrderBy(x => x.tabela).ToList())
                            {
                                if (ParametroSistema.ProcessoSimultaneoDeRegistro)
                                {
                                    // Threads are keyed by "schema.table"; a table whose thread is
                                    // still listed is skipped in this pass.
                                    if ((from x in ControleExecucaoThread where x.processo == "AUDITORIA" && x.controle == tabela.schematabela + "." + tabela.tabela select x).FirstOrDefault() == null)
                                    {
                                        ControleEmissao cExecuta = new ControleEmissao();
                                        cExecuta.processo = "AUDITORIA";
                                        cExecuta.controle = tabela.schematabela + "." + tabela.tabela;
                                        cExecuta.dtexecucao = DateTime.Now;
                                        // The foreach variable is scoped per iteration in C# 5 and
                                        // later, so each thread captures its own table.
                                        cExecuta.thrd = new Thread(delegate () { ThreadAuditoria(tabela); });
                                        cExecuta.thrd.Start();
                                        ControleExecucaoThread.Add(cExecuta);
                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", cExecuta.processo, cExecuta.controle, null, null, null, null, null, null, null, null, "ADICIONADO", null);
                                    }
                                }
                                else
                                {
                                    // Without simultaneous processing, tables are processed one
                                    // after another on this thread, inside the pass's transaction.
                                    GerarAuditoriaDetalhe(tabela, cTransacao, plog);
                                }

                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure escaping the pass is written to the Windows event log instead of
                // reaching the caller.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Runs on a worker thread with its own transaction and logger, so it shares no context
        /// with the pass that started it.
        /// </summary>
        private void ThreadAuditoria(auditoriadetalhe_controle tabela)
        {
            try
            {
                using (Transacao cTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.DravoDor, EventoWindowsLog, EventoWindowsFonte, cTransacao.getContext(), false, false, false, false, false);
                    cTransacao.SetProcedureLog(plog.GravaLog);
                    GerarAuditoriaDetalhe(tabela, cTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        public void AtualizarAuditoriaTabela(auditoriadetalhe_controle tabela, Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // The database function reports erro and mensagem. An error is logged as a
                // warning, otherwise as debug; exceptions are logged as errors and swallowed, so
                // one table does not stop the others.
                var update = (new fnc_atualizar_esquema_auditoriaFuncao(pTransacao.getContext())).Executar(tabela.tabela, tabela.schematabela);
                if (update.erro)
                {
                    var mensagem = update.mensagem;
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".AtualizarAuditoriaTabela", mensagem);
                }
                else
                {
                    var mensagem = update.mensagem;
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".AtualizarAuditoriaTabela", mensagem);
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".AtualizarAuditoriaTabela", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        public void GerarAuditoriaDetalhe(auditoriadetalhe_controle tabela, Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                var _fncAuditoria = new fnc_autoria_detalheFuncao(pTransacao.getContext());
                // Processing starts at sequence 1, or at ultimasequencia when that is non-zero.
                long vValor = 1;
                if (tabela.ultimasequencia != 0) vValor = tabela.ultimasequencia;
                
                // Each call processes from vValor and returns proximasequencia; the loop ends when
                // that is zero or negative. For example, starting at 500, a call returning 800 and
                // then one returning 0 makes two calls and stops. An empty result makes dados
                // null, and the resulting exception ends the loop through the catch.
                while (vValor > 0)
                {
                    var dados = _fncAuditoria.Executar(vValor, tabela.tabela, true, ParametroSistema.excluirRegistroAuditoriaCopia, ParametroSistema.GravarComandoSQLOrigem, tabela.schematabela).FirstOrDefault();
                    vValor = dados.proximasequencia;
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".GerarAuditoriaDetalhe", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }

        }

        /// <summary>
        /// Record of a started thread: processo is the "AUDITORIA" label, controle is the
        /// "schema.table" key used for duplicate checks, and dtexecucao is the start time.
        /// </summary>
        class ControleEmissao
        {
            public String processo { get; set; }
            public String controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public Thread thrd { get; set; }
        }

    }
}

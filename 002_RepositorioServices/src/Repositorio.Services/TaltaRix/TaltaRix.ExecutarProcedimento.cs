/*
 * Runs one scheduling pass of the TaltaRix service and the user-control worker it can start.
 * Inside one Transacao, a pass loads ParametroSistema on first use and reloads it on a timer,
 * records the service's latest run, and reads a base URL from the first aboutjetclass record. It
 * then prunes finished entries from ControleExecucaoThread through RemoveThreadLista. Each enabled
 * job whose processo/controle pair is not listed gets a new Thread and a new entry, so a job is
 * not started again while its previous entry remains. The user-control worker loops on its own
 * schedule, reading settings from appSettings and the shared ParametroSistema until bNonStop or
 * its flag turns off. Exceptions are caught and logged, either to the service log or to the
 * Windows event log.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Threading;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Local time of the last load or reload of ParametroSistema, compared with the reload
        /// interval on every pass after the first.
        /// </summary>
        private DateTime dtHoraCarregamentoParametro;
        private int horaLimiteEmails;
        private int qtdEmailsEnviadosHora;
        /// <summary>
        /// Base URL read from urlwsimpressao of the first aboutjetclass record, stored with a
        /// trailing "/" when non-empty; a null or empty value is kept as read.
        /// </summary>
        private string cUrlSolreZo;
        /// <summary>
        /// Settings instance shared by the pass and the worker threads; it is created on the first
        /// pass and afterwards refreshed by calling CarregarParametros on this same object, so
        /// workers reading its flags, such as ProcessarControleUsuario, use whatever the latest
        /// pass loaded.
        /// </summary>
        public Repositorio.Services.Maintenance.TaltaRix ParametroSistema;

        /// <summary>
        /// Performs one pass: refreshes settings and the base URL, prunes dead worker entries, then
        /// starts each enabled job that has no entry yet; any exception is caught and logged, never
        /// propagated to the caller.
        /// </summary>
        public void ExecutarProcedimento()
        {
            try
            {
                // Settings loading, the last-execution update and the URL read all go through this
                // single transaction's context, and the same LogIncluir records every job start in
                // this pass.
                using (var transacao = new Transacao())
                {
                    LogIncluir plog = null;
                    try
                    {
                        plog = new LogIncluir(enuCodigoServico.TaltaRix, TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, transacao.getContext());
                        // The transaction receives plog.GravaLog as its procedure log, so it must
                        // be set right after the log is created and before any work runs through
                        // the transaction.
                        transacao.SetProcedureLog(plog.GravaLog);
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimento");
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimento_Transacao");

                        // Only the first pass constructs the settings from the database; later
                        // passes keep the instance and only reload it when the interval below has
                        // elapsed.
                        if (ParametroSistema == null)
                        {
                            ParametroSistema = new Repositorio.Services.Maintenance.TaltaRix(TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, transacao.getContext());
                            this.dtHoraCarregamentoParametro = DateTime.Now;
                        }   
                        else
                        {
                            CultureInfo culture = new CultureInfo("pt-BR");
                            // Example: with TempoPadraoParametrosRecarregar = 10 and a load at
                            // 08:00:00, a pass at 08:09:59 keeps the settings and a pass at
                            // 08:10:00 reloads and resets the timestamp; a value of 0 makes every
                            // pass reload, since any elapsed time is >= zero.
                            if ((DateTime.Now - this.dtHoraCarregamentoParametro) >=
                                new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                            {
                                ParametroSistema.CarregarParametros(transacao.getContext());
                                this.dtHoraCarregamentoParametro = DateTime.Now;
                            }
                        }
                        plog.GravarLog(enuTipoLog.Debug, ParametroSistema.ToString() + ".ExecutarProcedimento_ParametroSistema");
                        // Records this pass as the service's latest execution, passing
                        // CodigoServico from the freshly loaded or reused settings, within the
                        // same transaction.
                        new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(transacao.getContext()).Executar(ParametroSistema.CodigoServico);

                        #region "Carrega Parametros"
                        using (var repAbout = new aboutjetclassRepositorio(transacao.getContext()))
                        {
                            // Only the first record returned is consulted; its urlwsimpressao
                            // field becomes the base URL for this pass.
                            var objAbout = repAbout.GetAll().FirstOrDefault();
                            cUrlSolreZo = objAbout.urlwsimpressao;
                            if (!string.IsNullOrEmpty(cUrlSolreZo))
                            {
                                // Compares the last character so the URL always ends in "/":
                                // "srv/imp" becomes "srv/imp/" and "srv/imp/" is left unchanged.
                                // The empty check above is required, because Substring on an empty
                                // string with start -1 would throw.
                                if (cUrlSolreZo.Substring(cUrlSolreZo.Length - 1, 1) != "/")
                                {
                                    cUrlSolreZo = cUrlSolreZo + "/";
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception x)
                    {
                        // A failure in settings, last-execution or URL loading is logged as an
                        // error, and the pass still continues to pruning and job start-up with
                        // whatever ParametroSistema state exists.
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento_ErroCarregarParametros", x, true , EventoWindowsLog, EventoWindowsFonte);
                    }
                    
                    // Pruning runs before any start, so entries of threads that have ended are
                    // removed first and the checks below can restart those jobs in this same pass.
                    this.RemoveThreadLista(plog);

                    #region "Processar Controle Usuario"
                    if (ParametroSistema.ProcessarControleUsuario)
                    {
                        // A job is identified by its processo and controle pair; no new thread is
                        // created for the pair while an entry with it is listed, and the entry is
                        // removed only once RemoveThreadLista finds its thread no longer alive.
                        if (this.ControleExecucaoThread.Where(x => x.processo == "CONTROLEUSUARIO" && x.controle == "CONTROLEUSUARIO").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoControleUsuario = new ControleEmissao();
                            ControleExecucaoControleUsuario.processo = "CONTROLEUSUARIO";
                            ControleExecucaoControleUsuario.controle = "CONTROLEUSUARIO";
                            ControleExecucaoControleUsuario.dtexecucao = DateTime.Now;
                            // Each job runs on its own Thread, and its worker method decides how
                            // long it keeps running; this pass does not wait for it.
                            ControleExecucaoControleUsuario.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarControleUsuario();
                            });
                            // The thread is started before its entry is added, and the entry keeps
                            // the Thread object so RemoveThreadLista can later test IsAlive, join
                            // it or abort it.
                            ControleExecucaoControleUsuario.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoControleUsuario);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoControleUsuario.processo, ControleExecucaoControleUsuario.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Processar Exportacao Arquivo"
                    if (ParametroSistema.ProcessarExportacaoArquivo)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "EXPORTACAO" && x.controle == "EXPORTACAO").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoExportacaoArquivo = new ControleEmissao();
                            ControleExecucaoExportacaoArquivo.processo = "EXPORTACAO";
                            ControleExecucaoExportacaoArquivo.controle = "EXPORTACAO";
                            ControleExecucaoExportacaoArquivo.dtexecucao = DateTime.Now;
                            ControleExecucaoExportacaoArquivo.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarExportacao();
                            });
                            ControleExecucaoExportacaoArquivo.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoExportacaoArquivo);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoExportacaoArquivo.processo, ControleExecucaoExportacaoArquivo.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Processar Exportacao Documento"
                    if (ParametroSistema.ProcessarExportacaoDocumento)
                    {
                        // Three jobs share processo EXPORTACAODOCUMENTO and differ only by
                        // controle (AGENDAMENTOS, PREEXPORTACAOARQUIVO, GERACAOEMAILOCORRENCIA),
                        // so both fields must match in the duplicate check; matching processo
                        // alone would let one of them block the other two.
                        if (this.ControleExecucaoThread.Where(x => x.processo == "EXPORTACAODOCUMENTO" && x.controle == "AGENDAMENTOS").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoExportacaoDocumento = new ControleEmissao();
                            ControleExecucaoExportacaoDocumento.processo = "EXPORTACAODOCUMENTO";
                            ControleExecucaoExportacaoDocumento.controle = "AGENDAMENTOS";
                            ControleExecucaoExportacaoDocumento.dtexecucao = DateTime.Now;
                            ControleExecucaoExportacaoDocumento.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarExportacaoDocumento();
                            });
                            ControleExecucaoExportacaoDocumento.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoExportacaoDocumento);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoExportacaoDocumento.processo, ControleExecucaoExportacaoDocumento.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Pre Exportacao Arquivo"
                    if (ParametroSistema.ProcessarPreExportacaoArquivo)
                    {
                        // Same duplicate rule as above: PREEXPORTACAOARQUIVO is a separate entry
                        // under processo EXPORTACAODOCUMENTO and runs alongside AGENDAMENTOS.
                        if (this.ControleExecucaoThread.Where(x => x.processo == "EXPORTACAODOCUMENTO" && x.controle == "PREEXPORTACAOARQUIVO").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoPreExportacao = new ControleEmissao();
                            ControleExecucaoPreExportacao.processo = "EXPORTACAODOCUMENTO";
                            ControleExecucaoPreExportacao.controle = "PREEXPORTACAOARQUIVO";
                            ControleExecucaoPreExportacao.dtexecucao = DateTime.Now;
                            ControleExecucaoPreExportacao.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarPreExportacaoArquivo();
                            });
                            ControleExecucaoPreExportacao.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoPreExportacao);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoPreExportacao.processo, ControleExecucaoPreExportacao.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Processar Geracao de Email da Ocorrencia"
                    if (ParametroSistema.ProcessarGeracaoEmailOcorrencia)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "EXPORTACAODOCUMENTO" && x.controle == "GERACAOEMAILOCORRENCIA").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoGeracaoEmailOcorrencia = new ControleEmissao();
                            ControleExecucaoGeracaoEmailOcorrencia.processo = "EXPORTACAODOCUMENTO";
                            ControleExecucaoGeracaoEmailOcorrencia.controle = "GERACAOEMAILOCORRENCIA";
                            ControleExecucaoGeracaoEmailOcorrencia.dtexecucao = DateTime.Now;
                            ControleExecucaoGeracaoEmailOcorrencia.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarGeracaoEmailOcorrencia();
                            });
                            ControleExecucaoGeracaoEmailOcorrencia.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoGeracaoEmailOcorrencia);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoGeracaoEmailOcorrencia.processo, ControleExecucaoGeracaoEmailOcorrencia.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Processar Remover Arquivos Antigos do Server"
                    if (ParametroSistema.ProcessarRemoverArquivosAntigos)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "REMOVERARQUIVOANTIGOS" && x.controle == "REMOVERARQUIVOANTIGOS").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoRemoverArquivoAntigos = new ControleEmissao();
                            ControleExecucaoRemoverArquivoAntigos.processo = "REMOVERARQUIVOANTIGOS";
                            ControleExecucaoRemoverArquivoAntigos.controle = "REMOVERARQUIVOANTIGOS";
                            ControleExecucaoRemoverArquivoAntigos.dtexecucao = DateTime.Now;
                            ControleExecucaoRemoverArquivoAntigos.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoRemoverArquivoAntigo();
                            });
                            ControleExecucaoRemoverArquivoAntigos.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoRemoverArquivoAntigos);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoRemoverArquivoAntigos.processo, ControleExecucaoRemoverArquivoAntigos.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    #region "Leitura posição do veículo enviado pelo cadastro de integração"
                    if (ParametroSistema.ProcessarEnvioPosicaoVeiculoCadastroIntegracao)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "ENVIOPOSICAOVEICULO" && x.controle == "ENVIOPOSICAOVEICULO").FirstOrDefault() == null) 
                        {
                            ControleEmissao ControleExecucaoEnvioPosicaoVeiculo = new ControleEmissao();
                            ControleExecucaoEnvioPosicaoVeiculo.processo = "ENVIOPOSICAOVEICULO";
                            ControleExecucaoEnvioPosicaoVeiculo.controle = "ENVIOPOSICAOVEICULO";
                            ControleExecucaoEnvioPosicaoVeiculo.dtexecucao = DateTime.Now;
                            ControleExecucaoEnvioPosicaoVeiculo.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoEnvioPosicaoVeiculo();
                            });
                            ControleExecucaoEnvioPosicaoVeiculo.thrd.Start();
                            ControleExecucaoThread.Add(ControleExecucaoEnvioPosicaoVeiculo);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoEnvioPosicaoVeiculo.processo, ControleExecucaoEnvioPosicaoVeiculo.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion
                    
                    // Unlike the flag-guarded jobs, PROCESSARQUERY has no ParametroSistema switch
                    // here, so it is started on every pass in which no entry for it is listed.
                    if (this.ControleExecucaoThread.Where(x => x.processo == "PROCESSARQUERY" && x.controle == "PROCESSARQUERY").FirstOrDefault() == null)
                    {
                        ControleEmissao ControleExecucaoProcessarQuery = new ControleEmissao();
                        ControleExecucaoProcessarQuery.processo = "PROCESSARQUERY";
                        ControleExecucaoProcessarQuery.controle = "PROCESSARQUERY";
                        ControleExecucaoProcessarQuery.dtexecucao = DateTime.Now;
                        ControleExecucaoProcessarQuery.thrd = new Thread(delegate ()
                        {
                            ExecutarProcedimentoProcessarQuery();
                        });
                        ControleExecucaoProcessarQuery.thrd.Start();
                        this.ControleExecucaoThread.Add(ControleExecucaoProcessarQuery);
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoProcessarQuery.processo, ControleExecucaoProcessarQuery.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                    }

                    #region "Processar Verificar Licença"
                    // PROCESSARVERIFICARLICENCA is also started without any settings flag,
                    // whenever no entry for the pair is listed.
                    if (this.ControleExecucaoThread.Where(x => x.processo == "PROCESSARVERIFICARLICENCA" && x.controle == "PROCESSARVERIFICARLICENCA").FirstOrDefault() == null)
                    {
                        ControleEmissao ControleExecucaoProcessarVerificarLicenca = new ControleEmissao();
                        ControleExecucaoProcessarVerificarLicenca.processo = "PROCESSARVERIFICARLICENCA";
                        ControleExecucaoProcessarVerificarLicenca.controle = "PROCESSARVERIFICARLICENCA";
                        ControleExecucaoProcessarVerificarLicenca.dtexecucao = DateTime.Now;
                        ControleExecucaoProcessarVerificarLicenca.thrd = new Thread(delegate ()
                        {
                            ExecutarProcedimentoProcessarVerificarLicenca();
                        });
                        ControleExecucaoProcessarVerificarLicenca.thrd.Start();
                        this.ControleExecucaoThread.Add(ControleExecucaoProcessarVerificarLicenca);
                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoProcessarVerificarLicenca.processo, ControleExecucaoProcessarVerificarLicenca.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                    }
                    #endregion
                    #region "Processar Integracao Logins Latromi"
                    // Guarded by ProcessarLatromiLogins; turning the flag off stops new starts on
                    // later passes but does not stop a thread already running.
                    if (ParametroSistema.ProcessarLatromiLogins)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "PROCESSARLATROMILOGINS" && x.controle == "PROCESSARLATROMILOGINS").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoProcessarLatromiLogins = new ControleEmissao();
                            ControleExecucaoProcessarLatromiLogins.processo = "PROCESSARLATROMILOGINS";
                            ControleExecucaoProcessarLatromiLogins.controle = "PROCESSARLATROMILOGINS";
                            ControleExecucaoProcessarLatromiLogins.dtexecucao = DateTime.Now;
                            ControleExecucaoProcessarLatromiLogins.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarLatromiLogins();
                            });
                            ControleExecucaoProcessarLatromiLogins.thrd.Start();
                            this.ControleExecucaoThread.Add(ControleExecucaoProcessarLatromiLogins);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoProcessarLatromiLogins.processo, ControleExecucaoProcessarLatromiLogins.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region "4. Processar integração cadastro Globus"
                    if (ParametroSistema.ProcessarIntegrarCadastroGlobus)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "PROCESSARINTEGRARCADASTROGLOBUS" && x.controle == "PROCESSARINTEGRARCADASTROGLOBUS").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoProcessarIntegrarCadastroGlobus = new ControleEmissao();
                            ControleExecucaoProcessarIntegrarCadastroGlobus.processo = "PROCESSARINTEGRARCADASTROGLOBUS";
                            ControleExecucaoProcessarIntegrarCadastroGlobus.controle = "PROCESSARINTEGRARCADASTROGLOBUS";
                            ControleExecucaoProcessarIntegrarCadastroGlobus.dtexecucao = DateTime.Now;
                            ControleExecucaoProcessarIntegrarCadastroGlobus.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarIntegrarCadastroGlobus();
                            });
                            ControleExecucaoProcessarIntegrarCadastroGlobus.thrd.Start();
                            this.ControleExecucaoThread.Add(ControleExecucaoProcessarIntegrarCadastroGlobus);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoProcessarIntegrarCadastroGlobus.processo, ControleExecucaoProcessarIntegrarCadastroGlobus.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region "5. Processar integração envio viagem"
                    if (ParametroSistema.ProcessarIntegrarEnvioViagem)
                    {
                        if (this.ControleExecucaoThread.Where(x => x.processo == "PROCESSARINTEGRARENVIOVIAGEM" && x.controle == "PROCESSARINTEGRARENVIOVIAGEM").FirstOrDefault() == null)
                        {
                            ControleEmissao ControleExecucaoProcessarIntegrarEnvioViagem = new ControleEmissao();
                            ControleExecucaoProcessarIntegrarEnvioViagem.processo = "PROCESSARINTEGRARENVIOVIAGEM";
                            ControleExecucaoProcessarIntegrarEnvioViagem.controle = "PROCESSARINTEGRARENVIOVIAGEM";
                            ControleExecucaoProcessarIntegrarEnvioViagem.dtexecucao = DateTime.Now;
                            ControleExecucaoProcessarIntegrarEnvioViagem.thrd = new Thread(delegate ()
                            {
                                ExecutarProcedimentoProcessarIntegrarEnvioViagem();
                            });
                            ControleExecucaoProcessarIntegrarEnvioViagem.thrd.Start();
                            this.ControleExecucaoThread.Add(ControleExecucaoProcessarIntegrarEnvioViagem);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", ControleExecucaoProcessarIntegrarEnvioViagem.processo, ControleExecucaoProcessarIntegrarEnvioViagem.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                }
            }
            catch (Exception x)
            {
                // plog is scoped to the using block and not visible here, so errors that escape
                // it, including those from job start-up, are written to the Windows event log
                // instead.
                EventoWindows.GravarEvento(TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, null, EventLogEntryType.Error, x);
            }
        }

        /// <summary>
        /// Drops entries of threads that have ended, logging each removal when a log is given.
        /// While bNonStop is false it also stops every live worker, aborting sleeping ones and
        /// waiting for the rest, so the list is emptied during shutdown.
        /// </summary>
        public void RemoveThreadLista(LogIncluir plog)
        {
            try
            {
                // Loops over a ToList copy because entries are removed from ControleExecucaoThread
                // inside the loop, which would otherwise invalidate the enumeration.
                foreach (ControleEmissao CEmissao in this.ControleExecucaoThread.ToList())
                {
                    // A thread that has ended is removed whatever bNonStop is; live threads stay
                    // listed while bNonStop is true.
                    if (!CEmissao.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", CEmissao.processo, CEmissao.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        this.ControleExecucaoThread.Remove(CEmissao);
                    }
                    else if (!bNonStop)
                    {
                        // A worker in WaitSleepJoin, such as the user-control loop inside
                        // Thread.Sleep between cycles, is aborted instead of joined, because a
                        // Join would block for the rest of its sleep; otherwise Join blocks this
                        // caller until the worker finishes.
                        if (CEmissao.thrd.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        {
                            CEmissao.thrd.Abort();
                        }
                        else
                        {
                            CEmissao.thrd.Join();
                        }
                        this.ControleExecucaoThread.Remove(CEmissao);
                    }
                }
            }
            catch (Exception x)
            {
                if (plog != null)
                {
                    // Errors during pruning are logged only when a log exists; with a null plog
                    // they are silently dropped and the remaining entries are not checked in this
                    // call.
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, x, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Builds an interval from a count and a unit selector: pTipoIntervalo 1 means minutes, any
        /// other value means seconds. Example: (5, 1) gives 5 minutes and (5, 2) gives 5 seconds.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int pTempoMinuto, int pTipoIntervalo)
        {
            TimeSpan Time = new TimeSpan();
            try
            {
                // Only the exact value 1 selects minutes; 0, 2 or any other number falls to
                // seconds.
                if (pTipoIntervalo == 1)
                {
                    Time = new TimeSpan(0, pTempoMinuto, 0);
                }
                else
                {
                    Time = new TimeSpan(0, 0, pTempoMinuto);
                }
            }
            catch (Exception e)
            {
                string _ExERROR = (e.Message == null) ? "" : e.Message.ToString();
                string _EXINNER = (e.InnerException == null) ? "" : e.InnerException.ToString();
                string _EXSTACK = (e.StackTrace == null) ? "" : e.StackTrace.ToString();
                EventoWindows.GravarEvento(TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", _ExERROR, _EXINNER, _EXSTACK), EventLogEntryType.Error, null);
            }
            // If construction threw, the error has been written to the event log and the zero
            // TimeSpan from initialisation is returned.
            return Time;
        }

        /// <summary>
        /// Worker for the CONTROLEUSUARIO entry: once per cycle, calls ProcessarControleUsuario for
        /// every configured user under a fresh transaction and log, then sleeps. It ends when
        /// bNonStop clears, when the settings flag turns off, or when an exception escapes, after
        /// which its entry is pruned and a later pass can restart it.
        /// </summary>
        public void ExecutarProcedimentoProcessarControleUsuario()
        {
            try
            {
                // Defaults used when the appSettings keys are missing or not integers: a 1-minute
                // wait between cycles and 3 passed as pTempoQuery to each user's processing.
                int pTempoDefault = 1;
                int pTempoQuery = 3;

                List<string> users = new List<string>();
                // Without the usercontrol key the list stays empty and the loop below never runs,
                // so the thread ends at once.
                if (ConfigurationManager.AppSettings.AllKeys.Contains("usercontrol"))
                {
                    // Entries are split on commas without trimming: "ana,bia" yields two users,
                    // "ana, bia" yields "bia" with a leading space, "ana,,bia" adds an empty
                    // entry, and a repeated name is processed twice per cycle.
                    users = ConfigurationManager.AppSettings.Get("usercontrol").ToString().Split(',').ToList();
                }
                if (ConfigurationManager.AppSettings.AllKeys.Contains("usercontrol_tempopadrao"))
                {
                    // An unparsable value keeps the default, so "abc" leaves the wait at 1 minute
                    // while "5" sets it to 5.
                    pTempoDefault = ConverterParaInt(ConfigurationManager.AppSettings.Get("usercontrol_tempopadrao").ToString(), pTempoDefault);
                }
                if (ConfigurationManager.AppSettings.AllKeys.Contains("usercontrol_tempoquery"))
                {
                    pTempoQuery = ConverterParaInt(ConfigurationManager.AppSettings.Get("usercontrol_tempoquery").ToString(), pTempoQuery);
                }

                // A wait below 1 minute, for example a configured 0 or -2, keeps the loop from
                // running at all, as does an empty user list or a cleared bNonStop.
                while (bNonStop && users.Count() > 0 && pTempoDefault >= 1)
                {
                    // Each cycle opens its own transaction and log. The sleep below happens inside
                    // this block, so the transaction is disposed only after the wait ends.
                    using (var transacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.TaltaRix, TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, transacao.getContext());
                        transacao.SetProcedureLog(plog.GravaLog);

                        // Users are processed one after another in configured order, all sharing
                        // this cycle's transaction and log.
                        foreach (var item in users)
                        {
                            this.ProcessarControleUsuario(transacao, item, pTempoQuery, plog);
                        }

                        // The flag is read from the shared ParametroSistema, which later passes
                        // may reload; when it turns off, the loop ends after the current cycle's
                        // users have been processed and without sleeping.
                        if (!ParametroSistema.ProcessarControleUsuario)
                        {
                            break;
                        }

                        // bNonStop is checked again so that a stop requested during processing
                        // skips the wait; a stop that arrives during the sleep is handled by
                        // RemoveThreadLista, which aborts this thread because it is in
                        // WaitSleepJoin.
                        if (bNonStop)
                        {
                            // The wait starts after processing ends, so with pTempoDefault = 1 and
                            // processing that takes 20 seconds, cycles begin about 80 seconds
                            // apart.
                            Thread.Sleep(new TimeSpan(0, pTempoDefault, 0));
                        }
                        
                    }
                }
                
            }
            catch (Exception excp)
            {
                // Any exception ends this worker; its thread then stops being alive, the next pass
                // prunes the entry, and the job is started again if ProcessarControleUsuario is
                // still on.
                EventoWindows.GravarEvento(TaltaRix.EventoWindowsLog, TaltaRix.EventoWindowsFonte, null, EventLogEntryType.Error, excp);
            }
        }

        /// <summary>
        /// Parses an integer with int.TryParse, falling back to a default on failure: "15" gives
        /// 15, while "", "abc", "3.5" or null give valorDefault.
        /// </summary>
        private static int ConverterParaInt(string texto, int valorDefault)
        {
            int i = 0;
            bool sucesso = int.TryParse(texto, out i);
            if (sucesso)
            {
                return i;
            }
            return valorDefault;
        }
    }
}

/*
 * Runs one pass of an automatic EDI and report job. It first runs a database function that
 * generates the EDI log schedule, then runs due WMS rotating-inventory schedules, then handles
 * each programmed ediautomatico_log row as an import or an export, and finally resends files that
 * still have a stored digital copy. An export renders a report through the WebRPT web service and
 * writes it to disk, and also to arquivodigital when that is enabled. It then queues the file as
 * an e-mail and/or uploads it by FTP, recording each channel's outcome on the log row. The shared
 * log and ParametroSistema fields carry logging and configuration through every step. Each stage
 * catches its own exceptions and writes them to the Windows event log, with a masked connection
 * string, and to the internal log, so one failing row does not stop the loop.
 */
using System;
using System.Timers;
using Repositorio.Services.Maintenance;
using Repositorio.Entidades.Repositorios;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.DAL.Contexto;
using Repositorio.Util;
using Repositorio.DAL.Repositorios;
using System.IO;
using Repositorio.DAL.Funcoes;
using System.Security.AccessControl;
using Repositorio.Services.WS.AvaWebRPT;
using System.Text.RegularExpressions;
using Repositorio.Entidades;
using System.Net.Mail;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Configuration;
using Repositorio.Services.AvaProc;
using DrateVio.Helpers;

namespace Repositorio.Services.MelbeLixAutomatico
{
    public partial class MelbeLixAutomatico
    {
        /// <summary>
        /// FORMATO evento Windows

        static string EventoWindowsLog = "MelbeLixAutomatico";
        /// <summary>
        /// Event-log name and source, also handed to ParametroSistema and LogIncluir, so
        /// configuration, internal logging and every GravarEvento call in this class share one
        /// event source.
        /// </summary>
        static string EventoWindowsFonte = "ServicoImportacaoExportacaoEDI";
        /// <summary>
        /// Configuration read throughout the run. AvaWebRPT_Url and CaminhoSistema locate the
        /// report service and report files, and CaminhoBase is the fallback output folder.
        /// EmailRetorno is the fallback reply address, and TipoArquivoDigital decides whether
        /// generated files are also kept in the database for resending.
        /// </summary>
        public Repositorio.Services.Maintenance.MelbeLixAutomatico ParametroSistema = new Repositorio.Services.Maintenance.MelbeLixAutomatico(EventoWindowsLog, EventoWindowsFonte);

        /// <summary>
        /// Internal logger. Its GravaLog member is passed into every repository and
        /// database-function constructor, and GravarLog records Debug and Error entries tagged with
        /// this.ToString() plus the method name.
        /// </summary>
        LogIncluir log = new LogIncluir(enuCodigoServico.MelbeLixAutomatico, EventoWindowsLog, EventoWindowsFonte);
        /// </summary>

        //conexao para o log, sem a senha
        private static string ConexaoSemSenha()
        {
            // Reads the ConnDB entry from the application configuration; event-log entries in this
            // class carry the masked value returned here rather than the raw string.
            string cConexao = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
            // Hides the value of any password or pwd key, case-insensitively, up to the next
            // semicolon, keeping the key as written. For example, Server=db1;Pwd = abc;Database=x
            // becomes Server=db1;Pwd=****;Database=x.
            return Regex.Replace(cConexao, @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// EXECUTAR EVENTO
        /// </summary>
        public void ExecutarProcedimento()
        {
            // Only failures not caught further down reach this handler, such as template creation,
            // the schedule-generating function or reading the programmed rows. WMS processing,
            // per-row processing and pending resends each catch their own exceptions, so an error
            // in one row leaves the loop running.
            try
            {
                TemplateHTML pTemplateHtml = null;
                // One template instance is built per run and passed down to every export and
                // resend, where EnviarEmail uses it for the body when the EDI record has its own
                // subject.
                pTemplateHtml = new TemplateHTML((int)enuTipoDocumento.BoletimViagemAutomatico, 1);
                //Gerar programacao dos logs do EDI automatico
                Repositorio.DAL.Funcoes.fnc_ediautomatico_log_gerarFuncao ediautomatico_log_gerarFuncao = new Repositorio.DAL.Funcoes.fnc_ediautomatico_log_gerarFuncao(log.GravaLog);
                // Runs before the programmed rows are fetched below, so rows it writes to
                // ediautomatico_log can be processed in this same run.
                ediautomatico_log_gerarFuncao.Executar();

                //Processar WMS             
                ProcessarWMS();

                //recebe uma lista de programação de logs a ser processado
                foreach (Repositorio.Entidades.Repositorios.ediautomatico_log ediautlog in new ediautomatico_logRepositorio(log.GravaLog).BuscarProgramacao())
                {
                    //Executar Procedimento de Exportação/Importação                    
                    ProcedimentoExportarImportar(ediautlog, pTemplateHtml);
                }

                //reprocessar arquivos nao enviados por ftp/email
                ProcessarEnviosPendentes(pTemplateHtml);
            }
            catch (Exception ex)
            {
                // Null-safe extraction of the three parts reported. The event-log text below adds
                // the masked connection string, and the internal log entry leaves it out.
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error, null);

                string cErro = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                // The source tag is this.ToString() plus the method name, so entries from each
                // method can be told apart in the internal log.
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento", cErro);
            }
        }

        // busca os inventario agendados do wms e executa
        private void ProcessarWMS()
        {
            // A single try wraps the whole loop, so an exception from one schedule skips the
            // remaining schedules until the next run.
            try
            {
                // The repository is disposed by the using block even when the loop throws.
                using (var cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio = new cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio(log.GravaLog))
                {
                    fnc_wms_gera_inventariorotativoFuncao fnc_wms_gera_inventariorotativoFuncao = new fnc_wms_gera_inventariorotativoFuncao(log.GravaLog);
                    // Selects schedules whose time has arrived, with no processing date and
                    // gerarinventario equal to 1, and runs them in ascending dthoraagendamento
                    // order.
                    foreach (Repositorio.Entidades.Repositorios.cadastro_vinculo_wms_programacaoinventariorotativo_agendamento cadastro_vinculo_wms_programacaoinventariorotativo_agendamento in cadastro_vinculo_wms_programacaoinventariorotativo_agendamentoRepositorio.Get(x => x.dthoraagendamento <= DateTime.Now && x.dtprocessamento == null && x.gerarinventario == 1).OrderBy(x => x.dthoraagendamento))
                    {
                        // Passes the schedule's full key (grupo, empresa, filial, unidade,
                        // cnpjcpfcodigo, vinculo and the three sequence fields) to the inventory
                        // function. Nothing in this method sets dtprocessamento.
                        fnc_wms_gera_inventariorotativoFuncao.Executar(cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.grupo,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.empresa,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.filial,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.unidade,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.cnpjcpfcodigo,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.vinculo,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.diferenciadorsequencia,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.sequencia,
                                                                                                                       cadastro_vinculo_wms_programacaoinventariorotativo_agendamento.sequenciaagendamento,
                                                                                                                       (short)1);
                    }
                }
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarWMS", cErro);
            }
        }

        /// <summary>
        /// Claims one programmed log row and routes it by the EDI record's tipo. The ediautlog
        /// object returned by BuscarProgramacao is passed on unchanged, while a fresh copy is
        /// reloaded to test and set the in-progress marker.
        /// </summary>
        private void ProcedimentoExportarImportar(Repositorio.Entidades.Repositorios.ediautomatico_log ediautlog, TemplateHTML pTemplateHtml)
        {
            // Created outside the try so the finally block can dispose it on every path.
            ediautomatico_logRepositorio repositorioLog = new ediautomatico_logRepositorio(log.GravaLog);
            try
            {
                // Loads the EDI definition by grupo, empresa and sequencia; the log row's key adds
                // sequenciaprogramacao.
                Repositorio.Entidades.Repositorios.ediautomatico ediaut = new ediautomaticoRepositorio(log.GravaLog).Find(ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia);
                Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log = repositorioLog.Find(ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia, ediautlog.sequenciaprogramacao);

                // Tests the reloaded status rather than the passed object. A row already marked
                // EmGeracao is skipped with only a Debug entry and keeps that status.
                if (ediaut_log.situacaoarquivo == (int)enuSituacaoGeracaoArquivoECommerce.EmGeracao)
                {
                    var cErro = string.Format("Procedimento em processamento.. PK_SEQ_LOG: {0}.{1}.{2}.{3}", ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia, ediautlog.sequencialog);
                    log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExportarRelatorio", cErro);
                    return;
                }

                // The marker is saved before any work starts, and nothing in this method resets
                // it. ExportarRelatorioEDI overwrites it on its error and empty-file paths.
                ediaut_log.situacaoarquivo = (int)enuSituacaoGeracaoArquivoECommerce.EmGeracao;
                repositorioLog.Atualizar(ediaut_log, new string[] { "situacaoarquivo" });
                repositorioLog.SaveAll();

                // Any tipo other than 1 or 2 does no further work here, and the row stays
                // EmGeracao.
                if (ediaut.tipo == 2)
                {
                    //ENTRADA
                    ImportacaoEDIWMS(ediaut, ediautlog);
                }

                if (ediaut.tipo == 1)
                {
                    //SAIDA
                    ExportarRelatorioEDI(ediaut, ediautlog, pTemplateHtml);
                }
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportarRelatorio", cErro);
            }
            finally
            {
                repositorioLog.Dispose();
            }
        }

        private void ProcessarEnviosPendentes(TemplateHTML pTemplateHtml)
        {
            try
            {
                // Resending rebuilds the file from the database copy, so when TipoArquivoDigital
                // is Nenhum no copy exists and the method returns at once.
                if (ParametroSistema.TipoArquivoDigital == (int)enuTipoArquivoDigital.Nenhum)
                {
                    var cErro = string.Format("Não utiliza arquivo digital...reenvio não é suportado...para essa funcionalidade configure o 'TipoArquivoDigital'.");
                    log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarEnviosPendentes", cErro);
                    return;
                }

                // Fetching the rows and their definitions is covered only by the outer try, so a
                // failure there ends the remaining resends for this run. File rewrite and
                // transmission failures are caught per row.
                foreach (Repositorio.Entidades.Repositorios.ediautomatico_log ediautlog in new ediautomatico_logRepositorio(log.GravaLog).BuscarProgramacaoPendente())
                {
                    ediautomatico ediaut = new ediautomaticoRepositorio(log.GravaLog).Find(ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia);
                    string cPkTabela = string.Format("{0}.{1}.{2}.{3}", ediautlog.grupo.ToString(), ediautlog.empresa.ToString(), ediautlog.sequencia.ToString(), ediautlog.sequencialog.ToString());
                    // Only the default copy (padrao 1) is resent. A row without one is skipped
                    // with no status change.
                    var arquivodigital = new arquivodigitalRepositorio(log.GravaLog).Get(x => x.nometabela == enuTabelasArquivoDigital.ediautomatico_log && x.pktabela == cPkTabela && x.padrao == 1 && x.grupo == ediautlog.grupo && x.empresa == ediautlog.empresa).FirstOrDefault();

                    if (arquivodigital != null)
                    {
                        string diretorioOrigem = "";
                        //arquivo salvo em rede, caminho absoluto
                        if (String.IsNullOrEmpty(Path.GetDirectoryName(ediaut.diretorioexportacao)) || ediaut.diretorioexportacao == "\\\\")
                        {
                            diretorioOrigem = ediaut.diretorioexportacao;
                            //arquivo salvo na pasta do executavel, caminho relativo a raiz "routes" da aplicacao
                        }
                        else
                        {
                            //obter do arquivo de configuracao "Servicos.exe.config", app key
                            if (String.IsNullOrEmpty(ParametroSistema.CaminhoBase))
                                diretorioOrigem = AppDomain.CurrentDomain.BaseDirectory.ToString();
                            else
                                diretorioOrigem = ParametroSistema.CaminhoBase;
                        }

                        try
                        {
                            // The local file is deleted and rewritten from the stored bytes, so
                            // the transmission uses exactly the stored version whether a different
                            // file or no file was there before.
                            if (Arquivo.ExisteArquivo(Path.Combine(diretorioOrigem, arquivodigital.nomearquivo)))
                                Arquivo.ExcluirArquivo(Path.Combine(diretorioOrigem, arquivodigital.nomearquivo));

                            System.IO.File.WriteAllBytes(Path.Combine(diretorioOrigem, arquivodigital.nomearquivo), arquivodigital.arquivo);
                        }
                        catch (Exception ex)
                        {
                            var Message = ex.Message == null ? "" : ex.Message.ToString();
                            var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                            //"ConnectionStrings", Servicos.exe.config
                            string cConexao = ConexaoSemSenha();
                            EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                            string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                            log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnviosPendentes", cErro);

                            // A failed rewrite marks both the email and FTP status
                            // SemArquivoDigital. The loop then moves on to the next row without
                            // transmitting.
                            ediautomatico_logRepositorio ediautomatico_logRepositorio = new ediautomatico_logRepositorio(log.GravaLog);
                            Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log = ediautomatico_logRepositorio.Find(ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia, ediautlog.sequenciaprogramacao);

                            ediaut_log.situacaoemail = (int)enuSituacaoEnvioArquivoECommerce.SemArquivoDigital;
                            ediaut_log.situacaoftp = (int)enuSituacaoEnvioArquivoECommerce.SemArquivoDigital;
                            ediautomatico_logRepositorio.Atualizar(ediaut_log, new string[] { "situacaoemail", "situacaoftp" });
                            ediautomatico_logRepositorio.SaveAll();
                            ediautomatico_logRepositorio.Dispose();
                            continue;
                        }


                        // Measured on the rewritten disk file, so an empty stored copy is treated
                        // the same as a missing one.
                        FileInfo finfo = new FileInfo(Path.Combine(diretorioOrigem, arquivodigital.nomearquivo));

                        if (finfo.Length == 0)
                        {
                            // A zero-length file marks both channels SemArquivoDigital instead of
                            // being sent.
                            ediautomatico_logRepositorio ediautomatico_logRepositorio = new ediautomatico_logRepositorio(log.GravaLog);
                            Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log = ediautomatico_logRepositorio.Find(ediautlog.grupo, ediautlog.empresa, ediautlog.sequencia, ediautlog.sequenciaprogramacao);

                            ediaut_log.situacaoemail = (int)enuSituacaoEnvioArquivoECommerce.SemArquivoDigital;
                            ediaut_log.situacaoftp = (int)enuSituacaoEnvioArquivoECommerce.SemArquivoDigital;
                            ediautomatico_logRepositorio.Atualizar(ediaut_log, new string[] { "situacaoemail", "situacaoftp" });
                            ediautomatico_logRepositorio.SaveAll();
                            ediautomatico_logRepositorio.Dispose();
                        }
                        else
                        {
                            try
                            {
                                // Retransmission goes through the same TransmitirArquivo as a
                                // first send, so every configured channel is attempted again,
                                // including one that succeeded before.
                                TransmitirArquivo(ediaut, ediautlog, diretorioOrigem, arquivodigital.nomearquivo, arquivodigital.arquivo, pTemplateHtml);
                            }
                            catch (Exception ex)
                            {
                                var Message = ex.Message == null ? "" : ex.Message.ToString();
                                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                                //"ConnectionStrings", Servicos.exe.config
                                string cConexao = ConexaoSemSenha();
                                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnviosPendentes", cErro);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarWMS", cErro);
            }
        }

        //CLASSE DE RETORNO, GERAR ARQUIVO
        class RetornoGerarArquivo
        {
            /// <summary>
            /// The bool default would be false, but GerarArquivo sets it to true first and clears
            /// it only after every step. Any early return or exception therefore reports an error.
            /// </summary>
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string nomearquivo { get; set; }
            public string caminhoarquivo { get; set; }
            public byte[] bytearquivo { get; set; }
            /// <summary>
            /// Record count reported by the report service for the single generated item.
            /// ExportarRelatorioEDI uses it to decide whether a PDF is empty.
            /// </summary>
            public long quantidaderegistro { get; set; }
        }

        /// <summary>
        /// Renders the EDI report for one log row and stores the result on disk, and also in
        /// arquivodigital when that is enabled. Failures are logged and returned as erro with a
        /// message instead of being thrown.
        /// </summary>
        private RetornoGerarArquivo GerarArquivo(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log)
        {
            RetornoGerarArquivo pRetorno = new RetornoGerarArquivo();
            pRetorno.erro = true;
            try
            {
                // The service address is taken from configuration on each call.
                WebRPT webRPT = new WebRPT();

                webRPT.Url = ParametroSistema.AvaWebRPT_Url;

                string caminhoSistema = ParametroSistema.CaminhoSistema;
                //Verifica se o relatorio informado no cadastro esta utilizando caminho absoluto ou relativo
                string nomeRelatorio = Path.GetFileName(ediaut.nomerelatorio);
                // Only the file name of nomerelatorio is kept and looked up under CaminhoSistema.
                // A record value such as X\rel\nf.rpt resolves to CaminhoSistema\nf.rpt.
                string caminhoRelatorio = Path.Combine(caminhoSistema, nomeRelatorio);

                // The report file's bytes are sent to the service along with its path. A missing
                // file throws and ends up as an erro result.
                byte[] arquivoRelatorio = File.ReadAllBytes(caminhoRelatorio);

                string nomeArquivo = ediaut.nomearquivo;
                string pastaArquivoGerado = "";

                //Macros, Sistema
                nomeArquivo = Regex.Replace(nomeArquivo, "{DD}", Convert.ToString(DateTime.Now.Day).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{MM}", Convert.ToString(DateTime.Now.Month).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                // {AA} becomes the last two digits of the four-digit year. It leaves {AAAA} alone,
                // because the pattern needs a closing brace right after two A's.
                nomeArquivo = Regex.Replace(nomeArquivo, "{AA}", Convert.ToString(DateTime.Now.Year).PadLeft(4, '0').Substring(2, 2), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{AAAA}", Convert.ToString(DateTime.Now.Year).PadLeft(4, '0'), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{HH}", Convert.ToString(DateTime.Now.Hour).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{MI}", Convert.ToString(DateTime.Now.Minute).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{SS}", Convert.ToString(DateTime.Now.Second).PadLeft(2, '0'), RegexOptions.IgnoreCase);
                // {G_USUARIO} always becomes the fixed text SERVICO in this automatic run.
                nomeArquivo = Regex.Replace(nomeArquivo, "{G_USUARIO}", "SERVICO", RegexOptions.IgnoreCase);

                //Macros,Tabelas (EDI)
                nomeArquivo = Regex.Replace(nomeArquivo, "{GRUPO}", ediaut.grupo.ToString(), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{EMPRESA}", ediaut.empresa.ToString(), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{SEQUENCIA}", ediaut.sequencia.ToString(), RegexOptions.IgnoreCase);
                nomeArquivo = Regex.Replace(nomeArquivo, "{SEQUENCIAARQUIVO}", ediaut_log.sequencialog.ToString(), RegexOptions.IgnoreCase);
                // A null cnpjcpfcodigo removes the macro instead of failing.
                nomeArquivo = Regex.Replace(nomeArquivo, "{CNPJCPFCODIGO}", ediaut.cnpjcpfcodigo ?? string.Empty, RegexOptions.IgnoreCase);
                if (nomeArquivo.ToUpper().Contains("{SEQUENCIACLIENTE}"))
                {
                    //Macro para enviar o contador de arquivos
                    int quantarquivoenviadodia = new ediautomatico_logRepositorio(log.GravaLog).Get(x => x.grupo == ediaut.grupo && x.empresa == ediaut.empresa && x.sequencia == ediaut.sequencia).Count();

                    // Sequence = count + sequenciainicialcliente - 1. For example, 12 rows with a
                    // start of 100 give 111. With no start value the result is null.
                    int? sequenciaarquivodia = ediaut.sequenciainicialcliente == null ? (int?)null : quantarquivoenviadodia + (int)ediaut.sequenciainicialcliente - 1;
                    // Values above 9999 drop whole multiples of 9999 using integer division. For
                    // 10004, 10004 / 9999 = 1, so 10004 - 9999 = 5. 19998 becomes 0, and 9999
                    // itself is kept.
                    if (sequenciaarquivodia > 9999)
                    {
                        int numerodemains9999 = Convert.ToInt32(Math.Truncate(Convert.ToDecimal(sequenciaarquivodia / 9999))) * 9999;
                        sequenciaarquivodia = sequenciaarquivodia - numerodemains9999;
                    }
                    // Padded to four digits, so 5 becomes 0005. A null sequence converts to an
                    // empty string and then pads to 0000.
                    nomeArquivo = Regex.Replace(nomeArquivo, "{SEQUENCIACLIENTE}", Convert.ToString(sequenciaarquivodia).PadLeft(4, '0'), RegexOptions.IgnoreCase);
                }

                //arquivo salvo em rede, caminho absoluto
                if (String.IsNullOrEmpty(Path.GetDirectoryName(ediaut.diretorioexportacao)) || ediaut.diretorioexportacao == "\\\\")
                {
                    // For example, a bare folder name such as EDI has no directory part and is
                    // used as given. C:\EDI\Saida has one, so the else branch picks CaminhoBase,
                    // or the executable folder when CaminhoBase is empty.
                    pastaArquivoGerado = ediaut.diretorioexportacao;
                    //arquivo salvo na pasta do executavel, caminho relativo a raiz "routes" da aplicacao
                }
                else
                {
                    //obter do arquivo de configuracao "Servicos.exe.config", app key
                    if (String.IsNullOrEmpty(ParametroSistema.CaminhoBase))
                        pastaArquivoGerado = AppDomain.CurrentDomain.BaseDirectory.ToString();
                    else
                        pastaArquivoGerado = ParametroSistema.CaminhoBase;
                }

                //Consigo driver odbc
                ConexaoBD con = new ConexaoBD();
                // An alternative ODBC name switches the database the report reads.
                // hOdbc.GetConnectionData resolves it to host, port, database and credentials when
                // found. Otherwise the name itself is used as the server, with no port, and the
                // record's alternative database, user and password.
                if (!String.IsNullOrEmpty(ediaut.nomeodbcalternativo))
                {
                    Connection pInfo = hOdbc.GetConnectionData(ediaut.nomeodbcalternativo);
                    if (pInfo.Found)
                    {
                        con.servidor = pInfo.Host;
                        con.porta = pInfo.Port.ToString();
                        con.banco = pInfo.Database;
                        con.usuario = pInfo.Username;
                        con.senha = pInfo.Password;
                    }
                    else
                    {
                        con.servidor = ediaut.nomeodbcalternativo;
                        con.porta = null;
                        con.banco = ediaut.nomedatabasealternativo;
                        con.usuario = ediaut.usuarioodbcalternativo;
                        con.senha = ediaut.senhaodbcalternativo;
                    }
                }
                else
                {
                    // capturar valores de conexao no app.config
                    hConnectionString Config = new hConnectionString(ConfigurationManager.ConnectionStrings["ConnDB"].ProviderName, ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                    // configurar o WS-WebRPT, invocar DLLs
                    con.servidor = Config.Servidor;
                    // Without an alternative, the report reads from the same ConnDB database this
                    // service uses, with its parts taken out by hConnectionString.
                    con.porta = Convert.ToString(Config.Porta);
                    con.banco = Config.NomeBanco;
                    con.usuario = Config.Usuario;
                    con.senha = Config.Senha;
                }


                //Prepara parametros
                List<Param> lsParam = new List<Param>();
                // Parameters come from the rows of this exact schedule (grupo, empresa, sequencia,
                // sequenciaprogramacao). Every row becomes a name/value pair, and a row whose tipo
                // is null or unmatched is still sent with an empty value.
                foreach (Repositorio.Entidades.Repositorios.ediautomatico_programacao_parametro ediaut_param in new ediautomatico_programacao_parametroRepositorio(log.GravaLog).Get(x => x.grupo == ediaut_log.grupo && x.empresa == ediaut_log.empresa && x.sequencia == ediaut_log.sequencia && x.sequenciaprogramacao == ediaut_log.sequenciaprogramacao).ToList())
                {
                    string nome = "";
                    string valor = "";

                    nome = ediaut_param.nomeparametro;
                    //converter string &tipo em array do CADO caso seja necessario informar como parametro
                    if (ediaut_param.tipo != null)
                    {
                        switch (ediaut_param.tipo)
                        {
                            // These three vector types leave the value empty, while date and text
                            // vectors pass the stored text as it is.
                            case (int)enuTipoParametroRelatorio.Vetor_de_Inteiros:
                                break;
                            case (int)enuTipoParametroRelatorio.Vetor_de_decimais:
                                break;
                            case (int)enuTipoParametroRelatorio.Vetor_de_booleano:
                                break;
                            case (int)enuTipoParametroRelatorio.Vetor_de_data:
                                valor = ediaut_param.valorparametro;
                                break;
                            case (int)enuTipoParametroRelatorio.Vetor_de_texto:
                                valor = ediaut_param.valorparametro;
                                break;
                            case (int)enuTipoParametroRelatorio.Booleano:
                                // TRUE in any letter case, or 1, gives TRUE. Everything else,
                                // including empty text, gives FALSE.
                                if (ediaut_param.valorparametro.ToUpper() == "TRUE" || ediaut_param.valorparametro == "1")
                                    valor = "TRUE";
                                else
                                    valor = "FALSE";
                                break;
                            case (int)enuTipoParametroRelatorio.Date:
                                // DataAtualSoma adds quantidadedias to today, so -1 yields
                                // yesterday in dd/MM/yyyy.
                                if (ediaut_param.tipodata == (int)enuTipoCalculoDataParametroArquivo.DataAtualSoma)
                                {
                                    valor = DateTime.Now.AddDays((double)ediaut_param.quantidadedias).ToString("dd/MM/yyyy");
                                }
                                else
                                {
                                    // Without a mask, the value is today's date.
                                    if (string.IsNullOrEmpty(ediaut_param.mascaradata))
                                        valor = DateTime.Now.ToString("dd/MM/yyyy");
                                    else
                                    {
                                        DateTime data_Atual = DateTime.Now;
                                        // The mask is day/month/year, and each part is either
                                        // plain (no change) or a signed offset. For example,
                                        // +3/-1/0 moves one month back and three days forward,
                                        // applied as years, then months, then days. A mask with
                                        // fewer than three parts, or with an empty part, throws,
                                        // and GerarArquivo returns an error.
                                        string[] partes = ediaut_param.mascaradata.Split('/');
                                        string ano = partes[2];
                                        string mes = partes[1];
                                        string dia = partes[0];

                                        if (ano.Substring(0, 1) == "+")
                                            data_Atual = data_Atual.AddYears(Convert.ToInt32(ano.Substring(1, ano.Length - 1)));

                                        if (ano.Substring(0, 1) == "-")
                                            data_Atual = data_Atual.AddYears(-Convert.ToInt32(ano.Substring(1, ano.Length - 1)));


                                        if (mes.Substring(0, 1) == "+")
                                            data_Atual = data_Atual.AddMonths(Convert.ToInt32(mes.Substring(1, mes.Length - 1)));

                                        if (mes.Substring(0, 1) == "-")
                                            data_Atual = data_Atual.AddMonths(-Convert.ToInt32(mes.Substring(1, mes.Length - 1)));


                                        if (dia.Substring(0, 1) == "+")
                                            data_Atual = data_Atual.AddDays(Convert.ToInt32(dia.Substring(1, dia.Length - 1)));

                                        if (dia.Substring(0, 1) == "-")
                                            data_Atual = data_Atual.AddDays(-Convert.ToInt32(dia.Substring(1, dia.Length - 1)));

                                        // The / in the format is the current culture's date
                                        // separator, so the text follows the culture the service
                                        // runs under.
                                        valor = data_Atual.ToString("dd/MM/yyyy");
                                    }
                                }
                                break;

                            case (int)enuTipoParametroRelatorio.String:
                                valor = ediaut_param.valorparametro;
                                break;
                            case (int)enuTipoParametroRelatorio.Variavel_PalavraChave:
                                // Keywords are matched case-insensitively. {GRUPOEDI},
                                // {EMPRESAEDI} and {SEQUENCIAEDI} come from the EDI definition,
                                // {SEQUENCIALOG} from this log row, and {NOMEARQUIVO} is the file
                                // name after macro expansion. Any other text is passed literally.
                                if (new List<string>() { "{GRUPOEDI}", "{EMPRESAEDI}", "{SEQUENCIAEDI}", "{SEQUENCIALOG}" }.Contains(ediaut_param.valorparametro.ToUpper()))
                                {
                                    if (ediaut_param.valorparametro.ToUpper() == "{GRUPOEDI}")
                                        valor = ediaut.grupo.ToString();

                                    if (ediaut_param.valorparametro.ToUpper() == "{EMPRESAEDI}")
                                        valor = ediaut.empresa.ToString();

                                    if (ediaut_param.valorparametro.ToUpper() == "{SEQUENCIAEDI}")
                                        valor = ediaut.sequencia.ToString();

                                    if (ediaut_param.valorparametro.ToUpper() == "{SEQUENCIALOG}")
                                        valor = ediaut_log.sequencialog.ToString();
                                }
                                else if (ediaut_param.valorparametro.ToUpper() == "{NOMEARQUIVO}")
                                    valor = nomeArquivo;
                                else
                                    valor = ediaut_param.valorparametro;
                                break;
                            case (int)enuTipoParametroRelatorio.DateTime:
                                // Unlike Date, this always offsets today by quantidadedias and
                                // includes hours and minutes.
                                valor = DateTime.Now.AddDays((double)ediaut_param.quantidadedias).ToString("dd/MM/yyyy HH:mm");
                                break;
                            default:
                                break;
                        }
                    }
                    lsParam.Add(new Param { nome = nome, value = Convert.ToString(valor) });
                }

                //Gerar RPT
                List<ImpItem> listaImp = new List<ImpItem>();
                //Inclui o Pdf a gerar
                listaImp.Add(new ImpItem
                {
                    nomePDF = nomeArquivo,
                    paramList = lsParam.ToArray()
                });

                //Incluir o RPT
                List<Rpt> listaRpt = new List<Rpt>();
                // Exactly one report with one output item is requested, which is why the result is
                // read from retImpList[0] below.
                listaRpt.Add(new Rpt
                {
                    nome = Path.GetFileName(nomeRelatorio),
                    arquivoRPT = arquivoRelatorio,
                    caminhoRPT = caminhoRelatorio,
                    conexaoBD = con,
                    impList = listaImp.ToArray()
                });

                // instancia a classe de envio para o servico WebRPT
                SolicImp solicitacao = new SolicImp();
                solicitacao.versao = "1.00";
                solicitacao.RPT = listaRpt.ToArray();
                // Synchronous web-service call that renders the report. The generated bytes and
                // record count come back in retImpList.
                RetSolicImp resultado = webRPT.GerarPDF(solicitacao);

                // A non-success status is logged with the service's own message and returned as
                // erro before any file is written.
                if (resultado.situacaoProcessamento != Repositorio.Services.WS.AvaWebRPT.enumStatusRetorno.Sucesso)
                {
                    //Retorna erro se nao for bem sucedido
                    string erroWS = resultado.mensagemRespota;
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".GerarArquivo", erroWS, null, (int)enuTipoDocumento.BoletimViagemAutomatico);
                    pRetorno.mensagem = erroWS;
                    return pRetorno;
                }

                // The output folder is created before anything is written into it.
                Arquivo.CreateFolder(pastaArquivoGerado);

                //fazer backup arquivo caso ele exista
                if (Arquivo.ExisteArquivo(Path.Combine(pastaArquivoGerado, nomeArquivo)))
                {
                    // An existing file with the same name is copied to BACKUP plus a ddMMyyyyHHmm
                    // stamp plus the name, and then deleted. For example, NF.txt becomes
                    // BACKUP<stamp>NF.txt.
                    Arquivo.CopiarArquivo(Path.Combine(pastaArquivoGerado, nomeArquivo), Path.Combine(pastaArquivoGerado, "BACKUP" + DateTime.Now.ToString("ddMMyyyyHHmm") + nomeArquivo));
                    Arquivo.ExcluirArquivo(Path.Combine(pastaArquivoGerado, nomeArquivo));
                }

                // With digital storage on, the first stored copy with the same key is removed,
                // whatever its padrao. A new default copy of the generated bytes is then added.
                if (ParametroSistema.TipoArquivoDigital != (int)enuTipoArquivoDigital.Nenhum)
                {
                    //fazer backup no banco
                    string cPkTabela = string.Format("{0}.{1}.{2}.{3}", ediaut_log.grupo.ToString(), ediaut_log.empresa.ToString(), ediaut_log.sequencia.ToString(), ediaut_log.sequencialog.ToString());
                    using (arquivodigitalRepositorio repositorioArquivoDigital = new arquivodigitalRepositorio(log.GravaLog))
                    {
                        var arquivoDigital = repositorioArquivoDigital.Get(x => x.nometabela == enuTabelasArquivoDigital.ediautomatico_log && x.pktabela == cPkTabela && x.grupo == ediaut_log.grupo && x.empresa == ediaut_log.empresa).FirstOrDefault();
                        if (arquivoDigital != null)
                        {
                            repositorioArquivoDigital.Excluir(arquivoDigital);
                            repositorioArquivoDigital.SaveAll();
                        }

                        arquivodigital arqDigGerado = new arquivodigital();
                        // Sequence draws the next key for arquivodigital.
                        arqDigGerado.sequencia = repositorioArquivoDigital.Sequence(enuSequence.arquivodigital);
                        arqDigGerado.grupo = ediaut_log.grupo;
                        arqDigGerado.empresa = ediaut_log.empresa;
                        arqDigGerado.tipoarquivodigital = ParametroSistema.TipoArquivoDigital;
                        arqDigGerado.nometabela = enuTabelasArquivoDigital.ediautomatico_log;
                        arqDigGerado.pktabela = cPkTabela;
                        arqDigGerado.nomearquivo = nomeArquivo;
                        arqDigGerado.dtarquivo = DateTime.Now;
                        arqDigGerado.padrao = (int)enuArquivoDigitalPadrao.Sim;
                        arqDigGerado.arquivo = resultado.retImpList[0].arquivoGerado;
                        repositorioArquivoDigital.Adicionar(arqDigGerado);
                        repositorioArquivoDigital.SaveAll();
                    }
                }

                // The database copy is saved before this disk write, so the stored copy exists
                // even if the write then fails.
                File.WriteAllBytes(Path.Combine(pastaArquivoGerado, nomeArquivo), resultado.retImpList[0].arquivoGerado);

                // Reached only after every step above, so erro is false only for a fully written
                // file.
                pRetorno.erro = false;
                pRetorno.mensagem = "Arquivo gerado com sucesso";
                pRetorno.nomearquivo = nomeArquivo;
                pRetorno.caminhoarquivo = pastaArquivoGerado;
                pRetorno.bytearquivo = resultado.retImpList[0].arquivoGerado;
                pRetorno.quantidaderegistro = resultado.retImpList[0].quantidadeRegistro;
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);

                log.GravarLog(enuTipoLog.Error, this.ToString() + ".GerarArquivo", cErro);
                // The error text reaches the caller through mensagem instead of an exception, and
                // erro is still true.
                pRetorno.mensagem = cErro;
                return pRetorno;
            }
            return pRetorno;
        }

        /// <summary>
        /// Queues the file for e-mail rather than sending it. A logemailenviado row with situacao
        /// NaoEnviado and an attachment row are written in one transaction, and true means both
        /// were committed.
        /// </summary>
        private bool EnviarEmail(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log, TemplateHTML pTemplateHtml, string pNomeArquivo, byte[] pArquivoGerado)
        {
            // A reply address is required, taken from the EDI record or, when that is blank, from
            // ParametroSistema. Without either, nothing is queued and false is returned.
            if (String.IsNullOrEmpty(ediaut.emailretorno.Trim())
                && String.IsNullOrEmpty(ParametroSistema.EmailRetorno))
            {
                var cErro = string.Format("Não foi possível definir o email de retorno.");
                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".EnviarEmail", cErro);
                return false;
            }
            // The same grupo.empresa.sequencia.sequencialog key as the digital copy, stored as
            // identificadordocumento to link the queued e-mail to the log row.
            string cPkTabela = string.Format("{0}.{1}.{2}.{3}", ediaut_log.grupo.ToString(), ediaut_log.empresa.ToString(), ediaut_log.sequencia.ToString(), ediaut_log.sequencialog.ToString());

            using (Transacao transacao = new Transacao(log.GravaLog))
            {
                try
                {
                    // Both inserts use the transaction's context, so a failure in either one rolls
                    // back both.
                    transacao.Begin();

                    logemailenviadoRepositorio logemailenviadoRepositorio = new logemailenviadoRepositorio(transacao.getContext());
                    logemailenviado inserirLog = new logemailenviado();
                    // Key drawn from the logemailenviado sequence; the attachment reuses it below.
                    inserirLog.sequencia = logemailenviadoRepositorio.Sequence(enuSequence.logemailenviado);
                    inserirLog.dtinc = DateTime.Now;
                    inserirLog.grupo = ediaut_log.grupo;
                    inserirLog.empresa = ediaut_log.empresa;
                    inserirLog.filial = null;
                    inserirLog.unidade = null;
                    inserirLog.diferenciadornumero = null;
                    inserirLog.serie = null;
                    inserirLog.numerosequencia = ediaut_log.sequencia;
                    inserirLog.cnpjcpfcodigo = ediaut.cnpjcpfcodigo;
                    inserirLog.emailsdestinatarios = ediaut.emaildestinatario;

                    if (string.IsNullOrEmpty(ediaut.emailretorno.Trim()))
                    {
                        inserirLog.emailretorno = ParametroSistema.EmailRetorno;
                    }
                    else
                    {
                        inserirLog.emailretorno = ediaut.emailretorno;
                    }
                    // A blank subject gives a title of the company name plus the file name, and a
                    // fixed body text. A set subject is used as the title, with the body built
                    // from the HTML template and this record's macros.
                    if (string.IsNullOrEmpty(ediaut.assuntoemail.Trim()))
                    {
                        string Empresa = new empresaRepositorio(log.GravaLog).Find(ediaut.grupo, ediaut.empresa).nome;
                        inserirLog.titulo = string.Format("{0} - Relatório/EDI Automático ( \"{1}\" )", Empresa, pNomeArquivo);
                        inserirLog.texto = "Email automático gerado pelo sistema AvaCorp® Sistema de Gestão para Transporte, Armazenagem e Logistica - www.valvora.com.br";
                    }
                    else
                    {
                        inserirLog.titulo = ediaut.assuntoemail;
                        inserirLog.texto = pTemplateHtml.SubstituirMacros(ediaut, ParametroSistema);
                    }
                    inserirLog.prioridade = (int)enuPrioridadeEmail.Normal;
                    //Usuario Inclusao
                    inserirLog.usuarioinclusao = 1;
                    inserirLog.dtenvio = null;
                    // The row starts unsent with no send date.
                    inserirLog.situacao = (int)enuSituacaoEmail.NaoEnviado;
                    inserirLog.tipoemail = (int)enuTipoEmail.RELATORIOEDI;
                    inserirLog.tipodocumento = (int)enuTipoDocumento.BoletimViagemAutomatico;
                    inserirLog.identificadordocumento = cPkTabela;
                    inserirLog.finalidadeemail = (short)enuIdentificadorEmailLog.AutomaticoRelatorioEDI;
                    logemailenviadoRepositorio.Adicionar(inserirLog);
                    logemailenviadoRepositorio.SaveAll();

                    logemailenviado_anexoRepositorio logemailenviado_anexoRepositorio = new logemailenviado_anexoRepositorio(transacao.getContext());
                    logemailenviado_anexo inserirAnexo = new logemailenviado_anexo();
                    // Same sequencia as the e-mail row, which ties the attachment to it.
                    inserirAnexo.sequencia = inserirLog.sequencia;
                    inserirAnexo.nomearquivo = pNomeArquivo;
                    inserirAnexo.conteudoarquivo = pArquivoGerado;
                    logemailenviado_anexoRepositorio.Adicionar(inserirAnexo);
                    logemailenviado_anexoRepositorio.SaveAll();

                    transacao.Commit();
                }
                catch (Exception ex)
                {
                    // Undoes both inserts. The error is logged and false returned, so
                    // TransmitirArquivo flags the email channel as failed.
                    transacao.Rollback();

                    var Message = ex.Message == null ? "" : ex.Message.ToString();
                    var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                    //"ConnectionStrings", Servicos.exe.config
                    string cConexao = ConexaoSemSenha();
                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                    string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarEmail", cErro);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Generates and sends the file for one output row. Status changes are written to a
        /// reloaded copy of the row, while the ediaut_log passed in supplies the keys and the
        /// starting status.
        /// </summary>
        private void ExportarRelatorioEDI(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log, TemplateHTML pTemplateHtml)
        {
            ediautomatico_logRepositorio repositorioLog = new ediautomatico_logRepositorio(log.GravaLog);

            try
            {
                // Work happens only when the passed row's situacaoarquivo equals Sucesso. Any
                // other value ends the method with no status change.
                if (ediaut_log.situacaoarquivo == (int)enuSituacaoGeracaoArquivoECommerce.Sucesso)
                {
                    //Chamar procedimento para gerar o relatorio
                    RetornoGerarArquivo gerarArquivo = GerarArquivo(ediaut, ediaut_log);
                    if (gerarArquivo.erro)
                    {
                        // When generation fails, the row gets Error status and a cleared file
                        // name, and nothing is sent.
                        Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = repositorioLog.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);
                        _ediaut_log.situacaoarquivo = (int)enuSituacaoGeracaoArquivoECommerce.Error;
                        _ediaut_log.nomearquivo = null;
                        repositorioLog.Atualizar(_ediaut_log, new string[] { "situacaoarquivo", "nomearquivo" });
                        repositorioLog.SaveAll();
                        return;
                    }

                    // Compares the last three characters exactly. A name ending in PDF uses the
                    // service's record count, while pdf or any other ending is judged by file
                    // size. A name shorter than three characters throws into the handler below.
                    if (gerarArquivo.nomearquivo.Substring(gerarArquivo.nomearquivo.Length - 3, 3) == "PDF")
                    {
                        //quando for pdf consultar quantidade de linhas
                        if (gerarArquivo.quantidaderegistro == 0)
                        {
                            // A PDF with zero records is not sent. The row becomes SemMovimento
                            // with an empty-string file name, and the generated file is deleted
                            // from disk.
                            var cMessage = string.Format("Arquivo {0} vazio... Arquivo não será enviado... PK_SEQ_LOG: {1}.{2}.{3}.{4}", gerarArquivo.nomearquivo, ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequencialog);
                            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExportarRelatorio", cMessage);

                            Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = repositorioLog.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);
                            _ediaut_log.situacaoarquivo = (int)enuSituacaoGeracaoArquivoECommerce.SemMovimento;
                            _ediaut_log.nomearquivo = String.Empty;
                            repositorioLog.Atualizar(_ediaut_log, new string[] { "situacaoarquivo", "nomearquivo" });
                            repositorioLog.SaveAll();

                            Arquivo.ExcluirArquivo(Path.Combine(gerarArquivo.caminhoarquivo, gerarArquivo.nomearquivo));
                            //mais que arquivo vazio, sem registro
                            return;
                        }
                    }
                    else
                    {
                        //quando for texto resolver pelo tamanho
                        FileInfo finfo = new FileInfo(Path.Combine(gerarArquivo.caminhoarquivo, gerarArquivo.nomearquivo));

                        if (finfo.Length == 0)
                        {
                            // A zero-byte text file is handled the same way, except that the file
                            // name is set to null.
                            var cMessage = string.Format("Arquivo {0} vazio... Arquivo não será enviado... PK_SEQ_LOG: {1}.{2}.{3}.{4}", gerarArquivo.nomearquivo, ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequencialog);
                            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExportarRelatorio", cMessage);

                            Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = repositorioLog.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);
                            _ediaut_log.situacaoarquivo = (int)enuSituacaoGeracaoArquivoECommerce.SemMovimento;
                            _ediaut_log.nomearquivo = null;
                            repositorioLog.Atualizar(_ediaut_log, new string[] { "situacaoarquivo", "nomearquivo" });
                            repositorioLog.SaveAll();

                            Arquivo.ExcluirArquivo(Path.Combine(gerarArquivo.caminhoarquivo, gerarArquivo.nomearquivo));
                            //mais que arquivo vazio, sem registro
                            return;
                        }
                    }

                    // The generated bytes are passed so the e-mail can attach them without
                    // rereading the disk; FTP works from the folder and name.
                    TransmitirArquivo(ediaut, ediaut_log, gerarArquivo.caminhoarquivo, gerarArquivo.nomearquivo, gerarArquivo.bytearquivo, pTemplateHtml);
                }

            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportarRelatorio", cErro);

                // Any exception marks the row Error and removes the loteexportacaoedi rows tied to
                // this EDI sequence and log sequence.
                Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = repositorioLog.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);
                _ediaut_log.situacaoarquivo = (int)enuSituacaoGeracaoArquivoECommerce.Error;
                _ediaut_log.nomearquivo = null;
                repositorioLog.Atualizar(_ediaut_log, new string[] { "situacaoarquivo", "nomearquivo" });
                repositorioLog.SaveAll();

                new loteexportacaoediRepositorio(log.GravaLog).Excluir(x => x.grupo == ediaut_log.grupo && x.empresa == ediaut_log.empresa && x.sequenciaediautomatico == ediaut_log.sequencia && x.sequenciaediautomaticolog == ediaut_log.sequencialog);
            }
            finally
            {
                repositorioLog.Dispose();
            }
        }

        //funcoes de Download
        private List<string> FTPObterListaArquivo(string pEnderecoFTP, string pUsuarioFTP, string pSenhaFTP, bool pConexaoPassiva)
        {
            // Lists names in an FTP folder. On failure it returns null rather than an empty list,
            // so an error can be told apart from an empty folder.
            List<string> listaArquivos = new List<string>();
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(pEnderecoFTP));
                // A blank user leaves Credentials null, which FtpWebRequest treats as an anonymous
                // login.
                if (String.IsNullOrEmpty(pUsuarioFTP))
                {
                    ftp.Credentials = null;
                }
                else
                {
                    ftp.Credentials = new NetworkCredential(pUsuarioFTP, pSenhaFTP);
                }
                ftp.UsePassive = pConexaoPassiva;
                // KeepAlive false closes the control connection after each request.
                ftp.KeepAlive = false;
                ftp.Method = WebRequestMethods.Ftp.ListDirectory;
                ftp.UseBinary = true;
                using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        // Splits on both CR and LF characters and removes empty entries, so CRLF
                        // and bare LF listings both yield one name per line.
                        listaArquivos = reader.ReadToEnd()
                            .Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                            .ToList();
                    }
                }
                // Each successful FTP call pauses five seconds before returning.
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5)); //aguardar 5segundos
                return listaArquivos;
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".FTPObterListaArquivo", cErro);

                return null;
            }
        }

        private bool FTPDownload(string pEnderecoFTP, string pUsuarioFTP, string pSenhaFTP, bool pConexaoPassiva, string pNomeArquivo, string pCaminhoSalvar)
        {
            try
            {
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(Path.Combine(pEnderecoFTP, pNomeArquivo)));
                if (String.IsNullOrEmpty(pUsuarioFTP))
                {
                    ftp.Credentials = null;
                }
                else
                {
                    ftp.Credentials = new NetworkCredential(pUsuarioFTP, pSenhaFTP);
                }
                ftp.UsePassive = pConexaoPassiva;
                ftp.KeepAlive = false;
                ftp.Method = WebRequestMethods.Ftp.DownloadFile;
                ftp.UseBinary = true;

                FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
                Stream responseStream = response.GetResponseStream();
                // File.Create overwrites any existing local file with the same name.
                FileStream file = File.Create(Path.Combine(pCaminhoSalvar, pNomeArquivo));

                // Copies in 32 KB chunks until Read returns 0 at the end of the stream.
                byte[] buffer = new byte[32 * 1024];
                int read;
                while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, read);
                }

                file.Close();
                responseStream.Close();
                response.Close();

                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5)); //aguardar 5segundos
                return true;
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".FTPDownload", cErro);

                // False tells the caller the download failed; the details are already logged.
                return false;
            }
        }


        //funcoes de Upload
        private bool FTPUpload(string pEnderecoFTP, string pUsuarioFTP, string pSenhaFTP, bool pConexaoPassiva, string pNomeArquivo, string pCaminhoArquivo)
        {
            try
            {
                // Reads the whole file into memory first so its length can be set as
                // ContentLength.
                FileStream fstream = File.OpenRead(Path.Combine(pCaminhoArquivo, pNomeArquivo));
                byte[] fileContents = new byte[fstream.Length];
                fstream.Read(fileContents, 0, fileContents.Length);

                // pEnderecoFTP is used as the full target URI, so it has to include the
                // destination file name.
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(pEnderecoFTP));
                if (String.IsNullOrEmpty(pUsuarioFTP))
                {
                    ftp.Credentials = null;
                }
                else
                {
                    ftp.Credentials = new NetworkCredential(pUsuarioFTP, pSenhaFTP);
                }
                ftp.UsePassive = pConexaoPassiva;
                ftp.KeepAlive = false;
                ftp.Method = WebRequestMethods.Ftp.UploadFile;
                ftp.UseBinary = true;
                ftp.ContentLength = fileContents.Length;

                System.IO.Stream requestStream = ftp.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();
                fstream.Close();

                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5)); //aguardar 5segundos
                return true;
            }
            catch (Exception ex)
            {
                var Message = ex.Message == null ? "" : ex.Message.ToString();
                var InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                //"ConnectionStrings", Servicos.exe.config
                string cConexao = ConexaoSemSenha();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, cConexao), System.Diagnostics.EventLogEntryType.Error);

                string cErro = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", Message, InnerException, StackTrace);
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".FTPUpload", cErro);

                return false;
            }
        }

        /// <summary>
        /// Sends one generated file over each configured channel and records the result for each
        /// channel on the log row.
        /// </summary>
        private void TransmitirArquivo(Repositorio.Entidades.Repositorios.ediautomatico ediaut, Repositorio.Entidades.Repositorios.ediautomatico_log ediaut_log, string pCaminhoArquivo, string pNomeArquivo, byte[] pArquivoGerado, TemplateHTML pTemplateHtml)
        {
            string cPkTabela;
            string cMessage;

            bool emailErro = false;
            bool ftpErro = false;

            //email
            if (!String.IsNullOrEmpty(ediaut.emaildestinatario))
            {
                // Email runs only when recipients are set. Success writes situacaoemail Sucesso on
                // a freshly loaded row. Failure only sets emailErro and leaves the stored status
                // as it was.
                if (EnviarEmail(ediaut, ediaut_log, pTemplateHtml, pNomeArquivo, pArquivoGerado))
                {
                    ediautomatico_logRepositorio ediautomatico_logRepositorio = new ediautomatico_logRepositorio(log.GravaLog);
                    Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = ediautomatico_logRepositorio.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);

                    _ediaut_log.situacaoemail = (int)enuSituacaoEnvioArquivoECommerce.Sucesso;
                    ediautomatico_logRepositorio.Atualizar(_ediaut_log, new string[] { "situacaoemail" });
                    ediautomatico_logRepositorio.SaveAll();

                    ediautomatico_logRepositorio.Dispose();
                }
                else
                {
                    emailErro = true;
                    //nao excluir... apenas log... reintentar depois..
                }
            }

            //ftp
            if (!String.IsNullOrEmpty(ediaut.servidorftpdestinatario))
            {
                // FTP runs only when a destination server is set. It goes through EnviarFTP with
                // the folder and name, and its result is recorded in situacaoftp the same way.
                if (EnviarFTP(ediaut, ediaut_log, pCaminhoArquivo, pNomeArquivo))
                {
                    ediautomatico_logRepositorio ediautomatico_logRepositorio = new ediautomatico_logRepositorio(log.GravaLog);
                    Repositorio.Entidades.Repositorios.ediautomatico_log _ediaut_log = ediautomatico_logRepositorio.Find(ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequenciaprogramacao);

                    _ediaut_log.situacaoftp = (int)enuSituacaoEnvioArquivoECommerce.Sucesso;
                    ediautomatico_logRepositorio.Atualizar(_ediaut_log, new string[] { "situacaoftp" });
                    ediautomatico_logRepositorio.SaveAll();

                    ediautomatico_logRepositorio.Dispose();
                }
                else
                {
                    ftpErro = true;
                    //nao excluir... apenas log... reintentar depois..
                }
            }

            //limpar arquivo digital
            if (!emailErro && !ftpErro)
            {
                // The stored copy is deleted only when neither channel failed, which includes the
                // case where no channel is configured. After a partial failure it stays, so
                // ProcessarEnviosPendentes can rebuild the file from it.
                cPkTabela = string.Format("{0}.{1}.{2}.{3}", ediaut_log.grupo.ToString(), ediaut_log.empresa.ToString(), ediaut_log.sequencia.ToString(), ediaut_log.sequencialog.ToString());
                cMessage = string.Format("Excluir arquivo digital tabela: {0}, pk: {1}.", enuTabelasArquivoDigital.ediautomatico_log, cPkTabela);
                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExportarRelatorio", cMessage);

                var repositorioArquivoDigital = new arquivodigitalRepositorio(log.GravaLog);
                // Deletes every default copy matching the key, not just the first.
                repositorioArquivoDigital.Excluir(x => x.nometabela == enuTabelasArquivoDigital.ediautomatico_log && x.pktabela == cPkTabela && x.padrao == (int)enuArquivoDigitalPadrao.Sim && x.grupo == ediaut_log.grupo && x.empresa == ediaut_log.empresa);
                repositorioArquivoDigital.SaveAll();
            }
            //se empresa deve remover arquivos (somente quando enviado com sucesso)
            if (ediaut.eliminararquivoaposenvio == (int)Repositorio.Util.enuSimNao.Sim
                && ((!emailErro && !String.IsNullOrEmpty(ediaut.emaildestinatario)) || (!ftpErro && !String.IsNullOrEmpty(ediaut.servidorftpdestinatario))))
            {
                // The local file is deleted when eliminararquivoaposenvio is Sim and at least one
                // configured channel succeeded. For example, email sent with FTP failed still
                // deletes it, and a later resend rewrites it from the stored copy.
                cMessage = string.Format("Excluir arquivo: {0},  PK_SEQ_LOG: {1}.{2}.{3}.{4}", pNomeArquivo, ediaut_log.grupo, ediaut_log.empresa, ediaut_log.sequencia, ediaut_log.sequencialog);
                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExportarRelatorio", cMessage);

                Arquivo.ExcluirArquivo(Path.Combine(pCaminhoArquivo, pNomeArquivo));
            }
        }
    }
}

/*
 * Turns report templates stored in the database into files returned to the caller. imprimir takes
 * a print request and handles each requested report in turn. It fetches the stored upload, writes
 * the bytes to a per-request GUID folder, and loads them into a Crystal ReportDocument. It then
 * points the report at PostgreSQL over ODBC through SetOdbcConnection, fills in parameters, picks
 * paper settings from the default printer, and exports PDF or CSV. Uploads whose report has
 * tipoarquivoimpressao 2 go to MontarArquivoZPL instead, which fills a text template from a SQL
 * query. importarParametro reads a template's parameter definitions back into the database, and
 * gerarPDFRetorno runs a fixed message report through imprimir.
 */
using DrateVio.Helpers;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.Shared;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.RPT;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using WebRPT.Util;

namespace WebRPT.RPT
{
    public class RPT
    {
        /// <summary>
        /// Returns the same report instance after editing it in place. When no installed ODBC
        /// driver name contains "PostgreSQL", it returns before SetDatabaseLogon, so the report
        /// keeps the connection settings saved in the template.
        /// </summary>
        public static CrystalDecisions.CrystalReports.Engine.ReportDocument SetOdbcConnection(CrystalDecisions.CrystalReports.Engine.ReportDocument report, ConexaoBancoDados conexao, bool pg14 = false)
        {
            // pg14 comes from the "postgresql14" app setting in imprimir and only decides whether
            // "PostgreSQL Unicode" is preferred.
            bool forcarPostgres14PlusUnicode = pg14;
            // This flag is a local fixed at false, so the ANSI branch below is skipped and the
            // choice falls to "PostgreSQL" or the first other name containing PostgreSQL.
            bool forcarPostgres14PlusANSI = false;

            string driver = null;
            // Driver names come from the installed ODBC drivers on this machine, so the chosen
            // driver depends on the host the service runs on.
            var lstDriverName = new hOdbcDataSource().GetDriverNames();

            if (lstDriverName.Exists(x => x == "PostgreSQL Unicode") && (forcarPostgres14PlusUnicode))
            {
                driver = "PostgreSQL Unicode";
            }
            else if (lstDriverName.Exists(x => x == "PostgreSQL ANSI") && (forcarPostgres14PlusANSI))
            {
                driver = "PostgreSQL ANSI";
            }
            else if (lstDriverName.Exists(x => x == "PostgreSQL"))
            {
                driver = "PostgreSQL";
            }
            else
            {
                // Last resort: the first installed driver whose name contains "PostgreSQL", for
                // example a versioned or 64-bit variant.
                driver = lstDriverName.Where(x => (!String.IsNullOrEmpty(x) && x.Contains("PostgreSQL"))).FirstOrDefault();
                if (driver == null) return report;
            }

            // Logon is applied to the whole report first; the loops below then replace each
            // connection's server string, so both steps shape the final connection. A null or
            // empty password is passed as "".
            report.SetDatabaseLogon(
                 conexao.usuario,
                 String.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha,
                 conexao.servidor,
                 conexao.banco
             );

            // With a port, the server argument becomes an ODBC connection string. For driver
            // "PostgreSQL Unicode", server "db01" and port "5432", the triple braces produce
            // "Driver={PostgreSQL Unicode};Server=db01;Port=5432;". Without a port only the server
            // name is passed and the chosen driver is not used.
            foreach (CrystalDecisions.Shared.IConnectionInfo connection in report.DataSourceConnections)
            {
                if (!String.IsNullOrEmpty(conexao.porta))
                {
                    connection.SetConnection($"Driver={{{driver}}};Server={conexao.servidor};Port={conexao.porta};",
                        conexao.banco,
                        conexao.usuario,
                        String.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                }
                else
                {
                    connection.SetConnection(conexao.servidor,
                                              conexao.banco,
                                              conexao.usuario,
                                              String.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                }
            }

            // Subreports keep their own DataSourceConnections, so each one gets the same settings
            // as the main report. Otherwise they would still query the server saved in the
            // template.
            foreach (CrystalDecisions.CrystalReports.Engine.ReportDocument subreport in report.Subreports)
            {
                foreach (CrystalDecisions.Shared.IConnectionInfo connection in subreport.DataSourceConnections)
                {
                    if (!String.IsNullOrEmpty(conexao.porta))
                    {
                        connection.SetConnection($"Driver={{{driver}}};Server={conexao.servidor};Port={conexao.porta};",
                                         conexao.banco,
                                         conexao.usuario,
                                         String.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                    }
                    else
                    {
                        connection.SetConnection(conexao.servidor,
                                                  conexao.banco,
                                                  conexao.usuario,
                                                  String.IsNullOrEmpty(conexao.senha) ? "" : conexao.senha);
                    }
                }
            }

            return report;
        }

        /// <summary>
        /// Default root for temporary files, under the application's base folder. imprimir uses it
        /// when the "caminhogerartemporario" app setting is empty.
        /// </summary>
        private static readonly string tempRPTFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TempRPT");

        /// <summary>
        /// Event log name and source, passed to every error log call so failures also reach the
        /// Windows event log.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Supplies the log level flags (debug, error, warning, SQL) that the constructor passes to
        /// LogIncluir.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Created only in the constructor. Every catch block in this class writes through it.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log;

        /// <summary>
        /// Processes solicitacaoImpressao.rpts in order and adds one RetornoImpressaoDocumento per
        /// report to the result. Most step failures return at once, so reports after the failing
        /// one are not processed. A ZPL failure only marks the overall status as error and moves
        /// on. Success is assumed at the start, and any error path switches
        /// situacaoProcessamentoDocumentos to erro.
        /// </summary>
        public RetornoImpressao imprimir(SolicitacaoImpressao solicitacaoImpressao)
        {
            RetornoImpressao retornoImpressao = new RetornoImpressao();
            string diretorio = "";
            string diretorioLeitura = "";
            string diretorioLeituraRPT = "";
            string diretorioGuidPDFLeitura = "";
            retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.processado;

            if (solicitacaoImpressao == null)
            {
                retornoImpressao.mensagemResposta = "Solicitação para impressão incorreta";
                retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                return retornoImpressao;
            }

            //Cria a pasta temporaria para os arquivos gerados para impressão
            try
            {
                // The GUID gives each call its own folder, so concurrent requests do not overwrite
                // each other's files. The layout is <root>/<guid>/Impressao for exported files and
                // <root>/<guid>/Impressao/RPT for template copies.
                Arquivo.CreateFolder(tempRPTFolder);
                Guid guid = Guid.NewGuid();
                diretorioLeitura = guid.ToString();
                if (string.IsNullOrEmpty((Convert.ToString(ConfigurationManager.AppSettings["caminhogerartemporario"]))))
                {
                    diretorio = Path.Combine(tempRPTFolder, diretorioLeitura);
                }
                else
                {
                    diretorio = Path.Combine(Convert.ToString(ConfigurationManager.AppSettings["caminhogerartemporario"]), diretorioLeitura);
                }
                diretorioGuidPDFLeitura = Path.Combine(diretorio, "Impressao");
                diretorioLeituraRPT = Path.Combine(diretorioGuidPDFLeitura, "RPT");
                Arquivo.CreateFolder(diretorioGuidPDFLeitura);
                Arquivo.CreateFolder(diretorioLeituraRPT);
            }
            catch (Exception x)
            {
                // At this point no report has been processed, so the result carries only the error
                // status and the exception text, with no document entries.
                log.GravarLog(enuTipoLog.erro, ToString() +
                    ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                log.GravarLog(enuTipoLog.erro, ToString() +
                    ".Imprimir", "Erro ao criar a pasta temporaria", "");
                retornoImpressao.mensagemResposta = "Erro ao criar a pasta temporaria";
                var message = (x.Message == null) ? "" : x.Message.ToString();
                var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                retornoImpressao.mensagemResposta = $"Erro ao criar a pasta temporaria - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                return retornoImpressao;
            }

            // Each pass declares its own report, document result and paper variables, so nothing
            // from a previous report carries over. The finally block at the end of each pass
            // deletes the whole GUID folder.
            foreach (Repositorio.Entidades.SolreZo.RPT.RPT rpt in solicitacaoImpressao.rpts)
            {
                var solicitacaoRelatorio = rpt;
                relatorio_upload relUp = null;
                CrystalDecisions.CrystalReports.Engine.ReportDocument report = null;
                Repositorio.Entidades.Repositorios.relatorio relatorio = null;
                // Starts as processed; each failing step switches it to erro before adding it to
                // the result list.
                RetornoImpressaoDocumento retornoImpressaoDocumento1 = new RetornoImpressaoDocumento();
                retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.processado;

                Repositorio.Entidades.Repositorios.tipopapelimpressora tipopapelimpressora = null;

                // Holds the printer's default paper size while a custom paper form is in use.
                // After export it is passed back to addCustomPaperSize with valorDefault true.
                System.Drawing.Printing.PaperSize ptReturn = null;

                //Monta o diretorio do arquivo para armazenar o arquivo gerado
                try
                {
                    log.GravarLog(enuTipoLog.debug, ToString() +
                        ".Imprimir", "Buscando relatório", "Código = " + solicitacaoRelatorio.idRelatorioUpload.ToString());

                    // The uploads, the report and its paper type are all read in one transaction,
                    // which is disposed before the slow Crystal work starts.
                    using (Transacao transacao = new Transacao())
                    {
                        transacao.SetProcedureLog(log.GravaLog);
                        using (var relatorioUploadRepositorio = new relatorio_uploadRepositorio(transacao.getContext()))
                        using (var relatorioRepositorio = new relatorioRepositorio(transacao.getContext()))
                        {
                            // An explicit upload id selects that exact version. An id of 0 means
                            // "latest upload of idRelatorio", taken as the highest upload id. If
                            // that report has no uploads, Max has no value to return and the error
                            // reaches the outer catch.
                            if (!solicitacaoRelatorio.idRelatorioUpload.Equals(0))
                            {
                                relUp = relatorioUploadRepositorio.Get(x => x.id == solicitacaoRelatorio.idRelatorioUpload).FirstOrDefault();
                            }
                            else
                            {
                                long idUltimaVersao = relatorioUploadRepositorio.Get(x => x.idrelatorio == solicitacaoRelatorio.idRelatorio).Max(x => x.id);
                                relUp = relatorioUploadRepositorio.Get(x => x.id == idUltimaVersao).FirstOrDefault();
                            }
                            // Returns the whole request as failed. The message names the upload id
                            // or the report id, depending on which one was used for the lookup.
                            if (relUp == null)
                            {
                                if (!solicitacaoRelatorio.idRelatorioUpload.Equals(0))
                                {
                                    retornoImpressao.mensagemResposta = $"Relatório de IDUpload {solicitacaoRelatorio.idRelatorioUpload} não encontrado.";
                                }
                                else
                                {
                                    retornoImpressao.mensagemResposta = $"Relatório de ID {solicitacaoRelatorio.idRelatorio} não encontrado.";
                                }

                                retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                                return retornoImpressao;
                            }
                            relatorio = relatorioRepositorio.Get(x => x.id == relUp.idrelatorio).FirstOrDefault();
                            // tipopapelimpressora on the report is a nullable key. The paper row
                            // is loaded only when it is set, and it feeds the custom paper
                            // handling further down.
                            if (relatorio.tipopapelimpressora != null)
                            {
                                using (var tipopapelimpressoraRepositorio = new tipopapelimpressoraRepositorio(transacao.getContext()))
                                {
                                    tipopapelimpressora = tipopapelimpressoraRepositorio.Get(x => x.id == (int)relatorio.tipopapelimpressora).FirstOrDefault();
                                }
                            }
                            retornoImpressaoDocumento1.nomeArquivoRPT = relatorio.nomerelatorio;
                        }
                    }

                    try
                    {
                        // Type 2 skips Crystal entirely. The template is treated as text and
                        // filled by MontarArquivoZPL. A null retornarArquivo counts as true, so
                        // the bytes are returned unless the caller explicitly asks for false.
                        if (relatorio.tipoarquivoimpressao == 2)
                        {
                            retornoImpressaoDocumento1 = MontarArquivoZPL(relUp, solicitacaoRelatorio, solicitacaoImpressao.retornarArquivo == null || (bool)(solicitacaoImpressao.retornarArquivo));
                            retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                            if (retornoImpressaoDocumento1.situacaoProcessamentoDocumento == SituacaoProcessamentoDocumento.erro)
                            {
                                retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                                retornoImpressao.mensagemResposta = $"Erro ao montar arquivo ZPL - Message: {retornoImpressaoDocumento1.mensagemResposta};";
                            }
                            // continue still runs the finally block, which deletes the GUID
                            // folder. That is why the folders are created again before each
                            // Crystal report.
                            continue;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", ex, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao montar arquivo ZPL");
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao montar arquivo ZPL";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (ex.Message == null) ? "" : ex.Message.ToString();
                        var innerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                        var stackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao montar arquivo ZPL - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }


                    //Cria o objeto ReportDocument
                    try
                    {
                        // The ReportDocument is created inside its own try so a failure to start
                        // the Crystal engine gets its own message, separate from load or export
                        // errors.
                        report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    }
                    catch (Exception x)
                    {
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao carregar objeto crystal report");
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao carregar objeto crystal report";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao carregar objeto crystal report - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }

                    //Monta o diretorio dos arquivos
                    try
                    {
                        // Adds seconds and milliseconds ("ssfff") to the requested name. For
                        // "pedido.pdf" at 12:34:56.789 this gives "pedido_56789.pdf". With an
                        // empty name it gives just "_56789", which is then reported back as the
                        // generated name. A supplied name is reported unchanged, even though the
                        // file on disk carries the suffix.
                        string caminhoArquivoPDF = Path.GetFileNameWithoutExtension(solicitacaoRelatorio.nomeArquivoPDF) + "_" + DateTime.Now.ToString("ssfff") + Path.GetExtension(solicitacaoRelatorio.nomeArquivoPDF);

                        // Caso o nomeArquivoPDF seja vazio define o mesmo para proxima atualizacao no banco
                        if (string.IsNullOrEmpty(solicitacaoRelatorio.nomeArquivoPDF))
                            retornoImpressaoDocumento1.nomeArquivoGerado = caminhoArquivoPDF;
                        else
                            retornoImpressaoDocumento1.nomeArquivoGerado = solicitacaoRelatorio.nomeArquivoPDF;

                        // Rebuilt from diretorio because the previous pass turned
                        // diretorioGuidPDFLeitura into a file path, and its finally block removed
                        // the folders.
                        diretorioGuidPDFLeitura = Path.Combine(diretorio, "Impressao");
                        diretorioLeituraRPT = Path.Combine(diretorioGuidPDFLeitura, "RPT");
                        Arquivo.CreateFolder(diretorioGuidPDFLeitura);
                        Arquivo.CreateFolder(diretorioLeituraRPT);
                        // From here on, diretorioGuidPDFLeitura is the full path of the export
                        // file, and the export and read-back steps use it. Any file already at
                        // that name is removed first.
                        diretorioGuidPDFLeitura = Path.Combine(diretorioGuidPDFLeitura, caminhoArquivoPDF);
                        Arquivo.TryDeleteFile(diretorioGuidPDFLeitura);

                        // The template copy gets an upper-cased base name plus the same five-digit
                        // time stamp. For example, "vendas.rpt" becomes "VENDAS56789.rpt".
                        string caminhoArquivoRPT = Path.GetFileNameWithoutExtension(relatorio.nomerelatorio.ToUpper()) + DateTime.Now.ToString("ssfff") + Path.GetExtension(relatorio.nomerelatorio);

                        diretorioLeituraRPT = Path.Combine(diretorioLeituraRPT, caminhoArquivoRPT);
                        // Crystal can only load from a file path, so the stored template bytes are
                        // written to disk before Load.
                        Arquivo.gravarArquivo(diretorioLeituraRPT, relUp.conteudoarquivo);
                    }
                    catch (Exception x)
                    {
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao definir caminho arquivo temporario");
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao definir caminho arquivo temporario";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao definir caminho arquivo temporario - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }

                    //Define o RPT que será utilizado
                    try
                    {
                        report.Load(diretorioLeituraRPT);

                    }
                    catch (Exception x)
                    {
                        // Builds connection details from the report's first data source for the
                        // log, with "***" written in place of the password. The inner empty catch
                        // keeps a failure here, such as a report with no connections, from hiding
                        // the original error.
                        var logErro = "";
                        try
                        {
                            logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                            (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                            (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                            "***",
                            (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                        }
                        catch { }

                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao carregar o RPT", logErro);
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao carregar o RPT";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao carregar o RPT - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }

                    //Configura a conexão ODBC
                    try
                    {
                        // The request's connection is used only when servidor, banco and usuario
                        // are all filled. Otherwise all five fields are overwritten with values
                        // parsed from the "ConnDB" connection string, and any password or port the
                        // request carried is discarded.
                        bool temConexao = true;
                        if (solicitacaoRelatorio.conexaoBancoDados != null)
                        {
                            if (string.IsNullOrEmpty(solicitacaoRelatorio.conexaoBancoDados.servidor) ||
                                string.IsNullOrEmpty(solicitacaoRelatorio.conexaoBancoDados.banco) ||
                                string.IsNullOrEmpty(solicitacaoRelatorio.conexaoBancoDados.usuario))
                            {
                                temConexao = false;
                            }
                        }
                        else
                        {
                            temConexao = false;
                        }
                        if (temConexao == false)
                        {
                            if (solicitacaoRelatorio.conexaoBancoDados == null)
                                solicitacaoRelatorio.conexaoBancoDados = new ConexaoBancoDados();
                            var CSBuilder = new ConnectionString(ConfigurationManager.ConnectionStrings["ConnDB"].ProviderName, ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                            solicitacaoRelatorio.conexaoBancoDados.servidor = CSBuilder.Servidor;
                            solicitacaoRelatorio.conexaoBancoDados.porta = Convert.ToString(CSBuilder.Porta);
                            solicitacaoRelatorio.conexaoBancoDados.banco = CSBuilder.NomeBanco;
                            solicitacaoRelatorio.conexaoBancoDados.usuario = CSBuilder.Usuario;
                            solicitacaoRelatorio.conexaoBancoDados.senha = CSBuilder.Senha;
                        } // fim if temconexao == false
                        // The "postgresql14" setting must exist and hold a value Convert.ToBoolean
                        // accepts. A missing key fails at ToString and ends in the catch below as
                        // an ODBC error.
                        WebRPT.RPT.RPT.SetOdbcConnection(report
                            , solicitacaoRelatorio.conexaoBancoDados, Convert.ToBoolean(ConfigurationManager.AppSettings["postgresql14"].ToString()));
                    }
                    catch (Exception x)
                    {
                        var logErro = "";
                        try
                        {
                            logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                            (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                            (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                            "***",
                            (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                        }
                        catch { }

                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao configurar a conexão ODBC", logErro);
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao configurar a conexão ODBC";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao configurar a conexão ODBC - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }

                    //Configura os parametros do RPT
                    var nomeParametro = "";
                    // Parameters are set by name first. If any call throws, every parameter is set
                    // again by position, using list order as the index. That retry also rewrites
                    // the ones already set by name.
                    try
                    {
                        foreach (Parametro parametro in solicitacaoRelatorio.parametros)
                        {
                            // Formatted before the call, so when SetParameterValue throws,
                            // nomeParametro names the parameter that failed. A null nome or valor
                            // throws here too and counts as a failed parameter.
                            nomeParametro = string.Format("(Nome: {0}, Valor: {1})", parametro.nome.ToString(), parametro.valor.ToString());
                            report.SetParameterValue(parametro.nome, parametro.valor);
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            int x = 0;
                            foreach (Parametro parametro in solicitacaoRelatorio.parametros)
                            {
                                nomeParametro = string.Format("(Nome: {0}, Valor: {1})", parametro.nome.ToString(), parametro.valor.ToString());
                                // Position x follows the order of solicitacaoRelatorio.parametros.
                                // For example, the third item in the list is assigned to report
                                // parameter index 2.
                                report.SetParameterValue(x, parametro.valor);
                                x++;
                            }
                        }
                        catch (Exception x)
                        {
                            var logErro = "";
                            try
                            {
                                logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                                (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                                "***",
                                (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                            }
                            catch { }

                            log.GravarLog(enuTipoLog.erro, ToString() +
                                ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                            log.GravarLog(enuTipoLog.erro, ToString() +
                                ".Imprimir", "Erro ao configurar os parâmetros no RPT " + nomeParametro, logErro);
                            retornoImpressaoDocumento1.mensagemResposta = "Erro ao configurar os parâmetros no RPT " + nomeParametro;
                            retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                            retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                            var message = (x.Message == null) ? "" : x.Message.ToString();
                            var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                            var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                            retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                            retornoImpressao.mensagemResposta = $"Erro ao configurar os parâmetros no RPT {nomeParametro} - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                            return retornoImpressao;
                        }
                    }

                    // PrintDocument with no printer set refers to the Windows default printer. Its
                    // paper list and default page settings drive the report's paper size and
                    // printer name.
                    using (PrintDocument pd = new PrintDocument())
                    {
                        try
                        {
                            // Records whether a paper size was taken from the printer's own list.
                            // When it stays false, the printer's default paper size is used
                            // instead.
                            var encontrou = false;

                            // Custom paper is only looked up when the report has a paper type with
                            // customizado == 1. The paper is matched by exact PaperName against
                            // the printer's list.
                            if (tipopapelimpressora != null && tipopapelimpressora.customizado == 1)
                            {
                                for (int i = 0; i < pd.PrinterSettings.PaperSizes.Count; i++)
                                {
                                    int rawKind = 0;
                                    try
                                    {
                                        if (pd.PrinterSettings.PaperSizes[i].PaperName == tipopapelimpressora.nome)
                                        {
                                            // Reads the non-public "kind" field of
                                            // System.Drawing's PaperSize and casts that number to
                                            // Crystal's PaperSize enum. An entry that fails to
                                            // read is skipped by the empty catch.
                                            rawKind = Convert.ToInt32(pd.PrinterSettings.PaperSizes[i].GetType().GetField("kind", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pd.PrinterSettings.PaperSizes[i]));
                                            report.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)rawKind;
                                            encontrou = true;
                                            break;
                                        }
                                    }
                                    catch { }
                                }
                                if (encontrou)
                                {
                                    // Saves the default page paper size before the custom form is
                                    // registered. Step 652 later passes it back with valorDefault
                                    // true.
                                    ptReturn = pd.PrinterSettings.DefaultPageSettings.PaperSize;
                                    // Registers the custom form with the paper type's width and
                                    // height on the default printer, then searches the list again
                                    // by name. The match found in the first loop stays in effect
                                    // if the second search finds nothing.
                                    addCustomPaperSize(pd.PrinterSettings.PrinterName, tipopapelimpressora.nome, (float)tipopapelimpressora.largura, (float)tipopapelimpressora.altura, valorDefault: false);

                                    for (int i = 0; i < pd.PrinterSettings.PaperSizes.Count; i++)
                                    {
                                        int rawKind = 0;
                                        try
                                        {
                                            if (pd.PrinterSettings.PaperSizes[i].PaperName == tipopapelimpressora.nome)
                                            {
                                                rawKind = Convert.ToInt32(pd.PrinterSettings.PaperSizes[i].GetType().GetField("kind", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pd.PrinterSettings.PaperSizes[i]));
                                                report.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)rawKind;
                                                encontrou = true;
                                                break;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }


                            // Without a matching custom entry, the default page's RawKind is cast
                            // to Crystal's enum. Any failure is ignored, and the report then keeps
                            // the paper size saved in its template.
                            if (!encontrou)
                            {
                                try
                                {
                                    report.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)pd.PrinterSettings.DefaultPageSettings.PaperSize.RawKind;
                                }
                                catch (Exception) { }
                            }

                            // A positive orientacao is cast straight to Crystal's
                            // PaperOrientation. Zero or a negative value uses the printer's
                            // default orientation.
                            if (relatorio.orientacao > 0)
                            {
                                report.PrintOptions.PaperOrientation = (PaperOrientation)relatorio.orientacao;
                            }
                            else
                            {
                                report.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
                            }

                            try
                            {
                                report.PrintOptions.PrinterName = pd.PrinterSettings.PrinterName;
                            }
                            catch (Exception) { }
                        }
                        catch (Exception x)
                        {
                            // Paper problems are logged but do not stop the report. The fallback
                            // below resets orientation and paper to the printer defaults, and
                            // export continues even if that fails too.
                            var logErro = "";
                            try
                            {
                                logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                                (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                                (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                                "***",
                                (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                            }
                            catch { }

                            log.GravarLog(enuTipoLog.erro, ToString() +
                                ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                            log.GravarLog(enuTipoLog.erro, ToString() +
                                ".Imprimir", "Erro ao trocar a orientação do papel ou tipo papel não definido", logErro);
                            try
                            {
                                report.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation;
                                report.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)pd.PrinterSettings.DefaultPageSettings.PaperSize.RawKind;
                            }
                            catch (Exception y)
                            {
                                log.GravarLog(enuTipoLog.erro, ToString() +
                                    ".Imprimir", y, true, EventoWindowsLog, EventoWindowsFonte);
                                log.GravarLog(enuTipoLog.erro, ToString() +
                                    ".Imprimir", "Uma Impressora default deve ser definida nas impressoras do windows", logErro);

                                // Logs the print file name and the paper list to help diagnose a
                                // missing default printer.
                                if (pd != null)
                                {
                                    if (pd.PrinterSettings != null)
                                    {
                                        log.GravarLog(enuTipoLog.erro, ToString() +
                                        ".Imprimir", pd.PrinterSettings.PrintFileName, pd.PrinterSettings.PaperSizes.ToString());
                                    }
                                }
                            }
                        }
                    }

                    //Carrega o RPT e gera o arquivo
                    try
                    {
                        // Both formats write to the same path derived from nomeArquivoPDF, so a
                        // CSV request gets whatever extension that name has.
                        if (solicitacaoRelatorio.tipoArquivo == tipoGeracao.csv)
                        {
                            // Used as the separator between fields, so each field of a row lands
                            // on its own line. Delimiter "" means values are not wrapped in
                            // quotes.
                            string formatarSeparador = "\r\n";

                            //setar as opções padrão de exportação 
                            CrystalDecisions.Shared.ExportOptions formatOpts = new CrystalDecisions.Shared.ExportOptions();
                            formatOpts.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                            formatOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.CharacterSeparatedValues;

                            //instancia o objeto para o formato CSV  
                            CrystalDecisions.Shared.CharacterSeparatedValuesFormatOptions formatOptions = new CrystalDecisions.Shared.CharacterSeparatedValuesFormatOptions();
                            formatOptions.Delimiter = "";
                            formatOptions.SeparatorText = formatarSeparador;
                            formatOptions.ExportMode = CrystalDecisions.Shared.CsvExportMode.Standard;
                            // Isolated export writes report and group sections separately from the
                            // detail rows.
                            formatOptions.ReportSectionsOption = CrystalDecisions.Shared.CsvExportSectionsOption.ExportIsolated;
                            formatOptions.GroupSectionsOption = CrystalDecisions.Shared.CsvExportSectionsOption.ExportIsolated;

                            formatOpts.ExportFormatOptions = formatOptions;

                            //setar as opções de destino em disco        
                            CrystalDecisions.Shared.DiskFileDestinationOptions destOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                            destOpts.DiskFileName = Path.Combine(diretorioGuidPDFLeitura);

                            //combina as opções de formato com as opções de destino disco
                            formatOpts.ExportDestinationOptions = destOpts;

                            //exporta o relatorio 
                            report.Export(formatOpts);
                        }
                        else
                        {
                            report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, Path.Combine(diretorioGuidPDFLeitura));
                        }

                        try
                        {
                            // Row count of the report after export. It is returned as
                            // quantidadeRegistro.
                            retornoImpressaoDocumento1.quantidadeRegistro = report.Rows.Count;
                        }
                        catch (Exception) { retornoImpressaoDocumento1.quantidadeRegistro = report.Rows.Count; }
                    }
                    catch (Exception x)
                    {
                        var logErro = "";
                        try
                        {
                            logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                          (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                          (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                          "***",
                          (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                        }
                        catch { }

                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao exportar Arquivo", logErro);
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao exportar Arquivo";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao exportar Arquivo - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }

                    //monta o arquivo para retorno
                    try
                    {
                        GroupPath gp = new GroupPath();
                        string sql = string.Empty;
                        ISCRRowsetController sqlController = report.ReportClientDocument.RowsetController;
                        // An empty GroupPath asks the row set controller for the SQL of the whole
                        // report. The statement is returned to the caller as query and written to
                        // the debug log.
                        sqlController.GetSQLStatement((GroupPath)gp, out sql);

                        // Only set when a custom paper form was registered. Width and height are
                        // converted to float through their string form.
                        if (ptReturn != null)
                        {
                            addCustomPaperSize(ptReturn.PaperName, float.Parse(ptReturn.Width.ToString()), float.Parse(ptReturn.Height.ToString()), true);
                        }

                        // The exported file is read back fully into memory. The finally block then
                        // deletes it along with the GUID folder.
                        Byte[] bytes = System.IO.File.ReadAllBytes(Path.Combine(diretorioGuidPDFLeitura));
                        // The raw bytes follow the same null-means-true rule as the ZPL path.
                        if (solicitacaoImpressao.retornarArquivo == null || (bool)(solicitacaoImpressao.retornarArquivo))
                            retornoImpressaoDocumento1.arquivoGerado = bytes;
                        // The Base64 copy is always filled, even when the raw bytes are withheld.
                        retornoImpressaoDocumento1.arquivoGeradoHTML = System.Convert.ToBase64String(bytes);
                        retornoImpressaoDocumento1.query = sql;
                        if (!string.IsNullOrEmpty(sql))
                        {
                            log.GravarLog(enuTipoLog.debug, ToString() +
                        ".Imprimir", String.Format("Query RPT: {0}; SQL: {1}", retornoImpressaoDocumento1.nomeArquivoRPT, sql));
                        }

                        // The document is added to the result only here, after every step has
                        // succeeded. Each error path adds it itself before returning.
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                    }
                    catch (Exception x)
                    {
                        var logErro = "";
                        try
                        {
                            logErro = string.Format("(ServerName: {0}, UserID: {1}, PassWord: {2}, DataBaseName: {3})",
                            (report.DataSourceConnections[0].ServerName == null ? " " : report.DataSourceConnections[0].ServerName),
                            (report.DataSourceConnections[0].UserID == null ? " " : report.DataSourceConnections[0].UserID),
                            "***",
                            (report.DataSourceConnections[0].DatabaseName == null ? " " : report.DataSourceConnections[0].DatabaseName));
                        }
                        catch { }

                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                        log.GravarLog(enuTipoLog.erro, ToString() +
                            ".Imprimir", "Erro ao ler arquivo exportado", logErro);
                        retornoImpressaoDocumento1.mensagemResposta = "Erro ao ler arquivo exportado";
                        retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                        retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                        var message = (x.Message == null) ? "" : x.Message.ToString();
                        var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                        var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                        retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                        retornoImpressao.mensagemResposta = $"Erro ao ler arquivo exportado - Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                        return retornoImpressao;
                    }
                }
                catch (Exception x)
                {
                    // Catches anything the step-level catches do not cover, such as a missing
                    // upload version or a report row not found. The response message then has no
                    // step name.
                    log.GravarLog(enuTipoLog.erro, ToString() +
                      ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                    retornoImpressaoDocumento1.mensagemResposta = x.Message.ToString();
                    retornoImpressaoDocumento1.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                    retornoImpressao.retornoImpressaoDocumento.Add(retornoImpressaoDocumento1);
                    var message = (x.Message == null) ? "" : x.Message.ToString();
                    var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                    var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                    retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                    retornoImpressao.mensagemResposta = $"Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                    return retornoImpressao;
                }
                finally
                {
                    // Runs after every pass, whether it succeeded, continued or returned. The
                    // report is closed and disposed and the GUID folder is deleted, with cleanup
                    // errors ignored.
                    try
                    {
                        if (report != null)
                        {
                            report.Close();
                            ((IDisposable)(report)).Dispose();
                        }
                    }
                    catch { }

                    try
                    {
                        Arquivo.ExcluirDiretorio(diretorio);
                    }
                    catch (Exception) { }
                }
            }

            // Only reached when the loop finishes without returning. With an empty rpts list, the
            // status stays processed and this success message is set.
            if (retornoImpressao.situacaoProcessamentoDocumentos == SituacaoProcessamento.processado)
            {
                retornoImpressao.mensagemResposta = "Arquivo(s) gerado(s) com sucesso";
            }

            return retornoImpressao;
        }

        /// <summary>
        /// Registers or sets a paper form on the default printer through ZENROTORCustomPrintForm.
        /// imprimir calls it with valorDefault true to hand back the saved default size.
        /// </summary>
        private void addCustomPaperSize(string paperName, float width, float height, bool valorDefault)
        {
            ZENROTORCustomPrintForm.AddCustomPaperSizeToDefaultPrinter(paperName, width, height, valorDefault);
        }

        /// <summary>
        /// Same as the overload above, but names the printer explicitly. imprimir calls it with
        /// valorDefault false for the custom paper type.
        /// </summary>
        private void addCustomPaperSize(string printerName, string paperName, float width, float height, bool valorDefault)
        {
            ZENROTORCustomPrintForm.AddCustomPaperSize(printerName, paperName, width, height, valorDefault);
        }

        private void teste(CrystalDecisions.CrystalReports.Engine.ReportDocument pReport)
        {
        }

        private void GravarLogDebugReportGetCommandText(CrystalDecisions.CrystalReports.Engine.ReportDocument pReport, string pNomeRelatorio, long pIdRelatorio, List<Parametro> pParametros)
        {
        }

        /// <summary>
        /// If no parameter object is supplied, one is built from the event log name and source.
        /// Either way, its log flags decide which levels LogIncluir records.
        /// </summary>
        public RPT(
            Repositorio.Services.Maintenance.SolreZo pParametroSistema,
            string pEventoWindowsLog,
            string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            log = new Repositorio.Services.Maintenance.LogIncluir(enuCodigoServico.WebRPT, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        //Incluir os Parametros do Relatório
        public RetornoImpressao importarParametro(long idRelatorio, long idRelatorioUpload)
        {
            // The returned object only has its status and message changed on failure. On success
            // it is returned as constructed.
            RetornoImpressao retornoImpressao = new RetornoImpressao();
            CrystalDecisions.CrystalReports.Engine.ReportDocument report = null;
            string diretorio = "";
            string nomeArquivo = "";

            try
            {
                // Uses a "Temp" folder under the base directory with a GUID file name, so
                // concurrent imports never share a file. The finally block deletes only that file.
                diretorio = string.Format(@"{0}\Temp", AppDomain.CurrentDomain.BaseDirectory);
                if (!Directory.Exists(diretorio))
                {
                    Directory.CreateDirectory(diretorio);
                }
                nomeArquivo = Guid.NewGuid().ToString() + ".rpt";

                string result = "";
                result = "Parâmetros do relatório incluidos com sucesso:";
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (var relatorio_upload_parametroRepositorio = new relatorio_upload_parametroRepositorio(transacao.getContext()))
                    using (var relatorio_uploadRepositorio = new relatorio_uploadRepositorio(transacao.getContext()))
                    using (var relatorioRepositorio = new relatorioRepositorio(transacao.getContext()))
                    {
                        // When idRelatorioUpload matches no upload, the latest upload of
                        // idRelatorio (highest id) is used instead. If neither exists, the failure
                        // ends in the catch below.
                        relatorio_upload relUp = relatorio_uploadRepositorio.Get(x => x.id == idRelatorioUpload).FirstOrDefault();

                        if (relUp == null)
                        {
                            long idUltimaVersao = relatorio_uploadRepositorio.Get(x => x.idrelatorio == idRelatorio).Max(x => x.id);
                            relUp = relatorio_uploadRepositorio.Get(x => x.id == idUltimaVersao).FirstOrDefault();
                        }

                        //Gera o arquivo temporario Rpt
                        Arquivo.gravarArquivo(Path.Combine(diretorio, nomeArquivo), relUp.conteudoarquivo);

                        //Carregar o Crystal com o RPT
                        report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        report.Load(Path.Combine(diretorio, nomeArquivo));

                        CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinitions crParameterFieldDefinitions;
                        int i = 0;

                        // Read from the loaded template, so the stored parameter list always
                        // matches the file's current definitions.
                        crParameterFieldDefinitions = report.DataDefinition.ParameterFields;

                        // Existing parameter rows for this upload are deleted and saved before the
                        // new ones are added, so repeated imports replace the list instead of
                        // adding duplicates.
                        relatorio_upload_parametroRepositorio.Excluir(x => x.idrelatorioupload == relUp.id);
                        relatorio_upload_parametroRepositorio.SaveAll();

                        List<relatorio_upload_parametro> parametros = new List<relatorio_upload_parametro>();

                        // Only definitions with an empty ReportName are stored. sequencia counts
                        // only those kept, starting at 1. For example, with definitions A
                        // (subreport), B and C, B gets 1 and C gets 2.
                        foreach (CrystalDecisions.CrystalReports.Engine.ParameterFieldDefinition crParameterFieldDefinition in crParameterFieldDefinitions)
                        {
                            if (String.IsNullOrEmpty(crParameterFieldDefinition.ReportName))
                            {
                                i++;
                                relatorio_upload_parametro parametro = new relatorio_upload_parametro();
                                parametro.idrelatorioupload = relUp.id;
                                parametro.sequencia = i;
                                parametro.nomeparametro = crParameterFieldDefinition.Name;
                                parametro.tipoparametro = (int)crParameterFieldDefinition.ParameterValueKind;
                                parametro.prompttext = crParameterFieldDefinition.PromptText;

                                // Default values are joined with "|". Defaults 10, 20 and 30 are
                                // stored as "10|20|30"; with no defaults, opcoes is "".
                                string opcoes = "";
                                foreach (CrystalDecisions.Shared.ParameterDiscreteValue o in crParameterFieldDefinition.DefaultValues)
                                {
                                    if (!string.IsNullOrEmpty(opcoes))
                                    {
                                        opcoes += "|";
                                    }
                                    opcoes += o.Value.ToString();
                                }
                                parametro.opcoes = opcoes;
                                // Each row is saved right away, and the returned entity is kept
                                // for the second pass.
                                parametros.Add(relatorio_upload_parametroRepositorio.Adicionar(parametro));

                                relatorio_upload_parametroRepositorio.SaveAll();

                                result = result + Environment.NewLine + "Parâmetro " + parametro.sequencia + ": " + parametro.nomeparametro;
                            }

                        }

                        // Second pass: initial values come from the report client document's data
                        // definition, matched by parameter name. When several discrete initial
                        // values exist, each one is saved in turn, so the last one is what stays
                        // stored.
                        foreach (relatorio_upload_parametro parametro in parametros)
                        {
                            foreach (ISCRParameterField crPrameterField in report.ReportClientDocument.DataDefController.DataDefinition.ParameterFields)
                            {
                                if (parametro.nomeparametro == crPrameterField.Name)
                                {
                                    // Non-discrete values, such as ranges, fail the "as" cast and
                                    // are skipped.
                                    if (crPrameterField.InitialValues != null)
                                    {
                                        foreach (var Valor in crPrameterField.InitialValues)
                                        {
                                            ParameterFieldDiscreteValue parameterFieldDiscreteValue = Valor as ParameterFieldDiscreteValue;
                                            {
                                                if (parameterFieldDiscreteValue != null)
                                                {
                                                    parametro.valordefault = System.Convert.ToString(parameterFieldDiscreteValue.Value);
                                                    parametro.valorparametro = System.Convert.ToString(parameterFieldDiscreteValue.Value);
                                                    relatorio_upload_parametroRepositorio.Atualizar(parametro, new string[] { "valordefault", "valorparametro" });
                                                    relatorio_upload_parametroRepositorio.SaveAll();
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                return retornoImpressao;
            }
            catch (Exception x)
            {
                // Any failure, including in the delete-and-reinsert steps, ends here with the
                // exception text. Rows already saved in earlier steps are not removed by this
                // method.
                log.GravarLog(enuTipoLog.erro, ToString() +
                  ".importarParametro", x, true, EventoWindowsLog, EventoWindowsFonte);
                var message = (x.Message == null) ? "" : x.Message.ToString();
                var innerException = (x.InnerException == null) ? "" : x.InnerException.ToString();
                var stackTrace = (x.StackTrace == null) ? "" : x.StackTrace.ToString();
                retornoImpressao.situacaoProcessamentoDocumentos = SituacaoProcessamento.erro;
                retornoImpressao.mensagemResposta = $"Message: {message};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";

                return retornoImpressao;
            }
            finally
            {
                // Closes the report before deleting the temp file, because Crystal may still have
                // the file open while the report is loaded.
                try
                {
                    if (report != null)
                    {
                        report.Close();
                        ((IDisposable)(report)).Dispose();
                    }
                }
                catch { }

                try
                {
                    if (!String.IsNullOrEmpty(nomeArquivo) && File.Exists(Path.Combine(diretorio, nomeArquivo)))
                    {
                        File.Delete(Path.Combine(diretorio, nomeArquivo));
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Renders a fixed message report with title, message, detail, date and report-name
        /// parameters. It returns the imprimir result only when everything was processed, and null
        /// in every other case, including a missing template and any exception.
        /// </summary>
        private RetornoImpressao gerarPDFRetorno(string pTitulo, string pMensagem, string pDetalhe, string pDataHora, string pRelatorio)
        {
            try
            {
                var sol = new SolicitacaoImpressao();

                relatorio_upload relUp = null;

                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (var relatorioUploadRepositorio = new relatorio_uploadRepositorio(transacao.getContext()))
                    using (var relatorioRepositorio = new relatorioRepositorio(transacao.getContext()))
                    {
                        // The template is found by its file name and autor == 1. Its latest
                        // upload, by highest id, is the version rendered.
                        var rel = relatorioRepositorio.Get(x => x.nomerelatorio == "DratevioI_MensagemErro.rpt" && x.autor == 1).FirstOrDefault();
                        if (rel == null)
                        {
                            return null;
                        }

                        var idUltimaVersao = relatorioUploadRepositorio.Get(x => x.idrelatorio == rel.id).Max(x => x.id);
                        relUp = relatorioUploadRepositorio.Get(x => x.id == idUltimaVersao).FirstOrDefault();

                    }
                }

                if (relUp == null)
                {
                    return null;
                }
                else if (relUp.conteudoarquivo == null)
                {
                    return null;
                }

                // Connection values come from the "Context" connection string. If parsing fails,
                // it is only logged, CSBuilder stays null, the next assignment throws, and the
                // outer catch returns null.
                var conn = new ConexaoBancoDados();
                hConnectionString CSBuilder = null;
                try
                {
                    CSBuilder = new hConnectionString(
                        ConfigurationManager.ConnectionStrings["Context"].ProviderName,
                        ConfigurationManager.ConnectionStrings["Context"].ConnectionString
                        );
                }
                catch (Exception x)
                {
                    log.GravarLog(enuTipoLog.erro, ToString() +
              ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                }

                conn.servidor = CSBuilder.Servidor;
                conn.porta = System.Convert.ToString(CSBuilder.Porta);
                conn.banco = CSBuilder.NomeBanco;
                conn.usuario = CSBuilder.Usuario;
                conn.senha = CSBuilder.Senha;

                // The names must match the parameter names in the message template. imprimir sets
                // them by name first and falls back to position in this list order.
                List<Parametro> parametros = new List<Parametro>();
                Parametro titulo = new Parametro();
                titulo.nome = "titulo";
                titulo.valor = pTitulo;
                parametros.Add(titulo);

                Parametro mensagem = new Parametro();
                mensagem.nome = "mensagem";
                mensagem.valor = pMensagem;
                parametros.Add(mensagem);

                Parametro detalhe = new Parametro();
                detalhe.nome = "detalhe";
                detalhe.valor = pDetalhe;
                parametros.Add(detalhe);

                Parametro data = new Parametro();
                data.nome = "data";
                data.valor = pDataHora;
                parametros.Add(data);

                Parametro erro = new Parametro();
                erro.nome = "relatorio";
                erro.valor = pRelatorio;
                parametros.Add(erro);

                // Both ids are set, so imprimir loads exactly this upload instead of looking for
                // the latest version. The connection is complete, so the ConnDB fallback is not
                // used.
                Repositorio.Entidades.SolreZo.RPT.RPT rpt = new Repositorio.Entidades.SolreZo.RPT.RPT();
                rpt.idRelatorio = relUp.idrelatorio;
                rpt.idRelatorioUpload = relUp.id;
                rpt.conexaoBancoDados = conn;
                rpt.nomeArquivoPDF = "MensagemPDF.pdf";
                rpt.parametros = parametros;
                sol.rpts.Add(rpt);

                // Runs through the full imprimir path, so this method gets the same temp folder
                // handling and paper setup as any other report.
                RetornoImpressao ret = imprimir(sol);
                if (ret.situacaoProcessamentoDocumentos == SituacaoProcessamento.processado)
                {
                    return ret;
                }

                return null;

            }
            catch (Exception x)
            {
                log.GravarLog(enuTipoLog.erro, ToString() +
              ".Imprimir", x, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// The upload's bytes are read as a UTF-8 text template. Its stored query is run with the
        /// request parameters, and the first result row fills the template. Failures are reported
        /// through the returned status instead of being thrown, and imprimir checks that status.
        /// </summary>
        public RetornoImpressaoDocumento MontarArquivoZPL(Repositorio.Entidades.Repositorios.relatorio_upload pRelatorio_upload, Repositorio.Entidades.SolreZo.RPT.RPT pSolicitacaoImpressao, bool pRetornarArquivo)
        {
            RetornoImpressaoDocumento retorno = new RetornoImpressaoDocumento();
            try
            {
                string arq = Encoding.UTF8.GetString(pRelatorio_upload.conteudoarquivo);

                // geraParametrosEtiquetas throws on duplicate parameter names, and
                // trocarParametros throws when the query uses a name the request lacks. Both
                // failures end in this method's catch.
                IDictionary<string, object> parametros = geraParametrosEtiquetas(pSolicitacaoImpressao.parametros);

                //Gera a consulta com os parametros da etiqueta
                var strQueryParams = trocarParametros(pRelatorio_upload.query, parametros);

                // The query runs in its own transaction through a repository that only provides
                // dynamicListFromSql. The request parameters are passed separately, matching the
                // @name placeholders trocarParametros writes.
                IList<IDictionary<string, object>> resOcorren = null;
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (var Repositorio = new ocorrencia_emailconfiguracaoRepositorio(transacao.getContext()))
                    {
                        resOcorren = Repositorio.dynamicListFromSql(strQueryParams, new Dictionary<string, object>(parametros)).ToList();
                    }
                }
                string strEtiqueta = null;
                // With no rows the template is returned unchanged, placeholders included.
                // Otherwise only the first row is used, even when the query returns several.
                if (resOcorren.Count <= 0)
                {
                    strEtiqueta = arq;
                }
                else
                {
                    strEtiqueta = this.replaceQuery(arq, resOcorren.FirstOrDefault());
                }
                // The raw bytes are only returned on request, but the Base64 form is always
                // filled.
                if (pRetornarArquivo)
                    retorno.arquivoGerado = Encoding.UTF8.GetBytes(strEtiqueta);
                retorno.arquivoGeradoHTML = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strEtiqueta));
                retorno.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.processado;
                retorno.mensagemResposta = "Sucesso!";
                retorno.nomeArquivoGerado = pSolicitacaoImpressao.nomeArquivoPDF;
                retorno.query = strQueryParams;
                // Always 1 on success, whatever the number of rows the query returned.
                retorno.quantidadeRegistro = 1;
            }
            catch (Exception ex)
            {
                // Clears the output fields so the caller gets only the status and the exception
                // message.
                retorno.situacaoProcessamentoDocumento = SituacaoProcessamentoDocumento.erro;
                retorno.mensagemResposta = ex.Message;
                retorno.arquivoGerado = null;
                retorno.nomeArquivoGerado = null;
                retorno.query = null;
                retorno.quantidadeRegistro = 0;
            }
            return retorno;
        }

        /// <summary>
        /// Maps each request parameter to a dictionary entry keyed by its name. Duplicate names
        /// make Add throw, and a null name throws as well.
        /// </summary>
        public IDictionary<string, object> geraParametrosEtiquetas(List<Repositorio.Entidades.SolreZo.RPT.Parametro> pParametros)
        {
            IDictionary<string, object> parameters = new Dictionary<string, object>();

            foreach (Repositorio.Entidades.SolreZo.RPT.Parametro item in pParametros)
            {
                parameters.Add(item.nome, item.valor);
            }
            return parameters;
        }

        /// <summary>
        /// Replaces both placeholder spellings for each column of the row. For example, a row with
        /// pedido = 123 turns "{?QUERY pedido}" and "{? QUERY pedido}" into "123", and a null value
        /// becomes an empty string. Matching is case-sensitive, and placeholders with no matching
        /// column are left as they are.
        /// </summary>
        public string replaceQuery(string textoAlteracao, IDictionary<string, object> linha)
        {
            foreach (var param in linha)
            {
                textoAlteracao = textoAlteracao.Replace("{?QUERY " + param.Key + "}", param.Value?.ToString() ?? string.Empty);
                textoAlteracao = textoAlteracao.Replace("{? QUERY " + param.Key + "}", param.Value?.ToString() ?? string.Empty);
            }

            return textoAlteracao;
        }

        public String trocarParametros(String textoAlteracao, IDictionary<String, Object> param)
        {
            // The names are read from this unchanged copy while the replacements go into
            // textoAlteracao, so editing the text does not affect the names being visited.
            String text = textoAlteracao;
            string erroParametro = "";
            try
            {
                // For "where id = '{? PARAM pedido}'" with pedido in param, the quoted form is
                // replaced first, giving "where id = @pedido" without the quotes.
                foreach (string srts in text.GetSubStrings("{? PARAM ", "}"))
                {
                    erroParametro = srts;
                    // Any name the request did not supply stops the replacement here, so the query
                    // never runs with a placeholder left in it.
                    if (!param.ContainsKey(srts))
                        throw new KeyNotFoundException(srts);
                    // o valor vai como parâmetro da consulta (@nome), com ou sem as aspas do texto
                    textoAlteracao = textoAlteracao.Replace("'{? PARAM " + srts + "}'", "@" + srts).Replace("{? PARAM " + srts + "}", "@" + srts);
                }
            }
            catch (Exception)
            {
                // Every failure is rethrown as a plain Exception naming the last parameter
                // reached. If the failure happens before any name is read, that name is empty.
                throw new Exception("Não foi encontrado o parametro para substiruir na query com o nome de " + erroParametro);
            }
            return textoAlteracao;
        }
    }
}

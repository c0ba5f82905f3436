/*
 * Runs the scheduled EDI work. Each active ediprogramacao row read from the repository either
 * imports its pending files or triggers a processing step. For imports, a ProcessamentoEDI source
 * (local folder or FTP) moves incoming files into a per-schedule destination folder and lists what
 * is pending, and an IImport implementation chosen by tipoimportacao imports each file. When that
 * implementation raises Complete, Edi_Complete stores the returned log records and moves the file
 * to backup. Failures are caught per file or per schedule and written to the service log and the
 * Windows event log.
 */
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System;
using System.Linq;
using Repositorio.Util;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using Repositorio.Services.AvaImportaNotaFiscalSimples;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Procedures;
using Repositorio.Services.AvaEDIWCF;
using Repositorio.DAL.ADO.Base;
using Repositorio.DAL.ADO;

namespace Repositorio.Services.AvaImportEdi
{ 
    public class AvaImportEdi 
    {
        public Repositorio.Services.Maintenance.AvaImportEdi ParametroSistema = new Repositorio.Services.Maintenance.AvaImportEdi("AvaImportEdi", "ImportacaoNOTFIS");
        /// <summary>
        /// One logger is shared by both passes: its GravaLog delegate goes to every repository and
        /// the logger itself to each import implementation, so all of them write through this
        /// instance.
        /// </summary>
        private LogIncluir log = new LogIncluir(Enums.enuCodigoServico.AvaImportEdi, "AvaImportEdi", "ImportacaoNOTFIS", null, false, false, false, false, false);

        /// <summary>
        /// Import pass: for each active schedule it stages and lists the files, picks the importer,
        /// then imports file by file, so one failing file stops neither the remaining files nor the
        /// next schedule.
        /// </summary>
        public void executaAgendamentos()
        {
            ProcessamentoEDI edi = null;
            IImport implementation = null;

            IList<FileInfo> listaArquivos = null;

            List<ediprogramacao> agendaList = new ediprogramacaoRepositorio(log.GravaLog)
                .Get(x => x.ativoinativo == 1).ToList();
            foreach (ediprogramacao agendaItem in agendaList)
            {
                string msg = String.Format("Executando agendamento: " + agendaItem.ToString());
                log.GravarLog(Enums.enuTipoLog.Debug,
                            ToString() + ".ExecutaAgendamentos",
                            msg);


                // Origin 1 reads from a local folder; origin 2 reads from FTP using the schedule's
                // host, user, password, port, folder and file mask.
                if (agendaItem.origemimportacao == 1)
                {
                    edi = new EDIArquivo();
                }
                else if (agendaItem.origemimportacao == 2)
                {
                    edi = new EDIFTP(agendaItem.diretorioorigemimportacao, agendaItem.usuarioftpimportacao,
                        agendaItem.senhaftpimportacao, agendaItem.portaftpimportacao.ToString(),
                        agendaItem.caminhopastaftp, agendaItem.mascaraarquivo);
                }

                log.GravarLog(Enums.enuTipoLog.Debug,
                         ToString() + ".ExecutaAgendamentos1bbb",
                         msg);

                try
                {
                    // The third argument is sequencia followed directly by cnpjcpfcodigo
                    // (sequencia 7 and code "123" give "7123"). The folder moveEDI returns
                    // replaces diretoriodestino, so getPendente and later Edi_Complete both use
                    // it.
                    agendaItem.diretoriodestino = edi.moveEDI(agendaItem.diretorioorigemimportacao, agendaItem.diretoriodestino, agendaItem.sequencia.ToString() + agendaItem.cnpjcpfcodigo);

                    log.GravarLog(Enums.enuTipoLog.Debug,
                         ToString() + ".ExecutaAgendamentos1aaa",
                         "paulo aqui: " + agendaItem.diretoriodestino + "\n" + msg);


                    // The backup path gets the same sequencia+cnpjcpfcodigo subfolder, which
                    // Edi_Complete uses as the target for finished files.
                    agendaItem.diretoriobackup = Path.Combine(agendaItem.diretoriobackup, agendaItem.sequencia.ToString() + agendaItem.cnpjcpfcodigo);

                    log.GravarLog(Enums.enuTipoLog.Debug,
                            ToString() + ".ExecutaAgendamentos2",
                            msg);

                    listaArquivos = edi.getPendente(agendaItem.diretoriodestino);
                }
                catch (Exception ex)
                {
                    // A move or listing failure is logged only at Debug level and leaves the list
                    // null, which the file loop below treats as empty.
                    log.GravarLog(Enums.enuTipoLog.Debug, "erroedi", ex);
                    listaArquivos = null;
                }

                if (agendaItem.tipoimportacao == (int)Enums.enuTipodeImportacao.NotFis)
                {
                    implementation = new ImportNOTFIS(log);
                }
                //Nota Fiscal Simples
                //NFS Municipal
                else if ((new int[] { (int)Enums.enuTipodeImportacao.NFSimples, (int)Enums.enuTipodeImportacao.NFSimplesISS }).Contains(agendaItem.tipoimportacao))
                {
                    implementation = new AvaImportaNotaFiscalSimples.AvaImportaNotaFiscalSimples(log);
                }

                log.GravarLog(Enums.enuTipoLog.Debug,
                            ToString() + ".ExecutaAgendamentos3",
                            msg);

                foreach (FileInfo file in listaArquivos ?? new List<FileInfo>())
                {
                    try
                    {
                        // Removing the handler before adding it keeps exactly one Edi_Complete
                        // subscription however many files pass through, so each Complete raise is
                        // handled once.
                        implementation.Complete -= Edi_Complete;
                        implementation.Complete += Edi_Complete;
                        implementation.executeImport(file, agendaItem);
                    }
                    catch (Exception ex)
                    {
                        log.GravarLog(Enums.enuTipoLog.Error, "executaAgendamentos", ex);

                        var err1 = ex.Message == null ? "" : ex.Message.ToString();
                        var err2 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        var err3 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        // The connection string is added to the event text with its password keys
                        // removed.
                        var err4 = ConexaoSemSenha();
                         EventoWindows.GravarEvento("AvaImportEdi", "executaAgendamentos", String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", err1, err2, err3, err4), System.Diagnostics.EventLogEntryType.Error, null);
                    }
                }
            }
        }

        /// <summary>
        /// Processing pass: calls executeProcessing once per active schedule, with the importer
        /// chosen the same way as in executaAgendamentos; no files are moved or listed here.
        /// </summary>
        public void executaProcessamento()
        {
            IImport implementation = null;

            List<ediprogramacao> agendaList = new ediprogramacaoRepositorio(log.GravaLog)
                .Get(x => x.ativoinativo == 1).ToList();

            foreach (ediprogramacao agendaItem in agendaList)
            {
                string msg = String.Format("Executando agendamento: " + agendaItem.ToString());
                log.GravarLog(Enums.enuTipoLog.Debug,
                            ToString() + ".ExecutaAgendamentos",
                            msg);

                if (agendaItem.tipoimportacao == (int)Enums.enuTipodeImportacao.NotFis)
                {
                    implementation = new ImportNOTFIS(log);
                }
                //Nota Fiscal Simples
                //NFS Municipal
                else if ((new int[] { (int)Enums.enuTipodeImportacao.NFSimples, (int)Enums.enuTipodeImportacao.NFSimplesISS }).Contains(agendaItem.tipoimportacao))
                {
                    implementation = new AvaImportaNotaFiscalSimples.AvaImportaNotaFiscalSimples(log);
                }

                try
                {
                    implementation.executeProcessing(agendaItem);
                }
                catch (Exception ex)
                {
                    log.GravarLog(Enums.enuTipoLog.Error, "ExecutaProcessamento", ex);

                    var err1 = ex.Message == null ? "" : ex.Message.ToString();
                    var err2 = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    var err3 = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    var err4 = ConexaoSemSenha();
                     EventoWindows.GravarEvento("AvaImportEdi", "ExecutaProcessamento", String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", err1, err2, err3, err4), System.Diagnostics.EventLogEntryType.Error, null);
                }
            }
        }

        /// <summary>
        /// Parses the ConnDB string as key/value pairs and removes both the Password and Pwd
        /// spellings. A string the builder cannot parse raises ArgumentException, which yields an
        /// empty string so error reporting still completes.
        /// </summary>
        private static string ConexaoSemSenha()
        {
            try
            {
                var builder = new System.Data.Common.DbConnectionStringBuilder();
                builder.ConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;
                builder.Remove("Password");
                builder.Remove("Pwd");
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Handler for IImport.Complete: stores the import's log records, then moves the file from
        /// the schedule's destination folder to its backup folder, using the paths rewritten in
        /// executaAgendamentos.
        /// </summary>
        private void Edi_Complete(object sender, EdiExecuteCompleteEventArgs e)
        {
            new ediprogramacao_logRepositorio(log.GravaLog).insereListaRegistroLog(e.Retorno);
            ProcessamentoEDI.moveEDIBackup(e.Fileinfo, e.Agenda.diretoriodestino, e.Agenda.diretoriobackup);
        }
    }
}

/*
 * Uploads pending export records to SFTP accounts or hands them to a web-service sender, then
 * records each send's outcome on the export record. Records bound for SFTP are grouped by their
 * full connection settings, so each distinct account gets one SFTPHelper connection that is reused
 * for all of its records and closed in a finally block. For each record, ProcessarEnviarSFTP loads
 * the record's binaries from the database, inline or through a remote download. It uploads each
 * binary and checks the remote size. After every send, the caller saves the status, the send time
 * and an attempt counter, writes any error to the record's log and processes child records of
 * parent records.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Data;
using DrateVio.Helpers;
using System.Web.Services.Description;
using Microsoft.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Repositorio.Services.TaltaRix;
using Newtonsoft.Json.Linq;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Errors are caught at three levels. A failing record is logged and the loop moves to the
        /// next record. A failing account, such as a constructor error, is logged and the loop
        /// moves to the next account. Only an error in the grouping itself ends the whole run.
        /// </summary>
        private void ProcessarExportacaoSFTP(Transacao pTransacao, LogIncluir plog, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pLstRegistro)
        {
            try
            {
                // The key includes the password, path and connection type as well as server and
                // user. Two records that differ in any one of these fields get separate
                // connections.
                foreach (var ftpConta in (from x in pLstRegistro
                                        group x by new { x.ftpservidor, x.ftpusuario, x.ftpsenha, x.ftpporta, x.ftpcaminhopasta, x.ftptipoconexao }
                                        into y
                                        select new
                                        {
                                            y.Key.ftpservidor,
                                            y.Key.ftpusuario,
                                            y.Key.ftpsenha,
                                            y.Key.ftpporta,
                                            y.Key.ftpcaminhopasta,
                                            y.Key.ftptipoconexao,
                                            listDoc = y
                                        }).ToList())
                {
                    // This is declared outside the try so the finally block can still close a
                    // connection that was opened before a later error.
                    SFTPHelper sftp = null;

                    try
                    {
                        String servidor = ftpConta.ftpservidor;
                        String login = ftpConta.ftpusuario;
                        String senha = ftpConta.ftpsenha;
                        String porta = ftpConta.ftpporta;
                        String caminhoPasta = ftpConta.ftpcaminhopasta;
                        // Only the value 1 sets the flag. Any other value, including 0, passes
                        // false to SFTPHelper.
                        bool isActiveDirectory = ftpConta.ftptipoconexao == 1;
                        // If this constructor throws, the account-level catch logs it. None of
                        // this account's records is sent or has its status updated in this run.
                        sftp = new SFTPHelper(servidor, login, senha, porta, caminhoPasta, isActiveDirectory);

                        foreach (fnc_exportacaoarquivo_buscaregistro_tipoenvio registro in ftpConta.listDoc)
                        {
                            try
                            {
                                // ProcessarEnviarSFTP reports failures through ret instead of
                                // throwing. An exception here therefore comes from the status
                                // update, the logging or the child processing below.
                                var ret = ProcessarEnviarSFTP(pTransacao, plog, registro, sftp);

                                // A fresh repository is built on the transaction's context for
                                // each record. The status update is saved right away, before the
                                // next record is sent.
                                using (var export = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                                {
                                    var doc = export.Find(registro.id);
                                    if (doc != null)
                                    {
                                        // In this file, situacao 3 marks a failed send and 2 a
                                        // successful one, and dtenvio is cleared on failure.
                                        if (ret.erro)
                                        {
                                            doc.situacao = 3;
                                            doc.emailidmensagem = null;
                                            doc.dtenvio = null;
                                        }
                                        else
                                        {
                                            doc.situacao = 2;
                                            doc.dtenvio = DateTime.Now;
                                        }
                                        // The counter goes up on both success and failure, so it
                                        // counts every send attempt. For example, a record at 2
                                        // becomes 3 after this run whatever the result.
                                        doc.numerotentativaenvio = doc.numerotentativaenvio + 1;
                                        // Only the three named columns are passed to Atualizar for
                                        // the update.
                                        export.Atualizar(doc, new string[] { "situacao", "dtenvio", "numerotentativaenvio" });
                                        export.SaveAll();
                                    }
                                    else
                                    {
                                        // A missing record is only logged. The error log entry and
                                        // child processing below still run for its id.
                                        var msg = String.Format("Processo Abortado! Registro exportação arquivo de código {0} não encontrado.", registro.id);
                                        plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoSFTP.Registro", msg);
                                    }
                                }
                                // The detailed error text from the send is stored in the record's
                                // own log, after the status has been saved.
                                if (ret.erro)
                                {
                                    ExportacaoArquivoIncluirLog(pTransacao, plog, registro.id, ret.mensagem);
                                }

                                // Child records are processed whether this parent's send succeeded
                                // or failed.
                                if (registro.registropai == 1)
                                {
                                    ProcessarExportacaoRegistrosFilhos(registro.id, pTransacao, plog);
                                }
                            }
                            catch (Exception ex)
                            {
                                // If the exception happened before SaveAll, the status and attempt
                                // counter of this record stay as they were. The loop then
                                // continues with the account's next record.
                                plog.GravarLog(enuTipoLog.Erro
                                    ,this.ToString() + ".ProcessarExportacaoSFTP.Registro"
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , ex
                                    , EventoWindowsLog
                                    , EventoWindowsFonte 
                                    ,null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catches errors outside the per-record loop, mainly from building
                        // the SFTP helper. The remaining accounts are still processed.
                        plog.GravarLog(enuTipoLog.Erro
                                    , this.ToString() + ".ProcessarExportacaoSFTP.ftpConta"
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , ex
                                    , EventoWindowsLog
                                    , EventoWindowsFonte
                                    , null);
                    }
                    finally
                    {
                        // The connection is closed whether the account's records succeeded, failed
                        // or were never reached.
                        if (sftp != null)
                        {
                            sftp.desconecta();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only if grouping the list fails, because each account's work has its own
                // catch.
                plog.GravarLog(enuTipoLog.Erro
                , this.ToString() + ".ProcessarExportacaoSFTP"
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , ex
                , EventoWindowsLog
                , EventoWindowsFonte
                , null);
            }
        }
        /// <summary>
        /// Sends every pending binary of one export record through the already-open connection and
        /// stops at the first failure. Files uploaded before that failure stay on the server.
        /// Returns erro false only when every binary was uploaded and passed the size check, or
        /// when no binary matched the filter.
        /// </summary>
        private retProcessarRegistro ProcessarEnviarSFTP(Transacao pTransacao, LogIncluir plog, fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro, SFTPHelper pSFtp)
        {
            // Any path that leaves ret untouched returns its default values.
            retProcessarRegistro ret = new retProcessarRegistro();
            try
            {
                String mensagemAjuste = "";
                String mensagemErro = "";
                // Only binaries whose situacao is 1, 3 or 4 are sent, which includes those with
                // status 3 in the binary table.
                var situacoes = new List<int> { 1, 3, 4 };
                using (var binRepo = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                {
                    // Only tipoarquivo 1 binaries that belong to this export record are selected,
                    // and ToList loads them before the loop starts.
                    var lstBin = binRepo.Get(x => x.idexportacaoarquivo == pRegistro.id
                                            && situacoes.Contains(x.situacao)
                                            && x.tipoarquivo == 1).ToList();
                    foreach (var bin in lstBin)
                    {
                        byte[] m_arquivo = null;
                        string nomearquivo = null;
                        string extensao = null;
                        long tamanho = -1;
                        if (bin.tipoarmazenamento == 1)  //Banco de Dados
                        {
                            using (var arqRepo = new arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                // When the referenced binary is not found, m_arquivo stays null
                                // and the null check further down reports its idarquivobinario.
                                var arq = arqRepo.Find(bin.idarquivobinario);
                                if (arq != null)
                                {
                                    nomearquivo = arq.nomearquivo;
                                    extensao = arq.extensao;
                                    if (arq.tamanho != null) { tamanho = (long)arq.tamanho; }
                                    // A binary with tipoarmazenamento 1 holds its bytes in
                                    // conteudoarquivo. Any other value needs a download from the
                                    // SolreZo service.
                                    if (arq.tipoarmazenamento == 1)
                                    {
                                        m_arquivo = arq.conteudoarquivo;
                                    }
                                    else
                                    {
                                        // Without a base URL no download is possible, so the
                                        // record fails before anything is uploaded.
                                        if (String.IsNullOrEmpty(cUrlSolreZo))
                                        {
                                            ret.erro = true;
                                            ret.mensagem = "Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.";
                                            return ret;
                                        }
                                        try
                                        {
                                            using (WebClient webClient = new WebClient())
                                            {
                                                // The base URL is joined without a separator, so it
                                                // must already end with a slash. For id 42 the
                                                // request goes to the base followed by
                                                // Arquivo.svc/GetArquivoBinario/42.
                                                m_arquivo = webClient.DownloadData(String.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, arq.id));
                                            }
                                        }
                                        catch (Exception exDownload)
                                        {
                                            plog.GravarLog(enuTipoLog.Erro
                                                , this.ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo"
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , null
                                                , exDownload
                                                , EventoWindowsLog
                                                , EventoWindowsFonte
                                                , null);
                                            // The message, inner exception and stack trace are
                                            // flattened into a three-line text that the caller
                                            // stores in the record's log.
                                            var ex = (exDownload.Message == null ? "" : exDownload.Message.ToString());
                                            var inner = (exDownload.InnerException == null ? "" : exDownload.InnerException.ToString());
                                            var stackTrace = (exDownload.StackTrace == null ? "" : exDownload.StackTrace.ToString());
                                            ret.erro = true;
                                            ret.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", ex, inner, stackTrace);
                                            return ret;

                                        }
                                    }
                                }
                            }
                        }
                        else //Outros (Ex: banco de dados em outro serviço
                        {
                            // These binaries carry their own content, name, extension and size, so
                            // no second lookup is needed.
                            m_arquivo = bin.conteudoarquivo;
                            nomearquivo = bin.nomearquivo;
                            extensao = bin.extensao;
                            if (bin.tamanho != null) { tamanho = (long)bin.tamanho; }
                        }

                        // A null here means no bytes were obtained, for example when the
                        // referenced binary is missing or an inline binary has no content. The
                        // message uses idarquivobinario when a reference exists and otherwise the
                        // binary row's own id.
                        if (m_arquivo == null)
                        {
                            ret.erro = true;
                            if (bin.idarquivobinario != null)
                            {
                                ret.mensagem = String.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", bin.idarquivobinario);
                            }
                            else
                            {
                                ret.mensagem = String.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", bin.id);
                            }
                            return ret;
                        }

                        // The stored extension replaces the name's extension, and any dots in it
                        // are removed. For example, nomearquivo "relatorio.txt" with extensao
                        // ".csv" gives "relatorio.csv".
                        var patch_file = String.Format("{0}.{1}", Path.GetFileNameWithoutExtension(nomearquivo), extensao.Replace(".", ""));
                        // The comparison is case-insensitive, so ".CSV" and ".Xls" also match.
                        if (Path.GetExtension(patch_file).ToLower() == ".csv" ||
                            Path.GetExtension(patch_file).ToLower()  == ".xls")
                        {
                            // CSV and XLS bytes are decoded as UTF-8 and encoded again with
                            // Encoding.Default. The byte count can therefore differ from the
                            // stored size.
                            m_arquivo = Encoding.Default.GetBytes(Encoding.UTF8.GetString(m_arquivo));
                        }
                        // Each file gets progress entries in the record's log before the upload
                        // and before the check.
                        ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Gravando arquivo {0}", patch_file));
                        try
                        {
                            using (MemoryStream ms = new MemoryStream(m_arquivo))
                            {
                                // The size is reset to the length of the bytes actually sent. This
                                // means the remote check compares against the converted content,
                                // not against the stored tamanho.
                                tamanho = ms.Length;
                                pSFtp.upload(patch_file, ms);
                            }
                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Verificando Arquivo Gravado {0}", patch_file));
                            // buscaTamanhoArquivo is expected to return -1 when it cannot read the
                            // size, as the message below shows.
                            var tamanhoDestino = pSFtp.buscaTamanhoArquivo(patch_file);
                            if (tamanho != tamanhoDestino)
                            {
                                // An unreadable remote size is only logged. The file is kept and
                                // counts as sent.
                                if (tamanhoDestino == -1)
                                {
                                    ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Não foi possível obter o tamanho do arquivo {0} após upload.", patch_file));
                                }
                                else
                                {
                                    // A known size that differs from the bytes sent means the
                                    // upload is incomplete. The remote file is deleted and the
                                    // record fails.
                                    pSFtp.deleteFile(patch_file);
                                    ret.erro = true;
                                    ret.mensagem = String.Format("Processo Abortado! O arquivo {0} foi corrompido ", patch_file);
                                    return ret;
                                }
                            }


                        }
                        catch (Exception ex)
                        {

                            // Upload or check errors are logged, then reported as a failed result
                            // rather than thrown.
                            plog.GravarLog(enuTipoLog.Erro
                                    , this.ToString() + ".ProcessarExportacaoSFTP"
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , ex
                                    , EventoWindowsLog
                                    , EventoWindowsFonte
                                    , null);
                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Ocorreu um erro ao tentar exportar o arquivo {0}", patch_file));

                            // The file may not exist on the server at this point. Any error from
                            // deleting it is ignored so the original error is the one reported.
                            try
                            {
                                pSFtp.deleteFile(patch_file);
                            }
                            catch { }


                            // This uses the same three-line format as the download error, so every
                            // failure message in the record's log looks alike.
                            var erro = (ex.Message == null ? "" : ex.Message.ToString());
                            var inner = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                            var stackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                            ret.erro = true;
                            ret.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", erro, inner, stackTrace);
                            return ret;
                        }
                    }

                    // Reached only after every selected binary was sent. With zero selected
                    // binaries the record still counts as a success.
                    ret.erro = false;
                    ret.mensagem = "Sucesso!!";
                    
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Erro
                                    , this.ToString() + ".ProcessarExportacaoSFTP"
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , ex
                                    , EventoWindowsLog
                                    , EventoWindowsFonte
                                    , null);

                var erro = (ex.Message == null ? "" : ex.Message.ToString());
                var inner = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                var stackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                ret.erro = true;
                ret.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", erro, inner, stackTrace);
            }
            // Early failures leave with return ret inside the loop. This line returns the success
            // result or the result set in the outer catch.
            return ret;
        }
        /// <summary>
        /// Sends each record through ProcessarEnviarWebService and saves the outcome in the same
        /// way as the SFTP path, with dtalt also refreshed. The only catch surrounds the whole
        /// loop, so an exception from one record skips all records after it.
        /// </summary>
        private void ProcessarExportacaoWebService(Transacao pTransacao, LogIncluir plog, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pLstRegistro)
        {
            try
            {
                foreach (var registro in pLstRegistro)
                {
                    // The send result decides the status below. An exception raised here reaches
                    // the outer catch and ends the loop.
                    var ret = ProcessarEnviarWebService(pTransacao, plog, registro);

                    using (var export = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                    {
                        var doc = export.Find(registro.id);
                        if (doc != null)
                        {
                            if (ret.erro)
                            {
                                doc.situacao = 3;
                                doc.dtenvio = null;
                            }
                            else
                            {
                                doc.situacao = 2;
                                doc.dtenvio = DateTime.Now;
                            }
                            // Unlike the SFTP path, the change time is also set, and it is
                            // included in the updated columns.
                            doc.dtalt = DateTime.Now;
                            // The attempt counter goes up on both outcomes, the same as in the
                            // SFTP path.
                            doc.numerotentativaenvio = doc.numerotentativaenvio + 1;
                            export.Atualizar(doc, new string[] { "situacao", "dtenvio", "dtalt", "numerotentativaenvio"});
                            export.SaveAll();
                        }
                        else
                        {
                            var msg = String.Format("Processo Abortado! Registro exportação arquivo de código {0} não encontrado.", registro.id);
                            // The missing record is only logged. Its error entry and any child
                            // processing still run below.
                            plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoWebService.Registro", msg);
                        }
                    }
                    if (ret.erro)
                    {
                        // The failure text is stored in the record's own log after the status has
                        // been saved.
                        ExportacaoArquivoIncluirLog(pTransacao, plog, registro.id, ret.mensagem);
                    }

                    if (registro.registropai == 1)
                    {
                        // Child records are processed whether or not the parent's send succeeded.
                        ProcessarExportacaoRegistrosFilhos(registro.id, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception. Any records after the one that failed stay unsent until a
                // later run.
                plog.GravarLog(enuTipoLog.Erro
                , this.ToString() + ".ProcessarExportacaoWebService"
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , ex
                , EventoWindowsLog
                , EventoWindowsFonte
                , null);
            }
        }

    }
}

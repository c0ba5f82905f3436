/*
 * Uploads the files attached to one export record to an FTP or FTPS server, in two methods of the
 * partial class TaltaRix that follow the same steps. Each method queries the record's file links
 * and gets each file's bytes from the link row itself, from a stored binary row, or by downloading
 * them from the service at cUrlSolreZo. It then builds the target name from the stored name and
 * extension, re-encodes CSV and XLS content, and sends the bytes. Both stop at the first file that
 * fails and report the outcome through the erro flag and mensagem of a retProcessarRegistro. Files
 * sent before that failure are not removed from the server.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Repositorio.Entidades.Funcoes;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using Repositorio.Util;
using System.Data;
using System.Net.Mail;
using System.Net;
using System.Diagnostics;
using System.Data.SqlClient;


namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Sends every qualifying file of pRegistro through pFtp, one at a time and in query order,
        /// and writes progress messages against pRegistro.id with ExportacaoArquivoIncluirLog. The
        /// result has erro false only when every file was uploaded and passed the size check. Any
        /// failure returns at once with erro true.
        /// </summary>
        private retProcessarRegistro ProcessarEnviarFTP(Transacao pTransacao, Maintenance.LogIncluir plog, fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro, FTPHelperExportacao pFtp)
        {
            // Starts with erro unset, so each exit path below must fill both erro and mensagem
            // before it returns.
            retProcessarRegistro ret = new retProcessarRegistro();

            try
            {
                using (var arquivoRep = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                {
                    // Loads the links into a list before the loop starts, so the loop does not
                    // iterate over an open query while other repositories are used on the same
                    // context. Only links whose situacao is 1, 3 or 4 and whose tipoarquivo is 1
                    // are sent. If none match, the loop is skipped and the method reports success.
                    foreach (exportacaoarquivo_arquivobinario item in arquivoRep.Get(x => x.idexportacaoarquivo == pRegistro.id && (new List<int> { 1, 3, 4 }).Contains(x.situacao) && x.tipoarquivo == 1).ToList())
                    {
                        byte[] arquivo = null;
                        string nomearquivo = null, extarquivo = null;

                        // When tipoarmazenamento is 1, the link row points to a separate
                        // arquivobinario row that holds the name, extension and content. Otherwise
                        // those values are read from the link row itself.
                        if (item.tipoarmazenamento == 1)
                        {
                            using (var arquivoBinarioRep = new arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                var arqBinario = arquivoBinarioRep.Find(item.idarquivobinario);

                                // If no row exists for idarquivobinario, arquivo stays null and
                                // the null check further down aborts with the id in the message.
                                if (arqBinario != null)
                                {
                                    nomearquivo = arqBinario.nomearquivo;
                                    extarquivo = arqBinario.extensao;
                                    int? tamArquivo = arqBinario.tamanho;

                                    // The binary row has its own tipoarmazenamento. When it is 1,
                                    // the content is stored in the row; any other value means the
                                    // bytes must be fetched over HTTP.
                                    if (arqBinario.tipoarmazenamento == 1)
                                    {
                                        arquivo = arqBinario.conteudoarquivo;
                                    }
                                    else
                                    {
                                        // The download URL is built from cUrlSolreZo, so an empty
                                        // or null value aborts before any request is made.
                                        if (string.IsNullOrEmpty(cUrlSolreZo))
                                        {
                                            ret.erro = true;
                                            ret.mensagem = "Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.";

                                            return ret;
                                        }

                                        try
                                        {
                                            using (var webClientArqBinario = new WebClient())
                                            {
                                                arquivo = webClientArqBinario.DownloadData(string.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, arqBinario.id));
                                            }
                                        }
                                        catch (Exception e1)
                                        {
                                            // A failed download is logged and turned into an error
                                            // result here, so it never reaches the outer catch.
                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e1, EventoWindowsLog, EventoWindowsFonte);

                                            string mensagem1 = (e1.Message == null ? "" : e1.Message.ToString());
                                            string innerException1 = (e1.InnerException == null ? "" : e1.InnerException.ToString());
                                            string stackTrace1 = (e1.StackTrace == null ? "" : e1.StackTrace.ToString());

                                            ret.erro = true;
                                            ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem1, innerException1, stackTrace1);

                                            return ret;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The link row carries its own content, name and extension, and no
                            // second query is needed.
                            arquivo = item.conteudoarquivo;
                            nomearquivo = item.nomearquivo;
                            extarquivo = item.extensao;
                            int? tamArquivo = item.tamanho;
                        }

                        // This covers both a missing binary row and a row or link whose content
                        // column is null. The message names idarquivobinario when one is set and
                        // otherwise the link's own id.
                        if (arquivo == null)
                        {
                            ret.erro = true;
                            if (item.idarquivobinario != null)
                                ret.mensagem = string.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", item.idarquivobinario);
                            else
                                ret.mensagem = string.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", item.id);

                            return ret;
                        }

                        // Keeps the base name without any directory or old extension and removes
                        // every dot from the stored extension. For example, nomearquivo
                        // "dados.txt" with extarquivo ".csv" gives "dados.csv", and ".tar.gz"
                        // would become "targz". A null extarquivo throws here and is handled by
                        // the outer catch.
                        string novoNomeArquivo = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(nomearquivo), extarquivo.Replace(".", ""));

                        if (Path.GetExtension(novoNomeArquivo).ToLower() == ".csv" || Path.GetExtension(novoNomeArquivo).ToLower() == ".xls")
                        {
                            // Decodes the bytes as UTF-8 and re-encodes them with
                            // Encoding.Default, which is the system ANSI code page on .NET
                            // Framework. For instance, "é" shrinks from two bytes to one in a
                            // single-byte code page, and characters the code page lacks are
                            // replaced. The new length is the one the size check below compares
                            // against.
                            arquivo = Encoding.Default.GetBytes(Encoding.UTF8.GetString(arquivo));
                        }

                        // Stays at -1 only if the stream cannot be built. Otherwise it equals the
                        // byte count of arquivo after any re-encoding.
                        long lenBefore = -1;
                        using (MemoryStream mStreamBefore = new MemoryStream(arquivo))
                        {
                            lenBefore = mStreamBefore.Length;
                        }

                        try
                        {
                            #region "UPLOAD"

                            // The progress message is written before the upload, so a failed
                            // upload still leaves a record of which file was being written.
                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Gravando arquivo {0}", novoNomeArquivo));

                            pFtp.uploadByteArray(novoNomeArquivo, arquivo);

                            #endregion

                            #region "ARQUIVO VALIDADO"

                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Verificando Arquivo Gravado {0}", novoNomeArquivo));

                            // Reads back the remote size, looking the file up by its name in upper
                            // case in the helper's current directory. A value of -1 is treated as
                            // "size unknown".
                            long lenAfter = pFtp.listarArquivoDetalhe("", novoNomeArquivo.ToUpper()).Size;

                            // When the sizes match, the file counts as sent and the loop moves on
                            // to the next link.
                            if (lenBefore != lenAfter)
                            {
                                // An unknown remote size is only logged and the upload is
                                // accepted, so this case does not abort the export.
                                if (lenAfter == -1)
                                {
                                    ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Não foi possível obter o tamanho do arquivo {0} após upload.", novoNomeArquivo));
                                }
                                else
                                {
                                    // A known size that differs from the local byte count means a
                                    // truncated or altered file. The remote copy is removed before
                                    // the method aborts, so no partial file is left under that
                                    // name.
                                    pFtp.deleteFile(novoNomeArquivo);

                                    ret.erro = true;
                                    ret.mensagem = string.Format("Processo Abortado! O arquivo {0} foi corrompido ", novoNomeArquivo);

                                    return ret;
                                }
                            }

                            #endregion
                        }
                        catch (Exception e2)
                        {
                            // Covers exceptions from the upload, the size lookup, the delete above
                            // and the log calls in this block.
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarFTP", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e2, EventoWindowsLog, EventoWindowsFonte);

                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Ocorreu um erro ao tentar exportar o arquivo {0}", novoNomeArquivo));

                            // Makes a best-effort removal of whatever was written. Errors from the
                            // delete are swallowed so that the original exception is the one
                            // reported.
                            try { pFtp.deleteFile(novoNomeArquivo); }
                            catch { }

                            // Each part falls back to an empty string when it is null, so
                            // string.Format gets three values in all cases.
                            string mensagem2 = (e2.Message == null ? "" : e2.Message.ToString());
                            string innerException2 = (e2.InnerException == null ? "" : e2.InnerException.ToString());
                            string stackTrace2 = (e2.StackTrace == null ? "" : e2.StackTrace.ToString());

                            ret.erro = true;
                            ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem2, innerException2, stackTrace2);

                            return ret;
                        }
                    }
                }

                // Reached only after every link has been processed without an early return.
                ret.erro = false;
                ret.mensagem = "Sucesso!";
            }
            catch (Exception e) //GeraLog+
            {
                // Catches anything outside the per-file handling, such as the link query, Find, or
                // building the name from a null extension.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarFTP", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);

                string mensagem = (e.Message == null ? "" : e.Message.ToString());
                string innerException = (e.InnerException == null ? "" : e.InnerException.ToString());
                string stackTrace = (e.StackTrace == null ? "" : e.StackTrace.ToString());

                ret.erro = true;
                ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem, innerException, stackTrace);
            }

            return ret;
        }

        /// <summary>
        /// Uses the same selection and file resolution as ProcessarEnviarFTP but sends through one
        /// of two FTPS helpers. Success is judged by the helper's return code rather than by a size
        /// check.
        /// </summary>
        private retProcessarRegistro ProcessarEnviarFTPS(Transacao pTransacao, Maintenance.LogIncluir plog, fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro, FTPSHelper pFtp, FTPSHelperWinSCP pFtpWinSCP)
        {
            retProcessarRegistro ret = new retProcessarRegistro();

            try
            {
                using (var arquivoRep = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                {
                    // Uses the same filter as the FTP path: situacao 1, 3 or 4 and tipoarquivo 1,
                    // materialised into a list before the loop runs.
                    foreach (exportacaoarquivo_arquivobinario item in arquivoRep.Get(x => x.idexportacaoarquivo == pRegistro.id && (new List<int> { 1, 3, 4 }).Contains(x.situacao) && x.tipoarquivo == 1).ToList())
                    {
                        byte[] arquivo = null;
                        string nomearquivo = null, extarquivo = null;

                        // As in the FTP path, tipoarmazenamento 1 means the content is read from
                        // or through an arquivobinario row.
                        if (item.tipoarmazenamento == 1)
                        {
                            using (var arquivoBinarioRep = new arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                var arqBinario = arquivoBinarioRep.Find(item.idarquivobinario);

                                if (arqBinario != null)
                                {
                                    nomearquivo = arqBinario.nomearquivo;
                                    extarquivo = arqBinario.extensao;
                                    int? tamArquivo = arqBinario.tamanho;

                                    if (arqBinario.tipoarmazenamento == 1)
                                    {
                                        arquivo = arqBinario.conteudoarquivo;
                                    }
                                    else
                                    {
                                        // An empty cUrlSolreZo aborts before any request, since it
                                        // is the prefix of the download URL.
                                        if (string.IsNullOrEmpty(cUrlSolreZo))
                                        {
                                            ret.erro = true;
                                            ret.mensagem = "Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.";

                                            return ret;
                                        }

                                        try
                                        {
                                            using (var webClientArqBinario = new WebClient())
                                            {
                                                arquivo = webClientArqBinario.DownloadData(string.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, arqBinario.id));
                                            }
                                        }
                                        catch (Exception e1)
                                        {
                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e1, EventoWindowsLog, EventoWindowsFonte);

                                            string mensagem1 = (e1.Message == null ? "" : e1.Message.ToString());
                                            string innerException1 = (e1.InnerException == null ? "" : e1.InnerException.ToString());
                                            string stackTrace1 = (e1.StackTrace == null ? "" : e1.StackTrace.ToString());

                                            ret.erro = true;
                                            ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem1, innerException1, stackTrace1);

                                            return ret;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reads the content, name and extension from the link row itself.
                            arquivo = item.conteudoarquivo;
                            nomearquivo = item.nomearquivo;
                            extarquivo = item.extensao;
                            int? tamArquivo = item.tamanho;
                        }

                        // Aborts when no content was found. The message shows idarquivobinario
                        // when it is set and otherwise the link id.
                        if (arquivo == null)
                        {
                            ret.erro = true;
                            if (item.idarquivobinario != null)
                                ret.mensagem = string.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", item.idarquivobinario);
                            else
                                ret.mensagem = string.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", item.id);

                            return ret;
                        }

                        // Builds the name the same way as the FTP path, so "dados.txt" with ".csv"
                        // becomes "dados.csv".
                        string novoNomeArquivo = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(nomearquivo), extarquivo.Replace(".", ""));

                        // Converts CSV and XLS content from UTF-8 to Encoding.Default bytes before
                        // the upload, as in the FTP path.
                        if (Path.GetExtension(novoNomeArquivo).ToLower() == ".csv" || Path.GetExtension(novoNomeArquivo).ToLower() == ".xls")
                        {
                            arquivo = Encoding.Default.GetBytes(Encoding.UTF8.GetString(arquivo));
                        }

                        using (MemoryStream mStreamBefore = new MemoryStream(arquivo))
                        {
                            long lenBefore = mStreamBefore.Length;
                        }

                        try
                        {
                            #region "UPLOAD"

                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Gravando arquivo {0}", novoNomeArquivo));

                            // Stays 0 unless a helper returns a value. Only 1 is treated as
                            // success.
                            int retUpload = 0;

                            // A system parameter chooses between the WinSCP-based helper and
                            // FTPSHelper. Both receive the same bytes and name.
                            if (ParametroSistema.UsarUploadFTPWinSCP)
                            {
                                retUpload = pFtpWinSCP.Upload(arquivo, novoNomeArquivo);
                            }
                            else
                            {
                                retUpload = pFtp.Upload(arquivo, novoNomeArquivo);
                            }

                            // A return code other than 1 aborts without deleting anything on the
                            // server, unlike the FTP path's size-mismatch handling.
                            if (retUpload != 1)
                            {
                                ret.erro = true;
                                ret.mensagem = string.Format("Processo Abortado! Houve um erro ao tentar fazer upload do arquivo {0}.", novoNomeArquivo);

                                return ret;
                            }

                            #endregion
                        }
                        catch (Exception e2)
                        {
                            // Exceptions from either helper or from the progress log land here. No
                            // remote delete is attempted on this path.
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarFTPS", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e2, EventoWindowsLog, EventoWindowsFonte);

                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Ocorreu um erro ao tentar exportar o arquivo {0}", novoNomeArquivo));

                            string mensagem2 = (e2.Message == null ? "" : e2.Message.ToString());
                            string innerException2 = (e2.InnerException == null ? "" : e2.InnerException.ToString());
                            string stackTrace2 = (e2.StackTrace == null ? "" : e2.StackTrace.ToString());

                            ret.erro = true;
                            ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem2, innerException2, stackTrace2);

                            return ret;
                        }
                    }
                }

                // Set only after all links were uploaded with a return code of 1.
                ret.erro = false;
                ret.mensagem = "Sucesso!";
            }
            catch (Exception e) //GeraLog+
            {
                // Handles errors outside the per-file try, such as the link query or a null
                // extension while building the name.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.ErroTratado, ToString() + ".ProcessarEnviarFTPS", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);

                string mensagem = (e.Message == null ? "" : e.Message.ToString());
                string innerException = (e.InnerException == null ? "" : e.InnerException.ToString());
                string stackTrace = (e.StackTrace == null ? "" : e.StackTrace.ToString());

                ret.erro = true;
                ret.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", mensagem, innerException, stackTrace);
            }

            // Returns the success result or the error filled in by the outer catch.
            return ret;
        }
    }
}

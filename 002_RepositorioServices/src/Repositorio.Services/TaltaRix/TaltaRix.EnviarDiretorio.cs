/*
 * Copies the pending files of each directory-type export record into that record's export folder,
 * then stores whether the send succeeded. ProcessarExportacaoDiretorio walks the record list. For
 * each record it calls ProcessarEnviarDiretorio, then writes the outcome to the exportacaoarquivo
 * row through a repository built on the transaction's context, and finally hands parent records on
 * to ProcessarExportacaoRegistrosFilhos. ProcessarEnviarDiretorio gets each file's bytes from the
 * row itself, from the arquivobinario table or by HTTP download from the SolreZo service. It
 * writes the file and checks the size on disk, stopping at the first failure. Every outcome comes
 * back as a retProcessarRegistro holding erro and mensagem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Repositorios.Enums;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.TaltaRix
{
public partial class TaltaRix
    {
        /// <summary>
        /// Handles records in list order, each one completely (send, status update, error log,
        /// children) before the next. An exception anywhere is logged once, and the records after
        /// it are skipped.
        /// </summary>
        private void ProcessarExportacaoDiretorio(Transacao pTransacao,
                                                  LogIncluir plog,
                                                  List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pLstRegistro)
        {
            try
            {
                foreach (var item in pLstRegistro)
                {
                    // The send runs first so that its outcome can drive the status update just
                    // below.
                    var retorno = ProcessarEnviarDiretorio(pTransacao, plog, item);
                    // A new repository is created for each record, on the same context as the
                    // transaction. The row is then read again by id, because the list item is a
                    // query result and not the tracked entity.
                    using (exportacaoarquivoRepositorio lexportacaoarquivoRepositorio = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                    {
                        var exportacaoarquivo = lexportacaoarquivoRepositorio.Find(item.id);
                        if (exportacaoarquivo != null)
                        {
                            // A failure sets the Erro status and clears dtenvio. A success sets
                            // Enviado and stamps the current local time.
                            if (retorno.erro)
                            {
                                exportacaoarquivo.situacao = (int?)enuExportacaoArquivoSituacao.Erro;
                                exportacaoarquivo.dtenvio = null;
                            }
                            else
                            {
                                exportacaoarquivo.situacao = (int?)enuExportacaoArquivoSituacao.Enviado;
                                exportacaoarquivo.dtenvio = DateTime.Now;
                            }
                            // The attempt counter goes up on both success and failure, so it
                            // counts every try. For example, 2 becomes 3 after this pass.
                            exportacaoarquivo.numerotentativaenvio = exportacaoarquivo.numerotentativaenvio + 1;
                            // Only the three changed column names are passed, and SaveAll saves
                            // this record's status before the next record is touched.
                            lexportacaoarquivoRepositorio.Atualizar(exportacaoarquivo,
                                                                       "situacao",
                                                                       "dtenvio",
                                                                       "numerotentativaenvio");
                            lexportacaoarquivoRepositorio.SaveAll();
                        }
                        else
                        {
                            // A missing row is only logged. The loop goes on to the next record,
                            // and the error log and child processing below still run for this id.
                            var mensagem = string.Format("Processo Abortado! Registro exportação arquivo de código {0} não encontrado.", item.id);
                            plog.GravarLog(enuTipoLog.Erro,
                                                             this.ToString() + ".ProcessarExportacaoDiretorio.Registro",
                                                             mensagem);
                        }
                    }
                    // The error text is added to the record's own export log after the status
                    // save, so it appears next to the steps ProcessarEnviarDiretorio logged.
                    if (retorno.erro)
                    {
                        this.ExportacaoArquivoIncluirLog(pTransacao, plog, item.id, retorno.mensagem);
                    }

                    // Children are processed whenever registropai is 1, whether the parent's send
                    // failed or not.
                    if (item.registropai == 1)
                    {
                        ProcessarExportacaoRegistrosFilhos(item.id, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs to both the application log and the Windows event log, using the class's
                // EventoWindowsLog and EventoWindowsFonte settings.
                plog.GravarLog(enuTipoLog.Erro,
                                                 this.ToString() + ".ProcessarExportacaoDiretorio",
                                                 null, null, null, null, null, null, null,
                                                 null, null, null, null, null, null, null,
                                                 ex,
                                                 EventoWindowsLog,
                                                 EventoWindowsFonte);
            }
        }

        
        /// <summary>
        /// Writes every pending principal file of one export record into
        /// pRegistro.diretorioexportacao. It returns at the first file that fails, so files written
        /// before it stay in the folder and later files are not attempted. If no file is pending,
        /// the loop body never runs and the result is still success.
        /// </summary>
        private retProcessarRegistro ProcessarEnviarDiretorio(Transacao pTransacao,
                                                             LogIncluir plog,
                                                             fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro)
        {
            // erro and mensagem start unset and are only filled on one of the return paths below.
            retProcessarRegistro lretorno = new retProcessarRegistro();
            try
            {
                // The folder is checked before anything is logged or queried, so a record with no
                // folder leaves no trace in its export log.
                if (string.IsNullOrEmpty(pRegistro.diretorioexportacao))
                {
                    lretorno.erro = true;
                    lretorno.mensagem = string.Format("Processo Abortado! O diretório não foi informado.");
                    return lretorno;
                }
                // These progress lines go to the record's export log, so the log shows how far the
                // send got before any abort.
                this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Exportando Arquivo Via Diretorio {0}", pRegistro.diretorioexportacao));
                this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Buscando Arquivos pendentes de envio"));
                using (exportacaoarquivo_arquivobinarioRepositorio lexportacaoarquivo_arquivobinarioRepositorio = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                {
                    // Selects the record's binary rows whose situacao is one of the three listed
                    // values, so rows that failed before are retried. Only rows of type Principal
                    // are taken. ToList loads them all before the loop starts.
                    foreach (var itemArquivo in lexportacaoarquivo_arquivobinarioRepositorio.Get(x => x.idexportacaoarquivo == pRegistro.id
                                                                                                        && new List<int>
                                                                                                                {
                                                                                                                    (int)enuAvailable.Yes,
                                                                                                                    (int)enuExportacaoArquivoBinarioSituacao.Erro,
                                                                                                                    (int)enuExportacaoArquivoBinarioSituacao.ErroTentativa,
                                                                                                                }.Contains(x.situacao)
                                                                                                        && x.tipoarquivo == (int)enuTipoArquivo.Principal).ToList())
                    {
                        byte[] larqContent = null;
                        string lnomearquivo = null;
                        string lextensao = null;

                        // Banco on the link row means the content lives in a separate
                        // arquivobinario row, found through idarquivobinario. Any other value
                        // means the link row carries the content itself.
                        if (itemArquivo.tipoarmazenamento == (int?)enuTipoArmazenamento.Banco)
                        {
                            using (arquivobinarioRepositorio larquivobinarioRepositorio = new arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                // If the lookup returns null, larqContent stays null, and the
                                // check after this block reports the missing binary.
                                var arquivobinario = larquivobinarioRepositorio.Find(itemArquivo.idarquivobinario);
                                if (arquivobinario != null)
                                {
                                    lnomearquivo = arquivobinario.nomearquivo;
                                    lextensao = arquivobinario.extensao;
                                    int? num;
                                    int lnumtamanhoarquivo = (num = (arquivobinario.tamanho)).HasValue ? num.GetValueOrDefault() : 0;

                                    // The binary row has its own storage type. Banco means the
                                    // bytes are in conteudoarquivo, and anything else means they
                                    // must be downloaded from SolreZo.
                                    if (arquivobinario.tipoarmazenamento == (int?)enuTipoArmazenamento.Banco)
                                    {
                                        larqContent = arquivobinario.conteudoarquivo;
                                    }
                                    else
                                    {
                                        // With no SolreZo base URL the download cannot be built,
                                        // so the whole record aborts.
                                        if (string.IsNullOrEmpty(cUrlSolreZo))
                                        {
                                            lretorno.erro = true;
                                            lretorno.mensagem = string.Format("Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.");
                                            return lretorno;
                                        }

                                        try
                                        {
                                            using (var client = new WebClient())
                                            {
                                                // The id is appended directly after the base URL. A
                                                // base ending in a slash gives base +
                                                // Arquivo.svc/GetArquivoBinario/42 for binary id 42,
                                                // while a base without the slash runs the segments
                                                // together.
                                                larqContent = client.DownloadData(string.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, arquivobinario.id));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed download is logged and ends the record at
                                            // once with the exception details. The outer catch
                                            // never sees it.
                                            plog.GravarLog(enuTipoLog.Erro,
                                                           this.ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo",
                                                           null, null, null, null, null, null, null,
                                                           null, null, null, null, null, null, null,
                                                           ex,
                                                           EventoWindowsLog,
                                                           EventoWindowsFonte);

                                            // Each part falls back to an empty string when it is
                                            // null, so the formatted message never contains the
                                            // word null.
                                            string Message = ex.Message == null ? "" : ex.Message.ToString();
                                            string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                            string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                            lretorno.erro = true;
                                            lretorno.mensagem = string.Format("Message: {0}," + Environment.NewLine +
                                                                              " InnerException: {1}," + Environment.NewLine +
                                                                              " StackTrace: {2}",
                                                                          Message,
                                                                          InnerException,
                                                                          StackTrace
                                                                          );
                                            return lretorno;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the link row holds the data, the name, extension and bytes all
                            // come from it.
                            larqContent = itemArquivo.conteudoarquivo;
                            lnomearquivo = itemArquivo.nomearquivo;
                            lextensao = itemArquivo.extensao;
                            int? num;
                            int lnumtamanhoarquivo = (num = (itemArquivo.tamanho)).HasValue ? num.GetValueOrDefault() : 0;
                        }

                        // Null content covers a binary row that was not found, or one with no
                        // stored or downloaded bytes. The message names the binary id if one is
                        // linked and otherwise the link row's id.
                        if (larqContent == null)
                        {
                            lretorno.erro = true;
                            if (itemArquivo.idarquivobinario != null)
                            {
                                lretorno.mensagem = string.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", itemArquivo.idarquivobinario);
                            }
                            else
                            {
                                lretorno.mensagem = string.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", itemArquivo.id);
                            }
                            return lretorno;
                        }

                        // Keeps only the base name and takes the extension from the separate field
                        // without its dots. For example, name "relatorio.txt" with extension
                        // ".csv" gives "relatorio.csv". GetFileNameWithoutExtension also drops any
                        // directory part of the name.
                        string lstrNomeArquivo = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(lnomearquivo), lextensao.Replace(".", ""));
                        // Only .csv and .xls, in any letter case, are re-encoded. All other types
                        // are written byte for byte.
                        if (Path.GetExtension(lstrNomeArquivo).ToLower() == ".csv" || Path.GetExtension(lstrNomeArquivo).ToLower() == ".xls")
                        {
                            // Decodes the bytes as UTF-8 and re-encodes them in the platform's
                            // default encoding. Under a Windows-1252 default, "é" goes from two
                            // bytes to one, so the written size can differ from the stored
                            // tamanho.
                            larqContent = System.Text.Encoding.Default.GetBytes(System.Text.Encoding.UTF8.GetString(larqContent));
                        }

                        try
                        {
                            // Holds the byte count actually written. -1 is only the starting
                            // value, because it is replaced with stream.Length before any
                            // comparison.
                            long lnumTamanhoArquivo = -1;
                            using (var stream = new MemoryStream(larqContent))
                            {
                                lnumTamanhoArquivo = stream.Length;
                                this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Gravando arquivo {0}", lstrNomeArquivo));
                                // A false return from gravarArquivo aborts the record with a
                                // message naming both the file and the folder.
                                if (!Arquivo.gravarArquivo(Path.Combine(pRegistro.diretorioexportacao, string.Format("{0}", lstrNomeArquivo)), stream))
                                {
                                    lretorno.erro = true;
                                    lretorno.mensagem = string.Format("Processo Abortado! Não foi possivel salvar o arquivo {0} no diretório {1}",
                                                                      lstrNomeArquivo, pRegistro.diretorioexportacao);
                                    return lretorno;
                                }
                            }
                            this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Verificando Arquivo Gravado {0}", lstrNomeArquivo));
                            // The written file's size is read back from disk and compared with the
                            // in-memory length.
                            long lnumTamanhoArquivoEnviado = Arquivo.tamanhoArquivo(Path.Combine(pRegistro.diretorioexportacao, string.Format("{0}", lstrNomeArquivo)));
                            if (lnumTamanhoArquivo != lnumTamanhoArquivoEnviado)
                            {
                                // A disk size of -1 is only logged, and processing goes on as if
                                // the file were fine. Any other mismatch deletes the file and
                                // aborts.
                                if (lnumTamanhoArquivoEnviado == -1)
                                {
                                    this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Não foi possível obter o tamanho do arquivo {0} no diretório.", lstrNomeArquivo));
                                }
                                else
                                {
                                    Arquivo.excluirArquivo(Path.Combine(pRegistro.diretorioexportacao, string.Format("{0}", lstrNomeArquivo)));
                                    lretorno.erro = true;
                                    lretorno.mensagem = string.Format("Processo Abortado! O arquivo {0} foi corrompido ", lstrNomeArquivo);
                                    return lretorno;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while writing or verifying is logged under the
                            // ProcessarExportacaoDiretorio label, and a line naming the file is
                            // added to the record's export log.
                            plog.GravarLog(enuTipoLog.Erro,
                                                             this.ToString() + ".ProcessarExportacaoDiretorio",
                                                             null, null, null, null, null, null, null,
                                                             null, null, null, null, null, null, null,
                                                             ex,
                                                             EventoWindowsLog,
                                                             EventoWindowsFonte);

                            this.ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Ocorreu um erro ao tentar exportar o arquivo {0}", lstrNomeArquivo));

                            // The partial file is removed inside its own empty catch, so a failed
                            // delete cannot hide the original exception in the returned message.
                            try
                            {
                                Arquivo.excluirArquivo(Path.Combine(pRegistro.diretorioexportacao, string.Format("{0}", lstrNomeArquivo)));
                            }
                            catch (Exception)
                            {
                            }

                            // Same three-part message as the download failure: message, inner
                            // exception and stack trace, each on its own line.
                            string Message = ex.Message == null ? "" : ex.Message.ToString();
                            string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                            string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                            lretorno.erro = true;
                            lretorno.mensagem = string.Format("Message: {0}," + Environment.NewLine +
                                                              " InnerException: {1}," + Environment.NewLine +
                                                              " StackTrace: {2}",
                                                          Message,
                                                          InnerException,
                                                          StackTrace
                                                          );
                            return lretorno;


                        }
                    }


                    // Reached only after every selected file was written and checked, or when no
                    // file was selected.
                    lretorno.erro = false;
                    lretorno.mensagem = "Sucesso!!";
                }
            }
            catch (Exception ex)
            {
                // Catches anything outside the per-file handlers, such as a failing query or a
                // null extension in the name building. It turns the exception into an error result
                // and does not rethrow it.
                plog.GravarLog(enuTipoLog.Erro,
                                                 this.ToString() + ".ProcessarExportacaoDiretorio",
                                                 null, null, null, null, null, null, null,
                                                 null, null, null, null, null, null, null,
                                                 ex,
                                                 EventoWindowsLog,
                                                 EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                lretorno.erro = true;
                lretorno.mensagem = string.Format("Message: {0}," + Environment.NewLine +
                                                  " InnerException: {1}," + Environment.NewLine +
                                                  " StackTrace: {2}",
                                              Message,
                                              InnerException,
                                              StackTrace
                                              );
            }

            // The only return that is not an early exit. It carries either the success set inside
            // the using block or the error from the outer catch.
            return lretorno;
        }


    }
}

/*
 * Turns queued occurrence e-mails into export records that carry the finished e-mail and its
 * attachments. ProcessarGeracaoEmailOcorrencia selects queue rows with situacaoemail 1 created
 * inside the configured look-back window and passes each one to
 * ProcessarGeracaoEmailOcorrenciaItem. For each row, the item method loads the matching e-mail
 * configuration and runs its SQL with parameters built by montaParametroQuery. It fills the
 * subject and body from the first result row and rewrites matching links through a REST call.
 * Then, inside one transaction, it writes an exportacaoarquivo row, optional attachments as single
 * files or one zip, and the new queue status. A failure marks the queue row CanceladoSistema,
 * stores the error text in logenvio and writes a log entry.
 */
using System;
using System.Management;

using Repositorio.DAL.Funcoes;

using Repositorio.DAL.Repositorios;

using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Collections.Generic;
using Repositorio.Util;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System.Net;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        #region [E-MAIL OCORRÊNCIA]

        /// <summary>
        /// Entry point for one processing pass over the e-mail queue. All database work goes
        /// through the context of pTransacao, which is shared with every repository opened in the
        /// item method.
        /// </summary>
        public void ProcessarGeracaoEmailOcorrencia(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Processo para gerar os dados que será enviado por e-mail 
                using (ocorrencia_filaemailRepositorio OcorFilaEmailRepositorio = new ocorrencia_filaemailRepositorio(pTransacao.getContext()))
                {
                    // Look-back cutoff: the parameter is negated so the date moves into the past.
                    // With DiaAnteriorProcessarDocumento = 3, rows with dtinc older than three
                    // days before now are left untouched.
                    DateTime dtInclusaoFiltro = DateTime.Now.AddDays(ParametroSistema.DiaAnteriorProcessarDocumento * -1);

                    // ToList materialises the pending rows before the loop. Each item then opens
                    // its own repositories and updates the same table without iterating a live
                    // query.
                    foreach (ocorrencia_filaemail OcorFilaEmail in OcorFilaEmailRepositorio.Get(x => x.situacaoemail == 1
                    && (x.dtinc >= dtInclusaoFiltro)).ToList())
                    {
                        // The item method catches and records its own failures, so one bad queue
                        // row normally does not stop the rest of the loop.
                        ProcessarGeracaoEmailOcorrenciaItem(pTransacao, plog, OcorFilaEmail);
                    };
                }
            }
            catch (Exception ex)
            {
                // Reached only when the selection itself fails or an exception escapes the item
                // method's handlers. The log carries no group, company or occurrence context.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarGeracaoEmailOcorrencia",
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds and persists the outgoing e-mail for one queue row. Reads and placeholder
        /// substitution happen before pTransacao.Begin. Only the writes that produce the export
        /// record are inside the transaction. Both the inner and outer catch blocks end by marking
        /// the row CanceladoSistema.
        /// </summary>
        public void ProcessarGeracaoEmailOcorrenciaItem(Transacao pTransacao, LogIncluir plog, ocorrencia_filaemail pOcorFilaEmail)
        {
            try
            {
                // Result rows of the configured query, as column-name/value dictionaries; only the
                // first row feeds the placeholders.
                List<IDictionary<string, dynamic>> ldados = new List<IDictionary<string, dynamic>>();
                ocorrencia_emailconfiguracao oEmailConfig = null;

                using (ocorrencia_emailconfiguracaoRepositorio EmailConfigRepositorio = new ocorrencia_emailconfiguracaoRepositorio(pTransacao.getContext()))
                {
                    // The configuration is looked up by the queue row's grupo, empresa, ocorrencia
                    // and tipodocumentoorigem; no match aborts the item.
                    oEmailConfig = EmailConfigRepositorio.Find(pOcorFilaEmail.grupo, pOcorFilaEmail.empresa, pOcorFilaEmail.ocorrencia, pOcorFilaEmail.tipodocumentoorigem);
                    // An inactive configuration is rejected only once its dtinativo has already
                    // passed. An Inativo configuration whose dtinativo is still in the future is
                    // used normally.
                    if (oEmailConfig == null)
                    {
                        throw new Exception("Processo Abortado! Erro ao buscar configuração, nenhuma configuração encontrada.");
                    }
                    else if ((int)oEmailConfig.ativoinativo == (int)enuAtivoInativo2.Inativo && oEmailConfig.dtinativo < DateTime.Now)
                    {
                        throw new Exception("Processo Abortado! Erro ao buscar configuração, configuração inativa.");
                    }

                    // The body is replaced by the text returned from the database function for
                    // this queue id. Any emailconteudo already stored on the row is discarded
                    // here, before its placeholders are filled at the substitution step below.
                    pOcorFilaEmail.emailconteudo = new fnc_ocorrencia_processar_motafilaemail_posicaoveiculoFuncao(pTransacao.getContext()).Executar(pOcorFilaEmail.id);

                    // Monta os parametros que será utilizado na chamada da query
                    Dictionary<string, Object> Parameters = montaParametroQuery(oEmailConfig.emailquery, pOcorFilaEmail);
                    // Parameters are read from the untouched emailquery text, so they must be
                    // built before replaceQuery produces the text that is actually executed.
                    string pEmailQueryReplace = replaceQuery(oEmailConfig.emailquery);
                    try
                    {
                        // The query runs outside the transaction; its error text is wrapped with
                        // the abort prefix and reaches logenvio through the outer catch.
                        ldados = EmailConfigRepositorio.dynamicListFromSql(pEmailQueryReplace, Parameters).ToList();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Processo Abortado! Erro ao executar a query : " + ex.Message);
                    }
                }

                // An empty result is treated as a failure rather than sending an e-mail with
                // unfilled placeholders.
                if (ldados.Count <= 0)
                {
                    throw new Exception("Processo Abortado! Erro ao executar a query, nenhum resultado foi encontrado");
                }

                // Subject and body are both resolved against the same first result row; any
                // further rows returned by the query are ignored.
                pOcorFilaEmail.emailassunto = trocarParametrosEmail(pOcorFilaEmail.emailassunto, pOcorFilaEmail, ldados?.FirstOrDefault());// Troca os parametros e coloca os valores retornado pela query 
                pOcorFilaEmail.emailconteudo = trocarParametrosEmail(pOcorFilaEmail.emailconteudo, pOcorFilaEmail, ldados?.FirstOrDefault());// Troca os parametros e coloca os valores retornado pela query 
                // The transaction starts only here, so every failure above skips Rollback and is
                // handled by the outer catch instead.
                pTransacao.Begin();

                try
                {
                    // Declared outside the using block because the attachment rows and the final
                    // queue-status update both need the new export id.
                    long idExportacaoArquivo = 0;
                    using (exportacaoarquivoRepositorio ExportacaoArquivoRepositorio = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                    {
                        #region Cria o loop/Geração dos arquivo de exportacão
                        // para enviar o e-mail
                        exportacaoarquivo oExportacaoArquivo = new exportacaoarquivo();
                        // The id is taken from the sequence before the insert so it can be
                        // assigned explicitly and reused as the foreign key for attachments and
                        // for the queue row.
                        idExportacaoArquivo = ExportacaoArquivoRepositorio.Sequence("exportacaoarquivo", "arquivo", null, null, null, null, null, null);
                        oExportacaoArquivo.id = idExportacaoArquivo;
                        oExportacaoArquivo.tipoenvio = 1;
                        oExportacaoArquivo.usuarioinclusao = 2; // enuEstacao
                        oExportacaoArquivo.grupo = pOcorFilaEmail.grupo;
                        oExportacaoArquivo.empresa = pOcorFilaEmail.empresa;
                        oExportacaoArquivo.filial = pOcorFilaEmail.filialdocumentoorigem;
                        oExportacaoArquivo.unidade = pOcorFilaEmail.unidadedocumentoorigem;
                        oExportacaoArquivo.tipodocumento = pOcorFilaEmail.tipodocumentoorigem;
                        oExportacaoArquivo.diferenciadornumero = pOcorFilaEmail.diferenciadornumerodocumentoorigem;
                        oExportacaoArquivo.serie = pOcorFilaEmail.seriedocumentoorigem;
                        oExportacaoArquivo.dtemissao = pOcorFilaEmail.dtemissaodocumentoorigem;
                        // The cast to long throws if numerosequenciadocumentoorigem is null, which
                        // rolls the transaction back through the inner catch.
                        oExportacaoArquivo.numerosequencia = (long)pOcorFilaEmail.numerosequenciadocumentoorigem;
                        oExportacaoArquivo.descricao = "OCORRENCIA";
                        oExportacaoArquivo.bloqueado = enuNao.Nao;
                        oExportacaoArquivo.envioarquivook = enuNao.Nao;
                        oExportacaoArquivo.wstipoclient = 2;
                        oExportacaoArquivo.dtinc = DateTime.Now;

                        // Local copies: link rewriting changes template only, while the queue row
                        // keeps the substituted body without encrypted links.
                        string template = pOcorFilaEmail.emailconteudo;
                        string sAssunto = pOcorFilaEmail.emailassunto;

                        // Each link found in the body is checked against DratevioI_Url. Only links
                        // that match that pattern are sent for encryption.
                        foreach (string s in getLink(template))
                        {
                            // The IsNullOrEmpty check also protects the Substring below, which
                            // would fail on an empty URL because its start index would be -1.
                            if (!string.IsNullOrEmpty(ParametroSistema.DratevioI_Url) && s.like("%" + ParametroSistema.DratevioI_Url + "%", '%', true))
                            {
                                string sUrl = ParametroSistema.DratevioI_Url;
                                if (sUrl.Substring((sUrl.Length - 1), 1) != "/")
                                {
                                    sUrl += "/";
                                }
                                if (!sUrl.Contains("/web"))
                                {
                                    sUrl += "web/";
                                }
                                sUrl += "services/cryptoprovider.svc/rest/";
                                // The request body is a JSON object with a single "url" property
                                // holding the original link, posted to the EncryptUrl operation.
                                RestCliente oRestCliente = new RestCliente(sUrl, HttpVerb.POST, "application/json", "EncryptUrl") { postDados = new JObject(new JProperty("url", s)).ToString() };
                                RestRetorno objretorno = oRestCliente.MakeRequest(false);
                                // On an unsuccessful call the link is left as it is and processing
                                // continues; no exception is raised.
                                if (objretorno.situacao == SituacaoRetorno.Sucesso)
                                {
                                    JObject jRetorno = JObject.Parse(objretorno.descricaoRetorno);
                                    // Regex.Escape makes the link match literally. Every
                                    // occurrence of it in the body, in any letter case, is
                                    // replaced by the returned absoluteUrl.
                                    template = Regex.Replace(template, Regex.Escape(s), (string)jRetorno["absoluteUrl"], RegexOptions.IgnoreCase);
                                }
                            }
                        }

                        oExportacaoArquivo.emaildestinatario = pOcorFilaEmail.emaildestinatario;
                        oExportacaoArquivo.emailretorno = pOcorFilaEmail.emailretorno;
                        oExportacaoArquivo.emailassunto = sAssunto;
                        // The export row receives the body with encrypted links, sent as HTML.
                        oExportacaoArquivo.emailconteudo = template;
                        oExportacaoArquivo.emailtipo = (int)enuTipoEmail.Html;
                        oExportacaoArquivo.emailcopiaoculta = pOcorFilaEmail.emailcopiaoculta;
                        oExportacaoArquivo.emailcopia = pOcorFilaEmail.emailcopia;
                        oExportacaoArquivo.emailenviaurlanexo = enuNao.Nao;
                        // SaveAll writes the export row within the open transaction; the
                        // attachment rows added below point to it.
                        ExportacaoArquivoRepositorio.Adicionar(oExportacaoArquivo);
                        ExportacaoArquivoRepositorio.SaveAll();

                        #endregion
                    }

                    // Attachments are produced only when enviarcomprovante is Sim. Otherwise the
                    // export row goes out without files.
                    if (pOcorFilaEmail.enviarcomprovante == (int)enuSimNao.Sim)
                    {
                        List<ArquivoParaCompactar> ldadosCompactar = new List<ArquivoParaCompactar>();

                        using (ocorrencia_filaemail_arquivobinarioRepositorio OcorFilaEmailArqBinRepositorio = new ocorrencia_filaemail_arquivobinarioRepositorio(pTransacao.getContext()))
                        {
                            using (arquivobinarioRepositorio ArquivoBinarioRepositorio = new arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                // Every binary file linked to this queue row is processed. A
                                // missing file throws, which rolls back the export row as well.
                                foreach (ocorrencia_filaemail_arquivobinario oOcorFilaEmailArqBin in OcorFilaEmailArqBinRepositorio.Get(x => x.idocorrencia_filaemail == pOcorFilaEmail.id).ToList())
                                {
                                    arquivobinario oArquivoBinario = ArquivoBinarioRepositorio.Find(oOcorFilaEmailArqBin.idarquivobinario);
                                    if (oArquivoBinario == null)
                                    {
                                        throw new Exception(string.Format("Processo Abortado! Não foi encontrado o IdArquivoBinarioPDF {0}.", oOcorFilaEmailArqBin.idarquivobinario));
                                    }
                                    else
                                    {
                                        // In compress mode the bytes are only collected in memory
                                        // here and are written later as one zip. Without
                                        // compression each file becomes its own attachment row
                                        // immediately.
                                        if (pOcorFilaEmail.compactararquivo == (int)enuSimNao.Sim)
                                        {
                                            byte[] conteudoArquivo = null;
                                            // Content stored in the database is taken directly
                                            // from the row. Any other storage type is downloaded
                                            // over HTTP from cUrlSolreZo.
                                            if (oArquivoBinario.tipoarmazenamento == (int)enuTipoArmazenamento.BancoDados)
                                                conteudoArquivo = oArquivoBinario.conteudoarquivo;

                                            else
                                            {
                                                // Without a configured cUrlSolreZo, files not held
                                                // in the database cannot be fetched, so the whole
                                                // item aborts.
                                                if (string.IsNullOrEmpty(cUrlSolreZo))
                                                    throw new Exception("Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.");

                                                try
                                                {
                                                    using (var wc = new WebClient())
                                                        conteudoArquivo = wc.DownloadData(string.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, oArquivoBinario.id));
                                                }
                                                catch (Exception ex1)
                                                {
                                                    // The download failure is logged here with its own
                                                    // context name and then rethrown. The combined
                                                    // message ends up in logenvio through the inner
                                                    // catch.
                                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo",
                                                        null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex1, EventoWindowsLog, EventoWindowsFonte);

                                                    // Each part falls back to an empty string so
                                                    // string.Format never receives null.
                                                    var sMessage = ex1.Message == null ? "" : ex1.Message.ToString();
                                                    var sInnerException = ex1.InnerException == null ? "" : ex1.InnerException.ToString();
                                                    var sStackTrace = ex1.StackTrace == null ? "" : ex1.StackTrace.ToString();

                                                    throw new Exception(string.Format("Message: {0}," + System.Environment.NewLine +
                                                        " InnerException: {1}," + System.Environment.NewLine +
                                                        " StackTrace: {2}", sMessage, sInnerException, sStackTrace));
                                                }
                                            }

                                            // Covers a database-stored file whose content column
                                            // is empty, which would otherwise put an empty entry
                                            // into the zip.
                                            if (conteudoArquivo == null)
                                            {
                                                throw new Exception(string.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", oArquivoBinario.id));
                                            }

                                            // The stored file name is kept as the entry name
                                            // inside the archive.
                                            ldadosCompactar.Add(new ArquivoParaCompactar(oArquivoBinario.nomearquivo, conteudoArquivo));

                                        }
                                        else
                                        {
                                            // Uncompressed mode copies the stored content column
                                            // into a new attachment row tied to
                                            // idExportacaoArquivo and keeps the source id in
                                            // idarquivobinario.
                                            using (exportacaoarquivo_arquivobinarioRepositorio exportacaoarquivo_arquivobinarioRepositorio = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                                            {
                                                exportacaoarquivo_arquivobinario oExportacaoArquivoArquivoBinario = new exportacaoarquivo_arquivobinario();
                                                oExportacaoArquivoArquivoBinario.idexportacaoarquivo = idExportacaoArquivo;
                                                oExportacaoArquivoArquivoBinario.nomearquivo = oArquivoBinario.nomearquivo;
                                                oExportacaoArquivoArquivoBinario.conteudoarquivo = oArquivoBinario.conteudoarquivo;
                                                oExportacaoArquivoArquivoBinario.situacao = (int)enuSituacao_exportacaoarquivo_arquivobinario.Novo;
                                                oExportacaoArquivoArquivoBinario.tipoarmazenamento = (int)enuTipoArmazenamento.BancoDados;
                                                oExportacaoArquivoArquivoBinario.idarquivobinario = oArquivoBinario.id;
                                                oExportacaoArquivoArquivoBinario.tipoarquivo = (int)enuTipoArquivo_nfeanexo.Externo;
                                                oExportacaoArquivoArquivoBinario.extensao = oArquivoBinario.extensao;
                                                oExportacaoArquivoArquivoBinario.tamanho = oArquivoBinario.tamanho;
                                                oExportacaoArquivoArquivoBinario.dtinc = DateTime.Now;
                                                exportacaoarquivo_arquivobinarioRepositorio.Adicionar(oExportacaoArquivoArquivoBinario);
                                                exportacaoarquivo_arquivobinarioRepositorio.SaveAll();
                                            }
                                        }
                                    }
                                };
                            };
                        }

                        // All collected files are packed into a single zip attachment after the
                        // loop, so only one attachment row is written in this mode.
                        if (pOcorFilaEmail.compactararquivo == (int)enuSimNao.Sim)
                        {
                            // For example, numerosequenciadocumentoorigem 1234 and queue id 56
                            // give "Comprovante_1234_56", saved as "Comprovante_1234_56.zip".
                            string nomeArquivo = String.Format("{0}_{1}_{2}", "Comprovante", pOcorFilaEmail.numerosequenciadocumentoorigem, pOcorFilaEmail.id);
                            byte[] arquivoZIP = ArquivoCompactado.CompressZip(ldadosCompactar);

                            using (exportacaoarquivo_arquivobinarioRepositorio exportacaoarquivo_arquivobinarioRepositorio = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                exportacaoarquivo_arquivobinario oExportacaoArquivoArquivoBinario = new exportacaoarquivo_arquivobinario();
                                oExportacaoArquivoArquivoBinario.idexportacaoarquivo = idExportacaoArquivo;
                                oExportacaoArquivoArquivoBinario.nomearquivo = nomeArquivo + ".zip";
                                oExportacaoArquivoArquivoBinario.conteudoarquivo = arquivoZIP;
                                oExportacaoArquivoArquivoBinario.situacao = (int)enuSituacao_exportacaoarquivo_arquivobinario.Novo;
                                oExportacaoArquivoArquivoBinario.tipoarmazenamento = 2;
                                oExportacaoArquivoArquivoBinario.tipoarquivo = (int)enuTipoArquivo_nfeanexo.Externo;
                                oExportacaoArquivoArquivoBinario.extensao = "zip";
                                // tamanho records the compressed byte length, not the sum of the
                                // original files.
                                oExportacaoArquivoArquivoBinario.tamanho = arquivoZIP.Length;
                                oExportacaoArquivoArquivoBinario.dtinc = DateTime.Now;
                                exportacaoarquivo_arquivobinarioRepositorio.Adicionar(oExportacaoArquivoArquivoBinario);
                                exportacaoarquivo_arquivobinarioRepositorio.SaveAll();
                            }
                        }
                    }

                    //atualiza status do filaemail 
                    using (ocorrencia_filaemailRepositorio OcorFilaEmailRepositorio = new ocorrencia_filaemailRepositorio(pTransacao.getContext()))
                    {
                        // The queue row is reloaded through a fresh repository, and only the
                        // listed columns are written. Other values changed on pOcorFilaEmail are
                        // not persisted by this update.
                        ocorrencia_filaemail oOcorFilaEmail = OcorFilaEmailRepositorio.Find(pOcorFilaEmail.id);
                        // The new status takes the row out of the situacaoemail 1 selection, so
                        // the next pass does not pick it up again. idexportacaoarquivo links it to
                        // the generated export, and logenvio is cleared of any earlier error.
                        oOcorFilaEmail.situacaoemail = (int)enuTipoSituacaoEmail.SistemaExterno;
                        oOcorFilaEmail.idexportacaoarquivo = idExportacaoArquivo;
                        oOcorFilaEmail.logenvio = null;
                        oOcorFilaEmail.emailassunto = pOcorFilaEmail.emailassunto;
                        oOcorFilaEmail.emailconteudo = pOcorFilaEmail.emailconteudo;
                        OcorFilaEmailRepositorio.Atualizar(oOcorFilaEmail, new string[] { "situacaoemail", "idexportacaoarquivo", "logenvio", "emailassunto", "emailconteudo" });
                        OcorFilaEmailRepositorio.SaveAll();
                    }

                    // The export row, its attachments and the queue status are committed together.
                    pTransacao.Commit();
                }
                catch (Exception ex)
                {
                    // Rollback discards the export row and any attachments written so far, before
                    // the failure status is recorded.
                    pTransacao.Rollback();

                    //atualiza status do filaemail 
                    using (ocorrencia_filaemailRepositorio OcorFilaEmailRepositorio = new ocorrencia_filaemailRepositorio(pTransacao.getContext()))
                    {
                        ocorrencia_filaemail oOcorFilaEmail = OcorFilaEmailRepositorio.Find(pOcorFilaEmail.id);
                        oOcorFilaEmail.situacaoemail = (int)enuTipoSituacaoEmail.CanceladoSistema;
                        oOcorFilaEmail.idexportacaoarquivo = null;
                        // Double quotes in the message become single quotes so the text stays
                        // inside the JSON-style string. For example, Campo "x" vazio is stored as
                        // { "999" : "Campo 'x' vazio"}.
                        oOcorFilaEmail.logenvio = "{ \"999\" : \"" + ex.Message.Replace("\"", "'") + "\"}";
                        OcorFilaEmailRepositorio.Atualizar(oOcorFilaEmail, new string[] { "situacaoemail", "idexportacaoarquivo", "logenvio" });
                        OcorFilaEmailRepositorio.SaveAll();
                    }
                    // Unlike the selection-level log, this entry carries the queue row's grupo,
                    // empresa and ocorrencia.
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarGeracaoEmailOcorrenciaItem",
                        null, null, null, pOcorFilaEmail.grupo, pOcorFilaEmail.empresa, null, null, null, null, pOcorFilaEmail.ocorrencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                }

            }
            catch (Exception ex)
            {
                //atualiza status do filaemail 
                using (ocorrencia_filaemailRepositorio OcorFilaEmailRepositorio = new ocorrencia_filaemailRepositorio(pTransacao.getContext()))
                {
                    // The outer catch handles failures raised before Begin, such as a missing or
                    // inactive configuration, a query error or an empty result, plus anything
                    // thrown from the inner catch. It records the same cancelled status without a
                    // rollback.
                    ocorrencia_filaemail oOcorFilaEmail = OcorFilaEmailRepositorio.Find(pOcorFilaEmail.id);
                    oOcorFilaEmail.situacaoemail = (int)enuTipoSituacaoEmail.CanceladoSistema;
                    oOcorFilaEmail.idexportacaoarquivo = null;
                    oOcorFilaEmail.logenvio = "{ \"999\" : \"" + ex.Message.Replace("\"", "'") + "\"}";
                    OcorFilaEmailRepositorio.Atualizar(oOcorFilaEmail, new string[] { "situacaoemail", "idexportacaoarquivo", "logenvio" });
                    OcorFilaEmailRepositorio.SaveAll();
                }
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarGeracaoEmailOcorrenciaItem",
                    null, null, null, pOcorFilaEmail.grupo, pOcorFilaEmail.empresa, null, null, null, null, pOcorFilaEmail.ocorrencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion

        #region [E-MAIL Ocorrência Monitorar Container]

        public Dictionary<string, object> montaParametroQuery(string pQuery, ocorrencia_filaemail pOcorFilaEmail)
        {
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            // The text between "{? PARAM " and "}" is the field name. For example, "{? PARAM
            // ocorrencia}" yields "ocorrencia" and maps to "@pocorrencia".
            foreach (string parametro in pQuery.GetSubStrings("{? PARAM ", "}"))
            {
                // A name that appears several times in the query is added only once, which avoids
                // a duplicate-key exception from Dictionary.Add.
                if (Parameters.Where(j => j.Key == "@p" + parametro).Count() == 0)
                {
                    // Names not listed below match no case and add no parameter.
                    switch (parametro)
                    {
                        case ("tipodocumentoorigem"):
                            Parameters.Add("@ptipodocumentoorigem", pOcorFilaEmail.tipodocumentoorigem);
                            break;

                        case ("grupodocumentoorigem"):
                            Parameters.Add("@pgrupodocumentoorigem", pOcorFilaEmail.grupodocumentoorigem);
                            break;

                        case ("empresadocumentoorigem"):
                            Parameters.Add("@pempresadocumentoorigem", pOcorFilaEmail.empresadocumentoorigem);
                            break;

                        case ("filialdocumentoorigem"):
                            Parameters.Add("@pfilialdocumentoorigem", pOcorFilaEmail.filialdocumentoorigem);
                            break;

                        case ("unidadedocumentoorigem"):
                            Parameters.Add("@punidadedocumentoorigem", pOcorFilaEmail.unidadedocumentoorigem);
                            break;

                        case ("cnpjcpfcodigoemissordocumentoorigem"):
                            // Nullable fields are replaced with defaults before binding: "" for
                            // text, DateTime.Now for the emission date and 0 for numbers. For
                            // example, a null grupomanifesto is bound as @pgrupomanifesto = 0.
                            Parameters.Add("@pcnpjcpfcodigoemissordocumentoorigem", pOcorFilaEmail.cnpjcpfcodigoemissordocumentoorigem == null ? "" : pOcorFilaEmail.cnpjcpfcodigoemissordocumentoorigem);
                            break;

                        case ("dtemissaodocumentoorigem"):
                            Parameters.Add("@pdtemissaodocumentoorigem", pOcorFilaEmail.dtemissaodocumentoorigem == null ? DateTime.Now : pOcorFilaEmail.dtemissaodocumentoorigem);
                            break;

                        case ("diferenciadornumerodocumentoorigem"):
                            Parameters.Add("@pdiferenciadornumerodocumentoorigem", pOcorFilaEmail.diferenciadornumerodocumentoorigem == null ? 0 : pOcorFilaEmail.diferenciadornumerodocumentoorigem);
                            break;

                        case ("seriedocumentoorigem"):
                            Parameters.Add("@pseriedocumentoorigem", pOcorFilaEmail.seriedocumentoorigem == null ? 0 : pOcorFilaEmail.seriedocumentoorigem);
                            break;

                        case ("numerosequenciadocumentoorigem"):
                            // Fields such as tipodocumentoorigem, numerosequenciadocumentoorigem,
                            // ocorrencia, numeronotafiscaldocumentoorigem and dtocorrencia are
                            // bound exactly as stored, with no default substitution.
                            Parameters.Add("@pnumerosequenciadocumentoorigem", pOcorFilaEmail.numerosequenciadocumentoorigem);
                            break;

                        case ("filialdigitadodocumentoorigem"):
                            Parameters.Add("@pfilialdigitadodocumentoorigem", pOcorFilaEmail.filialdigitadodocumentoorigem == null ? 0 : pOcorFilaEmail.filialdigitadodocumentoorigem);
                            break;

                        case ("unidadedigitadodocumentoorigem"):
                            Parameters.Add("@punidadedigitadodocumentoorigem", pOcorFilaEmail.unidadedigitadodocumentoorigem == null ? 0 : pOcorFilaEmail.unidadedigitadodocumentoorigem);
                            break;

                        case ("sequenciadocumentoorigem"):
                            Parameters.Add("@psequenciadocumentoorigem", pOcorFilaEmail.sequenciadocumentoorigem == null ? 0 : pOcorFilaEmail.sequenciadocumentoorigem);
                            break;

                        case ("grupomanifesto"):
                            Parameters.Add("@pgrupomanifesto", pOcorFilaEmail.grupomanifesto == null ? 0 : pOcorFilaEmail.grupomanifesto);
                            break;

                        case ("empresamanifesto"):
                            Parameters.Add("@pempresamanifesto", pOcorFilaEmail.empresamanifesto == null ? 0 : pOcorFilaEmail.empresamanifesto);
                            break;

                        case ("filialmanifesto"):
                            Parameters.Add("@pfilialmanifesto", pOcorFilaEmail.filialmanifesto == null ? 0 : pOcorFilaEmail.filialmanifesto);
                            break;

                        case ("unidademanifesto"):
                            Parameters.Add("@punidademanifesto", pOcorFilaEmail.unidademanifesto == null ? 0 : pOcorFilaEmail.unidademanifesto);
                            break;

                        case ("diferenciadornumeromanifesto"):
                            Parameters.Add("@pdiferenciadornumeromanifesto", pOcorFilaEmail.diferenciadornumeromanifesto == null ? 0 : pOcorFilaEmail.diferenciadornumeromanifesto);
                            break;

                        case ("seriemanifesto"):
                            Parameters.Add("@pseriemanifesto", pOcorFilaEmail.seriemanifesto == null ? 0 : pOcorFilaEmail.seriemanifesto);
                            break;

                        case ("numerosequenciamanifesto"):
                            Parameters.Add("@pnumerosequenciamanifesto", pOcorFilaEmail.numerosequenciamanifesto == null ? 0 : pOcorFilaEmail.numerosequenciamanifesto);
                            break;

                        case ("ocorrencia"):
                            Parameters.Add("@pocorrencia", pOcorFilaEmail.ocorrencia);
                            break;

                        case ("numeronotafiscaldocumentoorigem"):
                            Parameters.Add("@pnumeronotafiscaldocumentoorigem", pOcorFilaEmail.numeronotafiscaldocumentoorigem);
                            break;

                        case ("dtocorrencia"):
                            Parameters.Add("@pdtocorrencia", pOcorFilaEmail.dtocorrencia);
                            break;
                    }

                }
            }
            // The dictionary contains one entry per distinct recognised marker. A query with no
            // markers yields an empty dictionary.
            return Parameters;
        }
        #endregion
    }
}

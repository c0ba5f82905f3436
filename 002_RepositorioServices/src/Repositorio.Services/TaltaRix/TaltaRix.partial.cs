/*
 * Records one scheduled document export inside a single transaction. It increments the export's
 * file sequence counter and creates an outgoing-file record whose delivery settings are copied
 * from the schedule row according to its destination type. For web-service destinations it also
 * copies the destination's configured parameters onto that file. It then stores the generated
 * content as a binary row unless the email is meant to carry only a link, writes or updates the
 * execution status row that points at the new file, and replaces that status row's parameter list.
 * Every repository is built over the transaction's context, so the writes are committed together
 * or rolled back together, with the error logged.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Each repository below is created from pTransacao.getContext(), so its SaveAll calls
        /// belong to the transaction opened by Begin. pArquivoGerado may be null. In that case no
        /// placeholders are substituted, no binary row is written and the status row gets null file
        /// fields. Exceptions are not rethrown: the catch rolls back and logs, so the caller
        /// returns normally either way.
        /// </summary>
        private void ProcessarExportacaoDocumentoRegistro(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog, Entidades.Funcoes.fnc_exportacaodocumento_retornar_horarioexecucao pRegistro, retGerarArquivo pArquivoGerado) {
            try {
                exportacaoarquivo exportArq;

                pTransacao.Begin();
                using (exportacaodocumentoRepositorio exportacaodocumentoDAL = new exportacaodocumentoRepositorio(pTransacao.getContext())) {
                    // Increments the export definition's sequenciaarquivo counter and saves only
                    // that column. If the definition row is not found, this step is skipped and
                    // processing continues.
                    exportacaodocumento exportacaodocumentoRegistro = exportacaodocumentoDAL.Get(x => x.id == pRegistro.idexportacaodocumento).FirstOrDefault();
                    if (exportacaodocumentoRegistro != null) {
                        exportacaodocumentoRegistro.sequenciaarquivo += 1;
                        exportacaodocumentoDAL.Atualizar(exportacaodocumentoRegistro, "sequenciaarquivo");
                        exportacaodocumentoDAL.SaveAll();
                    }
                }

                exportArq = new exportacaoarquivo();
                using (exportacaoarquivoRepositorio exportacaoarquivoDAL = new exportacaoarquivoRepositorio(pTransacao.getContext())) {
                    // The file id is taken from a sequence up front, so the later parameter,
                    // binary and status rows can all reference exportArq.id.
                    exportArq.id = exportacaoarquivoDAL.Sequence("exportacaoarquivo", "arquivo");
                    exportArq.grupo = pRegistro.grupo;
                    exportArq.empresa = pRegistro.empresa;
                    exportArq.filial = pRegistro.filial;
                    exportArq.unidade = pRegistro.unidade;
                    exportArq.usuarioinclusao = pRegistro.usuarioinclusao;
                    exportArq.descricao = pRegistro.descricao;
                    // New files start unblocked and not yet sent. wstipoclient defaults to
                    // HttpClient and is only overridden in the WebService branch.
                    exportArq.bloqueado = (int)SimNao.Nao;
                    exportArq.envioarquivook = (int)SimNao.Nao;
                    exportArq.dtinc = DateTime.Now;
                    exportArq.wstipoclient = (int)TipoHttpClient.HttpClient;

                    // The destination type selects which block of delivery fields is copied. Any
                    // other value, including null, throws into the catch below, which also rolls
                    // back the sequence increment.
                    if(pRegistro.tipodestino == (int)TipoDestino.Email) {
                        string emailAssunto = pRegistro.emailassunto;
                        string emailTexto = pRegistro.emailtexto;

                        // Placeholders are filled only when a file exists. trataNomeArquivo gets
                        // the text first. Then {NOMEARQUIVO} is replaced, ignoring case, with the
                        // file name without its extension, so 'Relatorio_01.csv' gives
                        // 'Relatorio_01'.
                        if(pArquivoGerado != null) {
                            emailAssunto = trataNomeArquivo(pRegistro, emailAssunto, pRegistro.datahoraexecucao);
                            emailAssunto = Regex.Replace(emailAssunto, "{NOMEARQUIVO}", Path.GetFileNameWithoutExtension(pArquivoGerado.nomearquivo), RegexOptions.IgnoreCase);

                            emailTexto = trataNomeArquivo(pRegistro, emailTexto, pRegistro.datahoraexecucao);
                            emailTexto = Regex.Replace(emailTexto, "{NOMEARQUIVO}", Path.GetFileNameWithoutExtension(pArquivoGerado.nomearquivo), RegexOptions.IgnoreCase);
                        }

                        // In URL mode for file exports, the email carries a link instead of the
                        // content, and {URL} in the body is replaced by the file link. The
                        // negation of this same condition guards the binary-content step further
                        // down, so the content is not stored when only a link is sent.
                        if(pRegistro.emailmodoenvioanexo == (int)EmailModoEnvioAnexoExportacaoArquivo.Url && pRegistro.tipoexportacao == (int)TipoExportacaoDocumento.Arquivo) {
                            string urlAnexo = pArquivoGerado.linkarquivo;
                            // The service base is normalised before the REST path is appended. A
                            // trailing '/' is added if missing, then 'web/' is added if the value
                            // does not already contain '/web', and finally
                            // 'services/cryptoprovider.svc/rest/' is appended.
                            if(!string.IsNullOrEmpty(ParametroSistema.DratevioI_Url)) {
                                string dratevioIUrl = ParametroSistema.DratevioI_Url;
                                if(dratevioIUrl.Substring(dratevioIUrl.Length - 1, 1) != "/") {
                                    dratevioIUrl += "/";
                                }
                                if(!dratevioIUrl.Contains("/web")) {
                                    dratevioIUrl += "web/";
                                }
                                dratevioIUrl += "services/cryptoprovider.svc/rest/";
                                // POSTs a JSON body with a single 'url' property to the EncryptUrl
                                // resource. On success the response's absoluteUrl field replaces
                                // the link; otherwise the plain link is kept.
                                RestRetorno retEncripted = new RestCliente(dratevioIUrl, HttpVerb.POST, "application/json", "EncryptUrl")
                                {
                                    postDados = new JObject(new JProperty("url", urlAnexo)).ToString()
                                }.MakeRequest(false);

                                if(retEncripted.situacao == SituacaoRetorno.Sucesso) {
                                    urlAnexo = (string)JObject.Parse(retEncripted.descricaoRetorno)["absoluteUrl"];
                                }
                            }

                            emailTexto = Regex.Replace(emailTexto, "{URL}", urlAnexo, RegexOptions.IgnoreCase);
                        }

                        // Email files are always HTML, with no copy or blind-copy recipients and
                        // emailenviaurlanexo off. Any link has already been placed inside
                        // emailconteudo.
                        exportArq.tipoenvio = (int)TipoEnvio.Email;
                        exportArq.emaildestinatario = pRegistro.emaildestinatario;
                        exportArq.emailretorno = pRegistro.emailretorno;
                        exportArq.emailassunto = emailAssunto;
                        exportArq.emailconteudo = emailTexto;
                        exportArq.emailtipo = (int)TipoConteudoEmail.HTML;
                        exportArq.emailcopiaoculta = null;
                        exportArq.emailcopia = null;
                        exportArq.emailenviaurlanexo = (int)SimNao.Nao;
                    }
                    else if(pRegistro.tipodestino == (int)TipoDestino.DiretorioRede) {
                        // A network-directory destination becomes a Copiar send to
                        // diretoriodestino.
                        exportArq.tipoenvio = (int)TipoEnvio.Copiar;
                        exportArq.diretorioexportacao = pRegistro.diretoriodestino;
                    } 
                    else if(pRegistro.tipodestino == (int)TipoDestino.FTP) {
                        // FTP and SFTP fill the same ftp* columns. The SSL and encryption-mode
                        // settings are copied only for FTP.
                        exportArq.tipoenvio = (int)TipoEnvio.FTP;
                        exportArq.ftpservidor = pRegistro.ftpservidor;
                        exportArq.ftpcaminhopasta = pRegistro.ftpcaminhopasta;
                        exportArq.ftpporta = pRegistro.ftpporta;
                        exportArq.ftptipoconexao = pRegistro.ftptipoconexao;
                        exportArq.ftpusuario = pRegistro.ftpusuario;
                        exportArq.ftpsenha = pRegistro.ftpsenha;
                        exportArq.ftphabilitarssl = pRegistro.ftphabilitarssl;
                        exportArq.ftpmodocriptografia = pRegistro.ftpmodocriptografia;
                    } else if(pRegistro.tipodestino == (int)TipoDestino.SFTP) {
                        exportArq.tipoenvio = (int)TipoEnvio.SFTP;
                        exportArq.ftpservidor = pRegistro.ftpservidor;
                        exportArq.ftpcaminhopasta = pRegistro.ftpcaminhopasta;
                        exportArq.ftpporta = pRegistro.ftpporta;
                        exportArq.ftptipoconexao = pRegistro.ftptipoconexao;
                        exportArq.ftpusuario = pRegistro.ftpusuario;
                        exportArq.ftpsenha = pRegistro.ftpsenha;
                    }  else if(pRegistro.tipodestino == (int)TipoDestino.WebService) {
                        exportArq.tipoenvio = (int)TipoEnvio.WebService;
                        exportArq.wsurlenvio = pRegistro.wsurlenvio;
                        exportArq.wsresourseenvio = pRegistro.wsresourseenvio;
                        exportArq.wsusuario = pRegistro.wsusuario;
                        exportArq.wssenha = pRegistro.wssenha;
                        exportArq.wsidarquivobinariocertificado = pRegistro.wsidarquivobinariocertificado;
                        exportArq.wssenhacertificado = pRegistro.wssenhacertificado;
                        exportArq.wscodigoidentificadorcertificado = pRegistro.wscodigoidentificadorcertificado;
                        // When they are unset, the method, request content type, response content
                        // type, client type and authentication fall back to POST, Form, Json,
                        // HttpClient and SemAutenticacao respectively.
                        exportArq.wsmetodoenvio = pRegistro.wsmetodoenvio == null ? (int)TipoMetodoWebService.POST : pRegistro.wsmetodoenvio;
                        exportArq.wstipoconteudo = pRegistro.wstipoconteudo == null ? (int)TipoConteudoRequisicao.Form : pRegistro.wstipoconteudo;
                        exportArq.wstipoconteudoretorno = pRegistro.wstipoconteudoretorno == null ? (int)TipoConteudoRetornoWS.Json : pRegistro.wstipoconteudoretorno;
                        exportArq.wstipoclient = pRegistro.wstipoclient != null ? pRegistro.wstipoclient.Value : (int)TipoHttpClient.HttpClient;
                        exportArq.wstipoautenticacao = pRegistro.wstipoautenticacao != null ? pRegistro.wstipoautenticacao.Value : (int)TipoAutenticacao.SemAutenticacao;
                    } else {
                        // The message reports 0 when tipodestino is null.
                        throw (new Exception(string.Format("Processo Abortado! Tipo de destino {0} não homologado.", pRegistro.tipodestino == null ? 0 : pRegistro.tipodestino)));
                    }
                    // The file row is saved here, before the dependent rows below that refer to
                    // exportArq.id.
                    exportacaoarquivoDAL.Adicionar(exportArq);
                    exportacaoarquivoDAL.SaveAll();
                }
                
                // Only web-service destinations have per-destination parameters. Each configured
                // parameter becomes an exportacaoarquivo_parametro row for this file, and nothing
                // is written when the list is empty.
                if(pRegistro.tipodestino == (int)TipoDestino.WebService) {
                    List<exportacaodocumento_destino_parametro> lstParam = null;
                    using (exportacaodocumento_destino_parametroRepositorio exportacaodocumentoDestinoParametroDAL = new exportacaodocumento_destino_parametroRepositorio(pTransacao.getContext())) {
                        lstParam = exportacaodocumentoDestinoParametroDAL.Get(x => x.idexportacaodocumentodestino == pRegistro.idexportacaodocumentodestino).ToList();
                    }

                    if (lstParam.Count() > 0) {
                        // zipPass receives the generated file name, or stays null when no file was
                        // produced.
                        string zipPass = null;
                        if(pArquivoGerado != null) {
                            zipPass = pArquivoGerado.nomearquivo;
                        }
                        using (exportacaoarquivo_parametroRepositorio exportacaoarquivoParametroDAL = new exportacaoarquivo_parametroRepositorio(pTransacao.getContext())) {
                            // Parameters are walked in ascending id order, so the sequence ids
                            // handed out inside the loop follow the configured order.
                            foreach (exportacaodocumento_destino_parametro param in (from x in lstParam orderby x.id select x)) {
                                exportacaoarquivo_parametro param_new = null;

                                // atribuiValor builds the stored parameter from the execution
                                // context. Null client and file sequences are passed as 0. grupo,
                                // empresa, filial, unidade and tipoexportacao are read with
                                // .Value, so a null in any of them throws and rolls everything
                                // back.
                                param_new = atribuiValor(
                                    pRegistro.grupo.Value
                                    , pRegistro.empresa.Value
                                    , pRegistro.filial.Value
                                    , pRegistro.unidade.Value
                                    , (int)(pRegistro.sequenciacliente == null ? 0 : pRegistro.sequenciacliente.Value)
                                    , (int)(pRegistro.sequenciaarquivo == null ? 0 : pRegistro.sequenciaarquivo.Value)
                                    , pRegistro.sequenciainicialcliente
                                    , pRegistro.cnpjcpfcodigo
                                    , param.nomeparametro
                                    , param.valorparametro
                                    , zipPass
                                    , param.tipoparametro
                                    , param.tipodata
                                    , param.quantidadedias
                                    , param.mascaradata
                                    , pArquivoGerado != null ? pArquivoGerado.sequenciaEdiLote : null
                                    , pRegistro.datahoraexecucao
                                    , pRegistro.tipoexportacao.Value
                                );
                                // Links the new parameter to this file and takes its send type
                                // from the destination parameter's tipoparametroenvio.
                                param_new.idexportacaoarquivo = exportArq.id;
                                param_new.tipo = param.tipoparametroenvio;
                                param_new.id = exportacaoarquivoParametroDAL.Sequence("exportacaoarquivo_parametro", "arquivo");
                                param_new.dtinc = DateTime.Now;
                                exportacaoarquivoParametroDAL.Adicionar(param_new);
                                exportacaoarquivoParametroDAL.SaveAll();
                            }
                        }
                    }
                }

                // The content is stored in the database as a text binary row whenever a file
                // exists, except in the email-link case above. For example, URL mode with a
                // non-file export type still stores the content.
                if (pArquivoGerado != null && (pRegistro.emailmodoenvioanexo != (int)EmailModoEnvioAnexoExportacaoArquivo.Url || pRegistro.tipoexportacao != (int)TipoExportacaoDocumento.Arquivo)) {
                    using (exportacaoarquivo_arquivobinarioRepositorio exportacaoarquivoArquivoBinarioDAL = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext())) {
                        exportacaoarquivo_arquivobinario arquivoBin = new exportacaoarquivo_arquivobinario();
                        arquivoBin.idexportacaoarquivo = exportArq.id;
                        arquivoBin.nomearquivo = pArquivoGerado.nomearquivo;
                        arquivoBin.conteudoarquivo = pArquivoGerado.conteudoarquivo;
                        arquivoBin.situacao = (int)Situacao.Ativo;
                        arquivoBin.tipoarmazenamento = (int)TipoArquivoBinario.Banco;
                        arquivoBin.tipoarquivo = (int)TipoArquivoFisico.Texto;
                        arquivoBin.extensao = pArquivoGerado.extensao;
                        arquivoBin.tamanho = pArquivoGerado.tamanho;
                        arquivoBin.dtinc = DateTime.Now;
                        exportacaoarquivoArquivoBinarioDAL.Adicionar(arquivoBin);
                        exportacaoarquivoArquivoBinarioDAL.SaveAll();
                    }
                }


                // Each status row records one execution of a destination/schedule pair. When
                // regerar is Sim, the existing row identified by pRegistro is reloaded and
                // overwritten, clearing regerar and the error message. Otherwise a new row is
                // created.
                exportacaodocumento_destino_horario_status exportDocDestHorStatus = new exportacaodocumento_destino_horario_status();
                using (exportacaodocumento_destino_horario_statusRepositorio exportacaodocumentoDestinoHorarioStatusDAL = new exportacaodocumento_destino_horario_statusRepositorio(pTransacao.getContext())) {
                    if(pRegistro.regerar == (int)SimNao.Sim) {
                        exportDocDestHorStatus = exportacaodocumentoDestinoHorarioStatusDAL.Find(pRegistro.idexportacaodocumentodestinohorariostatus);
                        exportDocDestHorStatus.idexportacaoarquivo = exportArq.id;
                        // The stored name is nomearquivo plus '.' and the extension when an
                        // extension exists, so 'lote' and 'txt' give 'lote.txt'. Without an
                        // extension the bare name is used.
                        exportDocDestHorStatus.nomearquivo = pArquivoGerado != null ? (string.IsNullOrEmpty(pArquivoGerado.extensao) ? pArquivoGerado.nomearquivo : string.Format("{0}.{1}", pArquivoGerado.nomearquivo, pArquivoGerado.extensao)) : null;
                        exportDocDestHorStatus.idrelatorio = pRegistro.idrelatorio;
                        exportDocDestHorStatus.idrelatorioupload = pRegistro.idrelatorioupload;
                        exportDocDestHorStatus.urllatromi = pArquivoGerado != null ? pArquivoGerado.linkarquivo : null;
                        exportDocDestHorStatus.grupoloteexportacaoedi = pArquivoGerado != null ? pArquivoGerado.grupoEdiLote : null;
                        exportDocDestHorStatus.empresaloteexportacaoedi = pArquivoGerado != null ? pArquivoGerado.empresaEdiLote : null;
                        exportDocDestHorStatus.idloteexportacaoedi = pArquivoGerado != null ? pArquivoGerado.sequenciaEdiLote : null;
                        // Both branches leave regerar and situacaoarquivo at Nao and visualizado
                        // at Sim.
                        exportDocDestHorStatus.regerar = (int)SimNao.Nao;
                        exportDocDestHorStatus.situacaoarquivo = (int)SimNao.Nao;
                        exportDocDestHorStatus.visualizado = (int)SimNao.Sim;
                        exportDocDestHorStatus.mensagemerro = null;
                        exportDocDestHorStatus.dtalt = DateTime.Now;
                        // Only the listed columns are written, so dthoraexecucao, dtinc and the
                        // destination and schedule keys keep their stored values.
                        exportacaodocumentoDestinoHorarioStatusDAL.Atualizar(exportDocDestHorStatus, "nomearquivo", "idrelatorio", "idrelatorioupload", "urllatromi"
                            , "grupoloteexportacaoedi", "empresaloteexportacaoedi", "idloteexportacaoedi", "situacaoarquivo", "regerar", "visualizado"
                            , "mensagemerro", "dtalt", "idexportacaoarquivo");
                    } else {
                        // The new id comes from the sequence call. The destination and schedule
                        // ids are read with .Value and must be non-null here.
                        exportDocDestHorStatus.id = exportacaodocumentoDestinoHorarioStatusDAL.Sequence("exportacaodocumento_destino_horario_status", "public");
                        exportDocDestHorStatus.idexportacaodocumentodestino = pRegistro.idexportacaodocumentodestino.Value;
                        exportDocDestHorStatus.idexportacaodocumentohorario = pRegistro.idexportacaodocumentohorario.Value;
                        exportDocDestHorStatus.idexportacaoarquivo = exportArq.id;
                        exportDocDestHorStatus.dthoraexecucao = pRegistro.datahoraexecucao;
                        exportDocDestHorStatus.nomearquivo = pArquivoGerado != null ? (string.IsNullOrEmpty(pArquivoGerado.extensao) ? pArquivoGerado.nomearquivo : string.Format("{0}.{1}", pArquivoGerado.nomearquivo, pArquivoGerado.extensao)) : null;
                        exportDocDestHorStatus.idrelatorio = pRegistro.idrelatorio;
                        exportDocDestHorStatus.idrelatorioupload = pRegistro.idrelatorioupload;
                        exportDocDestHorStatus.urllatromi = pArquivoGerado != null ? pArquivoGerado.linkarquivo : null;
                        exportDocDestHorStatus.dtinc = DateTime.Now;
                        // The EDI batch fields stay unset on a new row when no file was generated.
                        if(pArquivoGerado != null) {
                            exportDocDestHorStatus.grupoloteexportacaoedi = pArquivoGerado.grupoEdiLote;
                            exportDocDestHorStatus.empresaloteexportacaoedi = pArquivoGerado.empresaEdiLote;
                            exportDocDestHorStatus.idloteexportacaoedi = pArquivoGerado.sequenciaEdiLote;
                        }
                        exportDocDestHorStatus.situacaoarquivo = (int)SimNao.Nao;
                        exportDocDestHorStatus.regerar = (int)SimNao.Nao;
                        exportDocDestHorStatus.visualizado = (int)SimNao.Sim;
                        exportacaodocumentoDestinoHorarioStatusDAL.Adicionar(exportDocDestHorStatus);
                    }
                    exportacaodocumentoDestinoHorarioStatusDAL.SaveAll();
                }

                using (exportacaodocumento_destino_horario_status_parametroRepositorio exportdocdesthorstatparamDAL = new exportacaodocumento_destino_horario_status_parametroRepositorio(pTransacao.getContext())) {
                    if(pRegistro.regerar == (int)SimNao.Sim) {
                        // On regeneration, the status row's existing parameter rows are deleted
                        // first, so the loop below replaces the list instead of appending to it.
                        // exportDocDestHorStatus.id is set in both branches above, so both the
                        // delete and the inserts target this status row.
                        exportdocdesthorstatparamDAL.Excluir(x => x.idexportdocdesthorstat == exportDocDestHorStatus.id);
                        exportdocdesthorstatparamDAL.SaveAll();
                    }

                    // Each parameter captured with the generated file is copied into a new row
                    // linked to the status row. Nothing is added when there is no file or no list.
                    if(pArquivoGerado != null && pArquivoGerado.lstParametros != null) {
                        foreach(exportacaodocumento_destino_horario_status_parametro param in pArquivoGerado.lstParametros) {
                            exportacaodocumento_destino_horario_status_parametro exportacaodocumentodestinohorariostatusparam = new exportacaodocumento_destino_horario_status_parametro();
                            exportacaodocumentodestinohorariostatusparam.idexportdocdesthorstat = exportDocDestHorStatus.id;
                            exportacaodocumentodestinohorariostatusparam.nome = param.nome;
                            exportacaodocumentodestinohorariostatusparam.valor = param.valor;
                            exportdocdesthorstatparamDAL.Adicionar(exportacaodocumentodestinohorariostatusparam);
                            exportdocdesthorstatparamDAL.SaveAll();
                        }
                    }
                }

                // Commit is reached only after every write above has succeeded. Any exception
                // skips it.
                pTransacao.Commit();
            }
            catch (Exception excInsert) {
                // Rollback undoes the counter increment and every row added since Begin. The
                // exception is then logged under this method's name and not rethrown.
                pTransacao.Rollback();
                plog.GravarLog(enuTipoLog.ERROR, this.ToString() + ".ProcessarExportacaoDocumentoRegistro", null, null, null, null, null, null, null, null, null, null, null, null, null, null, excInsert, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

/*
 * Sends the stored files of one export record to a configured web service, and keeps an OAuth2
 * token current for that send. ProcessarEnviarWebService reads each eligible file row and gets its
 * bytes from the row itself, from the arquivobinario table, or by download from cUrlSolreZo. It
 * then builds a Util.RestCliente whose content type, credentials, parameters, certificate, body
 * and SSL protocols all come from pRegistro and related tables. When authentication type 3 has no
 * stored password, ValidaAutenticaoOauth2 reuses or regenerates a token and writes it back to the
 * export row, and GetSslProtocols ORs the configured protocol ids into one flag value. All
 * database access uses repositories built on the same pTransacao context.
 */
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.TaltaRix.Exportacao;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Helpers.ExportacaoGerarToken;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Web.Services;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Processes the file rows in order and stops at the first one that fails, returning erro =
        /// true with a message. Files sent before the failure are not undone. Success is reported
        /// only after every row has gone through.
        /// </summary>
        public retProcessarRegistro ProcessarEnviarWebService(Transacao pTransacao, Maintenance.LogIncluir plog, Entidades.Funcoes.fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro)
        {
            // ret keeps its default values until either an early return or the success assignment
            // after the loop.
            retProcessarRegistro ret = new retProcessarRegistro();
            byte[] oFile = null;
            string oFileName = null, oFileExt;
            string nomeArquivo;

            try
            {

                ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Exportando Arquivo Via WebService {0}", pRegistro.wsurlenvio));

                using (var repExpArqBin = new DAL.Repositorios.exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                {
                    #region loop
                    // Picks only this export's rows with situacao 1, 3 or 4 and tipoarquivo 1.
                    // ToList materialises the query before the loop, so the response rows added
                    // through repExpArqBin inside the loop are not enumerated. Those rows also
                    // carry tipoarquivo 2, which this filter would not match anyway.
                    foreach (var expArqBin in repExpArqBin.Get(x => x.idexportacaoarquivo == pRegistro.id &&
                                                                    new List<int> { 1, 3, 4 }.Contains(x.situacao) &&
                                                                    x.tipoarquivo == 1).ToList())
                    {
                        #region Obtém conteúdo do Arquivo Binário
                        // The three variables are reset for each row so that bytes or names from
                        // the previous file cannot get past the null check further down.
                        oFile = null;
                        oFileName = null;
                        oFileExt = null;
                        // A tipoarmazenamento of 1 means the export row only points to an
                        // arquivobinario record. Any other value means the export row holds the
                        // content, name and extension itself.
                        if (expArqBin.tipoarmazenamento == 1)
                        {
                            using (var repArqBin = new DAL.Repositorios.arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                // If no record exists for idarquivobinario, oFile stays null and
                                // the loop aborts with the "not found" message below.
                                arquivobinario oArquivoBinario = repArqBin.Find(expArqBin.idarquivobinario);
                                if (oArquivoBinario != null)
                                {
                                    oFileName = oArquivoBinario.nomearquivo;
                                    oFileExt = oArquivoBinario.extensao;

                                    // The referenced record can itself hold the bytes
                                    // (tipoarmazenamento 1). For any other value, the bytes are
                                    // downloaded by record id.
                                    if (oArquivoBinario.tipoarmazenamento == 1)
                                    {
                                        oFile = oArquivoBinario.conteudoarquivo;
                                    }
                                    else
                                    {
                                        //Fazer a busca do download do arquivo utilizando a aplicação solrezo
                                        if (string.IsNullOrEmpty(cUrlSolreZo))
                                        {
                                            ret.erro = true;
                                            ret.mensagem = "Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.";
                                            return ret;
                                        }

                                        // The URL is built by plain concatenation, so cUrlSolreZo
                                        // needs a trailing slash. For example, a base ending in
                                        // /svc/ and record id 42 gives
                                        // .../svc/Arquivo.svc/GetArquivoBinario/42.
                                        try
                                        {
                                            using (WebClient wsClient = new WebClient())
                                            {
                                                oFile = wsClient.DownloadData(string.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, oArquivoBinario.id));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A download failure is logged and returned from here,
                                            // so the outer catch never sees it. The message holds
                                            // the exception text, the inner exception and the
                                            // stack trace.
                                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.ERRO,
                                                                  this.ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo",
                                                                  ex, EventoWindowsLog, EventoWindowsFonte);

                                            string cMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                                            string cInnerExceptionErro = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                                            string cStackErro = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                                            ret.erro = true;
                                            ret.mensagem = "Message: " + cMensagemErro + "," + Environment.NewLine +
                                                           " InnerException: " + cInnerExceptionErro + "," + Environment.NewLine +
                                                           " StackTrace: " + cStackErro;
                                            return ret;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            oFile = expArqBin.conteudoarquivo;
                            oFileName = expArqBin.nomearquivo;
                            oFileExt = expArqBin.extensao;
                        }

                        // A null oFile covers three cases: a missing arquivobinario record, a
                        // record with no content, or an inline row with no content. Which message
                        // is returned depends only on whether idarquivobinario is set.
                        if (oFile == null)
                        {
                            ret.erro = true;
                            if (expArqBin.idarquivobinario != null)
                            {
                                ret.mensagem = string.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", expArqBin.idarquivobinario);
                            }
                            else
                            {
                                ret.mensagem = string.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", expArqBin.id);
                            }

                            return ret;
                        }

                        // Builds the outgoing name from the stored name's base plus the extension
                        // without dots. For example, "relatorio.txt" with extension ".csv" gives
                        // "relatorio.csv". A null oFileExt throws here, and the outer catch
                        // reports it.
                        nomeArquivo = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(oFileName), oFileExt.Replace(".", ""));
                        if (Path.GetExtension(nomeArquivo).ToLower() == ".csv" || Path.GetExtension(nomeArquivo).ToLower() == ".xls")
                        {
                            // For .csv and .xls files, the bytes are decoded as UTF-8 and
                            // re-encoded with Encoding.Default, so both the body text and any
                            // binary parameter carry the converted bytes.
                            oFile = Encoding.Default.GetBytes(Encoding.UTF8.GetString(oFile));
                        }

                        ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Enviando arquivo {0}", nomeArquivo));
                        #endregion

                        #region Cria objeto RestCliente
                        
                        // Maps wstipoconteudo 1 to 5 onto a MIME type. Any other value leaves
                        // contentType as an empty string.
                        string contentType = "";
                        if (pRegistro.wstipoconteudo == 1)
                        {
                            contentType = "application/xml";
                        }
                        else if (pRegistro.wstipoconteudo == 2)
                        {
                            contentType = "application/json";
                        }
                        else if (pRegistro.wstipoconteudo == 3)
                        {
                            contentType = "application/pdf";
                        }
                        else if (pRegistro.wstipoconteudo == 4)
                        {
                            contentType = "multipart/form-data";
                        }
                        else if (pRegistro.wstipoconteudo == 5)
                        {
                            contentType = "text/xml";
                        }

                        // wsmetodoenvio and wstipoautenticacao are cast straight to the Util
                        // enums, so the stored integers must match those enum values.
                        Util.RestCliente rcl = new Util.RestCliente(pRegistro.wsurlenvio, (Util.HttpVerb)pRegistro.wsmetodoenvio, contentType, pRegistro.wsresourseenvio);
                        // A token is fetched only for authentication type 3 with an empty
                        // password. The token is written into pRegistro.wssenha in memory, so
                        // every later file in this loop skips this lookup. If no token comes back,
                        // the password stays empty.
                        if (pRegistro.wstipoautenticacao == 3 && string.IsNullOrEmpty(pRegistro.wssenha))
                        {
                            var auth = ValidaAutenticaoOauth2(pRegistro.id, pTransacao, plog);
                            if (auth.EhOauth2) { pRegistro.wssenha = auth.Token; }
                        }

                        // Login runs after the possible token lookup so that it receives the
                        // refreshed wssenha.
                        rcl.login((Util.TipoAutenticacao)pRegistro.wstipoautenticacao, pRegistro.wsusuario, pRegistro.wssenha, false, false);

                        #region Parâmetros
                        using (var repParametro = new DAL.Repositorios.exportacaoarquivo_parametroRepositorio(pTransacao.getContext()))
                        {
                            // Every parameter configured for the export is added to the request.
                            // Parameters of type ARQUIVO_BINARIO also carry the current file's
                            // bytes, which is the only way this method passes the file for the
                            // multipart type.
                            foreach (var oParametro in repParametro.Get(x => x.idexportacaoarquivo == pRegistro.id).ToList())
                            {
                                Util.RestParametro param = new Util.RestParametro();
                                param.tipo = (Util.TipoParametro)oParametro.tipo;
                                param.nome = oParametro.nome;
                                if (param.tipo == Util.TipoParametro.ARQUIVO_BINARIO)
                                {
                                    param.valor = oParametro.valor;
                                    param.arquivo = oFile;
                                }
                                else
                                {
                                    param.valor = oParametro.valor;
                                }

                                rcl.parametros.Add(param);
                            }
                        }
                        #endregion

                        #region Certificado.
                        // A certificate is attached only when its id is set and non-zero. If the
                        // arquivobinario row is missing, the request simply goes without one.
                        if (pRegistro.wsidarquivobinariocertificado != null && pRegistro.wsidarquivobinariocertificado != 0)
                        {
                            using (var repArqBin = new DAL.Repositorios.arquivobinarioRepositorio(pTransacao.getContext()))
                            {
                                arquivobinario oArquivoBinario = repArqBin.Find(pRegistro.wsidarquivobinariocertificado.Value);
                                if (oArquivoBinario != null)
                                {
                                    rcl.certificado = oArquivoBinario.conteudoarquivo;
                                    rcl.senhaCertificado = pRegistro.wssenhacertificado;
                                }
                            }
                        }
                        #endregion
                        
                        // For multipart (type 4), postDados is left unset here. For PDF (type 3),
                        // the raw bytes are sent Base64-encoded. For every other type, the bytes
                        // are read as text.
                        if (pRegistro.wstipoconteudo != 4)
                        {
                            using (var ms = new MemoryStream(oFile))
                            {
                                if (pRegistro.wstipoconteudo == 3)
                                {
                                    rcl.postDados = Convert.ToBase64String(ms.ToArray());
                                }
                                else
                                {
                                    using (var sr = new StreamReader(ms))
                                    {
                                        rcl.postDados = sr.ReadToEnd();
                                        // Strips surrounding double quotes from the text body. For
                                        // example, a file holding "abc" in quotes is sent as abc.
                                        rcl.postDados = rcl.postDados.TrimStart('"').TrimEnd('"');
                                    }
                                }
                            }
                        }
                        
                        #endregion

                        #region SSL Protocolos.
                        // temSSl tells MakeRequest whether to apply ssl. When the export has no
                        // protocol rows, temSSl stays false and Tls12 is passed only as a
                        // placeholder value.
                        bool temSSl = false;
                        var ssl = SecurityProtocolType.Tls12;
                        using (var repExpParSSL = new DAL.Repositorios.exportacaoarquivo_sslprotocolsRepositorio(pTransacao.getContext()))
                        {
                            var lstExparq = repExpParSSL.Get(x => x.idexportacaoarquivo == pRegistro.id).ToList();
                            if (lstExparq.Count() > 0)
                            {
                                temSSl = true;
                                ssl = GetSslProtocols(pTransacao, plog, lstExparq);
                            }
                        }
                        #endregion

                        // wstipoclient 1 selects WebClient and 2 selects RestSharp. Any other
                        // value, including 0, selects RestRequest.
                        Util.TipoClient tipo = pRegistro.wstipoclient == 1 ? Util.TipoClient.WebClient :
                                            (pRegistro.wstipoclient == 2 ? Util.TipoClient.RestSharp : Util.TipoClient.RestRequest);

                        var retorno = rcl.MakeRequest(tipo, temSSl, ssl);
                        // A null response is not treated as an error, and the loop moves on to the
                        // next file.
                        if (retorno != null)
                        {
                            // A non-success response aborts the whole method, with the service's
                            // description as the message.
                            if (retorno.situacao != Util.SituacaoRetorno.SUCESSO)
                            {
                                ret.erro = true;
                                ret.mensagem = retorno.descricaoRetorno;
                                return ret;
                            }

                            if (!string.IsNullOrEmpty(retorno.descricaoRetorno))
                            {
                                // The response text is stored as a new row named retorno_id plus
                                // the sent row's id, with extension txt. Its bytes and size are
                                // computed with Encoding.Default.
                                exportacaoarquivo_arquivobinario oExpArqRetorno = new exportacaoarquivo_arquivobinario()
                                {
                                    idexportacaoarquivo = pRegistro.id,
                                    situacao = 3,
                                    tipoarmazenamento = 2,
                                    tipoarquivo = 2,
                                    nomearquivo = string.Format("retorno_id{0}", expArqBin.id),
                                    extensao = "txt",
                                    conteudoarquivo = Encoding.Default.GetBytes(retorno.descricaoRetorno),
                                    tamanho = Encoding.Default.GetByteCount(retorno.descricaoRetorno),
                                    dtinc = DateTime.Now
                                };

                                repExpArqBin.Adicionar(oExpArqRetorno);
                                // Saved before the database function below runs, because that call
                                // receives oExpArqRetorno.id.
                                repExpArqBin.SaveAll();

                                if (retorno.situacao == Util.SituacaoRetorno.SUCESSO)
                                {
                                    #region Procedimento Usado pelos Retornos Automáticos do Webservice responsável viabilizar mudanças nas tags para importação na api MelbeLix.
                                    // Runs the stored database function on the export and its
                                    // saved response. An error from it is only logged and does not
                                    // fail the send.
                                    var retWs = new DAL.Funcoes.fnc_exportacaoarquivo_processar_retornowsFuncao(pTransacao.getContext()).Executar(pRegistro.id, oExpArqRetorno.id);
                                    if (retWs.erro)
                                    {
                                        ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, string.Format("Erro Processar Retorno: {0}; ExceptionContext: {1};", retWs.mensagem,
                                        string.IsNullOrEmpty(retWs.exceptioncontext) ? "" : retWs.exceptioncontext));
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    #endregion

                    // Reached only when every selected row was sent or produced a null response.
                    // With no eligible rows, the method still reports success.
                    ret.erro = false;
                    ret.mensagem = "Sucesso!!";
                }
            }
            catch (Exception ex)
            {
                // Catches anything not handled inside the loop, such as repository errors, a null
                // extension or a request exception. The full exception text is logged and returned
                // in the same format as the download failure.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.ERRO,
                                      this.ToString() + ".ProcessarEnviarWebService",
                                      ex, EventoWindowsLog, EventoWindowsFonte);

                string cMensagemErro = (ex.Message == null ? "" : ex.Message.ToString());
                string cInnerExceptionErro = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string cStackErro = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());

                ret.erro = true;
                ret.mensagem = "Message: " + cMensagemErro + "," + Environment.NewLine +
                               " InnerException: " + cInnerExceptionErro + "," + Environment.NewLine +
                               " StackTrace: " + cStackErro;
            }

            return ret;
        }
        /// <summary>
        /// Valita o Autenticação Oauth caso for. Se caso o Token ainda estiver válido ele pegar e repassa para gravar no banco e no Objeto.
        /// Se o Token estiver expirando, gera um novo Token e grava objeto e repassa no banco.
        /// </summary>
        public retValidaAutenticacaoOauth2 ValidaAutenticaoOauth2(long pIdExportacaoDocumento, Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            // First looks for an integration record linked to the export row. Only when that link
            // is empty or zero does it fall back to the destination returned by
            // BuscarDestinoOAuth2. In both paths, authentication type 4 is required before any
            // token is returned.
            var oCultura = new System.Globalization.CultureInfo("pt-BR");
            retValidaAutenticacaoOauth2 obj = new retValidaAutenticacaoOauth2();
            obj.EhOauth2 = false;

            DateTime dtdata;
            var data = DateTime.Now;
            // Formatting and reparsing with pt-BR drops the sub-second part. For example,
            // 10:20:33.789 becomes 10:20:33.
            data = Convert.ToDateTime(data.ToString("dd/MM/yyyy HH:mm:ss", oCultura), oCultura);
            // Para Efeito de Segurança da Requisição de Token.
            dtdata = data.AddMinutes(-15);

            using (var repExpArq = new DAL.Repositorios.exportacaoarquivoRepositorio(pTransacao.getContext()))
            {
                // The export row is read with FirstOrDefault, and its idcadastrointegracao decides
                // which source supplies the token.
                var objExpArq = repExpArq.Get(x => x.id == pIdExportacaoDocumento).FirstOrDefault();
                if (objExpArq.idcadastrointegracao != null && objExpArq.idcadastrointegracao != 0)
                {
                    using (var repCadastroIntegracao = new DAL.Repositorios.cadastrointegracaoRepositorio(pTransacao.getContext()))
                    {
                        var objCadastroIntegracao = repCadastroIntegracao.Get(x => x.id == objExpArq.idcadastrointegracao).FirstOrDefault();
                        if (objCadastroIntegracao != null)
                        {
                            // Any authentication type other than 4 leaves EhOauth2 false, so the
                            // caller keeps an empty password.
                            if (objCadastroIntegracao.wstipoautenticacao == 4)
                            {
                                data = DateTime.Now;
                                var dtAgora = Convert.ToDateTime(data.ToString("dd/MM/yyyy HH:mm:ss", oCultura), oCultura);

                                // The token is renewed 15 minutes before it expires. For example,
                                // with expiry at 10:30 and the current time 10:20, dtdata is
                                // 10:15, which is not after 10:20, so a new token is requested.
                                // With no stored expiry, dtdata stays at the current time minus 15
                                // minutes, which forces a renewal.
                                if (objCadastroIntegracao.dttokenexpira != null)
                                {
                                    data = Convert.ToDateTime(objCadastroIntegracao.dttokenexpira);
                                    dtdata = data.AddMinutes(-15);
                                }
                                //Gera um Novo Token.
                                if (dtdata <= dtAgora)
                                {
                                    Entidades.SolreZo.Exportacao.envExportarDocumentoGerarToken pParam = new Entidades.SolreZo.Exportacao.envExportarDocumentoGerarToken();
                                    pParam.tipo = 3;
                                    pParam.grant_type = objCadastroIntegracao.wsoauth2granttype;
                                    pParam.access_token_url = objCadastroIntegracao.wsoauth2accesstokenurl;
                                    pParam.client_id = objCadastroIntegracao.wsoauth2clientid;
                                    pParam.cliente_secret = objCadastroIntegracao.wsoauth2clientsecret;
                                    pParam.scope = objCadastroIntegracao.wsoauth2scope;

                                    Helpers.ExportacaoGerarToken.ExportacaoGerarToken oGerarToken = new Helpers.ExportacaoGerarToken.ExportacaoGerarToken(plog, EventoWindowsLog, EventoWindowsFonte, null);
                                    var retToken = oGerarToken.ExportarDocumentoGerarToken(pParam);
                                    // If token generation fails, nothing is persisted and EhOauth2
                                    // stays false.
                                    if (!retToken.erro)
                                    {
                                        objCadastroIntegracao.token = retToken.token;
                                        objCadastroIntegracao.dttokenexpira = Convert.ToDateTime(retToken.dtValidade);
                                        repCadastroIntegracao.Atualizar(objCadastroIntegracao);
                                        repCadastroIntegracao.SaveAll();

                                        obj.EhOauth2 = true;
                                        obj.Token = objCadastroIntegracao.token;
                                    }
                                }
                                else
                                {
                                    // The stored token is still outside the 15-minute margin, so
                                    // it is reused without any request.
                                    obj.EhOauth2 = true;
                                    obj.Token = objCadastroIntegracao.token;
                                }

                                if (obj.EhOauth2)
                                {
                                    // Copies the token into the export row's wssenha through a
                                    // second repository, so later sends that read this row find a
                                    // password already present.
                                    using (var repExpArq2 = new DAL.Repositorios.exportacaoarquivoRepositorio(pTransacao.getContext()))
                                    {

                                        var objExpArq2 = repExpArq2.Find(pIdExportacaoDocumento);
                                        if (objExpArq2 != null)
                                        {
                                            objExpArq2.wssenha = objCadastroIntegracao.token;
                                            repExpArq2.Atualizar(objExpArq2);
                                            repExpArq2.SaveAll();
                                        }
                                    }
                                }
                            }
                        }

                        // Returns here whenever an integration link exists, even if the record is
                        // missing or not type 4. In those cases the destination path is never
                        // tried.
                        return obj;
                    }
                }

                using (var repExpDocDest = new DAL.Repositorios.exportacaodocumento_destinoRepositorio(pTransacao.getContext()))
                {
                    var objExpDocDest = repExpDocDest.BuscarDestinoOAuth2(pIdExportacaoDocumento);
                    if (objExpDocDest != null)
                    {
                        if (objExpDocDest.wstipoautenticacao == 4)
                        {

                            data = DateTime.Now;
                            var dtAgora = Convert.ToDateTime(data.ToString("dd/MM/yyyy HH:mm:ss", oCultura), oCultura);

                            // Same 15-minute margin as the integration path, but the expiry is
                            // read from wstokenvalidade.
                            if (objExpDocDest.wstokenvalidade != null)
                            {
                                data = Convert.ToDateTime(objExpDocDest.wstokenvalidade);
                                dtdata = data.AddMinutes(-15);
                            }
                            //Gera um Novo Token.
                            if (dtdata <= dtAgora)
                            {
                                Entidades.SolreZo.Exportacao.envExportarDocumentoGerarToken pParam = new Entidades.SolreZo.Exportacao.envExportarDocumentoGerarToken();
                                pParam.tipo = 3;
                                pParam.grant_type = objExpDocDest.wsoauth2granttype;
                                pParam.access_token_url = objExpDocDest.wsoauth2accesstokenurl;
                                pParam.client_id = objExpDocDest.wsoauth2clientid;
                                pParam.cliente_secret = objExpDocDest.wsoauth2clientsecret;
                                pParam.scope = objExpDocDest.wsoauth2scope;

                                Helpers.ExportacaoGerarToken.ExportacaoGerarToken oGerarToken = new Helpers.ExportacaoGerarToken.ExportacaoGerarToken(plog, EventoWindowsLog, EventoWindowsFonte, null);
                                var retToken = oGerarToken.ExportarDocumentoGerarToken(pParam);
                                if (!retToken.erro)
                                {
                                    // The destination keeps the token in wssenha and its expiry in
                                    // wstokenvalidade, instead of the token and dttokenexpira
                                    // fields used on the integration record.
                                    objExpDocDest.wssenha = retToken.token;
                                    objExpDocDest.wstokenvalidade = Convert.ToDateTime(retToken.dtValidade);
                                    repExpDocDest.Atualizar(objExpDocDest);
                                    repExpDocDest.SaveAll();

                                    obj.EhOauth2 = true;
                                    obj.Token = objExpDocDest.wssenha;
                                }
                            }
                            else
                            {
                                obj.EhOauth2 = true;
                                obj.Token = objExpDocDest.wssenha;
                            }

                            if (obj.EhOauth2)
                            {
                                // As in the integration path, the token is mirrored into the
                                // export row's wssenha.
                                using (var repExpArq2 = new DAL.Repositorios.exportacaoarquivoRepositorio(pTransacao.getContext()))
                                {

                                    var objExpArq2 = repExpArq2.Find(pIdExportacaoDocumento);
                                    if (objExpArq2 != null)
                                    {
                                        objExpArq2.wssenha = objExpDocDest.wssenha;
                                        repExpArq2.Atualizar(objExpArq2);
                                        repExpArq2.SaveAll();
                                    }
                                }
                            }
                        }
                    }
                    // Returns EhOauth2 false when there is no destination or it is not type 4.
                    return obj;
                }
            }
        }
        /// <summary>
        /// Combina os protocolos SSL da lista informada.
        /// </summary>
        private System.Net.SecurityProtocolType GetSslProtocols(Transacao pTransacao, Maintenance.LogIncluir plog,
                                                                            List<exportacaoarquivo_sslprotocols> pLstExparq)
        {
            // The current process-wide setting is returned only when the list is empty. Otherwise
            // the first item replaces it.
            System.Net.SecurityProtocolType ssl = System.Net.ServicePointManager.SecurityProtocol;
            bool isFristr = true;
            foreach (var obj in pLstExparq)
            {
                if (isFristr)
                {
                    ssl = (SecurityProtocolType)obj.idsslprotocols;
                    isFristr = false;
                }
                else
                {
                    // Each further id is ORed in. For example, ids 768 (Tls11) and 3072 (Tls12)
                    // combine to 3840, which enables both protocols.
                    ssl = (ssl | (SecurityProtocolType)obj.idsslprotocols);
                }
            }
            return ssl;
        }

        public void ExecutarProcedimentoProcessarGeracaoEmailOcorrencia()
        {
            try
            {
                // Each pass opens a fresh Transacao and log, so every batch runs on its own
                // context.
                while (bNonStop)
                {
                    using (var t = new Transacao())
                    {
                        Maintenance.LogIncluir plog = new Maintenance.LogIncluir(Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                        // Routes the transaction's log output to plog.
                        t.SetProcedureLog(plog.GravaLog);

                        this.ProcessarGeracaoEmailOcorrencia(t, plog);
                    }

                    // The flag is checked only after a pass, so at least one pass always runs
                    // before the loop can stop because of it.
                    if (!ParametroSistema.ProcessarGeracaoEmailOcorrencia) break;
                    // Sleeps only while the service is still running, so a stop request set during
                    // a pass ends the loop without waiting.
                    if (bNonStop) Thread.Sleep(BuscaTempoPadrao(5, 1));
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop for good and is written only to the Windows event
                // log.
                Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
    }
}

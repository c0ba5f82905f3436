/*
 * Sends export records to their destinations and reports each outcome. For e-mail,
 * ProcessarEnviarEmail checks the record and the unit's SMTP settings, then collects the pending
 * attachments. It sends the message on a worker thread with a ten-minute limit and returns the
 * result in a retProcessarRegistro without throwing. GetSslProtocols merges a unit's configured
 * protocol rows into one SslProtocols flag value for the caller to pass in. ProcessarExportacaoFTP
 * groups records by their FTP connection fields and hands each record to the FTPS or plain FTP
 * sender. It then writes the outcome back to the exportacaoarquivo row and triggers processing of
 * child records.
 */
using DrateVio.Helpers;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Parametros;
using Repositorio.Entidades.Planejamento;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Util;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Parametros;
using Repositorio.DAL.Repositorios;
using Repositorio.Util;
using Repositorio.Util.Cfop;
using Repositorio.Util.Geolocation;
using Repositorio.Util.Mail;
using Repositorio.Util.SatWS.TeResposta.NFe;
using Google.Apis.Auth;
using Google.Apis.Auth.OAuth2;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Metodos;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Security.Principal;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using static Repositorio.Entidades.Funcoes.fnc_retornapedidos_provisoriattResult;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        #region Email
        /// <summary>
        /// Each failed precondition returns at once with erro set and a message. The checks run in
        /// this order: destination address, unit present, account name, account password, SMTP
        /// server, SMTP port. Messages identify the unit as grupo.empresa.filial.unidade taken from
        /// the record, so they still work when pUnidade is null.
        /// </summary>
        public retProcessarRegistro ProcessarEnviarEmail(Transacao pTransacao, LogIncluir plog, fnc_exportacaoarquivo_buscaregistro_tipoenvio pRegistro, Repositorio.Entidades.Repositorios.unidade pUnidade, SslProtocols pSslProtocols, Stream pLogoTipo)
        {
            retProcessarRegistro ret = new retProcessarRegistro();

            try
            {
                // The destination is checked before the unit, so a record with no destination
                // fails with this message even when its unit is also missing.
                if (String.IsNullOrEmpty(pRegistro.emaildestinatario))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! E-mail de destino não definido.";

                    return ret;
                }

                // Verificar se achou as configurações referente a unidade
                if (pUnidade == null)
                {
                    ret.erro = true;
                    ret.mensagem = String.Format("Processo Abortado! Não foi possivel encontrar o cadastro da unidade, GEFU: {0}.{1}.{2}.{3}.", pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade);

                    return ret;
                }

                if (String.IsNullOrEmpty(pUnidade.nomecontaemail))
                {
                    ret.erro = true;
                    ret.mensagem = String.Format("Processo Abortado! E-mail conta de envio não informado no cadastro da unidade, GEFU: {0}.{1}.{2}.{3}.", pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade);

                    return ret;
                }

                if (String.IsNullOrEmpty(pUnidade.senhacontaemail))
                {
                    ret.erro = true;
                    ret.mensagem = String.Format("Processo Abortado! Senha conta de envio não informado no cadastro da unidade, GEFU: {0}.{1}.{2}.{3}.", pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade);

                    return ret;
                }

                if (String.IsNullOrEmpty(pUnidade.servidorsmtp))
                {
                    ret.erro = true;
                    ret.mensagem = String.Format("Processo Abortado! Servidor e-mail SMP não informado no cadastro da unidade, GEFU: {0}.{1}.{2}.{3}.", pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade);

                    return ret;
                }

                // The port is nullable and is checked separately from the server name; both checks
                // use the same message text.
                if (pUnidade.servidorsmtpporta == null)
                {
                    ret.erro = true;
                    ret.mensagem = String.Format("Processo Abortado! Servidor e-mail SMP não informado no cadastro da unidade, GEFU: {0}.{1}.{2}.{3}.", pRegistro.grupo, pRegistro.empresa, pRegistro.filial, pRegistro.unidade);

                    return ret;
                }

                // A log line is written against the record id before any attachment lookup or
                // network work, so a later failure still leaves a trace of the attempt.
                ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Exportando Arquivo Via Email {0} - Assunto {1}", pRegistro.emaildestinatario, pRegistro.emailassunto));

                // Aplica a regra quanto ao anexo do email...
                var dicAnexoEmail = new Dictionary<String, byte[]>();

                // Attachments are gathered only in this mode. In any other mode dicAnexoEmail
                // stays empty and the e-mail goes out with no attachments.
                if (pRegistro.emailenviaurlanexo == (int)enuExportacaoArquivoEmailEnviaURLAnexo.ArquivosAnexadosParametrosEnvio)
                {
                    ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Buscando Arquivo pendente de envio"));
                    using (exportacaoarquivo_arquivobinarioRepositorio rep = new exportacaoarquivo_arquivobinarioRepositorio(pTransacao.getContext()))
                    {
                        // Selects this record's attachment rows (tipoarquivo Anexo) whose situacao
                        // is one of the three waiting states. ToList finishes this query before
                        // the loop, so the loop body's own queries on the same context run
                        // afterwards.
                        foreach (var itArqBinParent in rep.Get(x => x.idexportacaoarquivo == pRegistro.id && new List<int> { (int)enuExportacaoArquivoArquivoBinario_Situacao.Aguardando, (int)enuExportacaoArquivoArquivoBinario_Situacao.AguardandoRetentativa, (int)enuExportacaoArquivoArquivoBinario_Situacao.AguardandoRetentativa_ArqXML_Exportado }.Contains(x.situacao) && x.tipoarquivo == (int)enuExportacaoArquivoArquivoBinario_TipoArquivo.Anexo).ToList())
                        {
                            // Name, extension and size start as null for every row, so nothing
                            // carries over from the previous attachment.
                            byte[] conteudoArquivo = null;

                            string nomeArquivo = null;
                            string extensao = null;
                            int? tamanho = null;

                            // Obtem o conteudo do arquivo...
                            if (itArqBinParent.tipoarmazenamento == (int)enuExportacaoArquivoArquivoBinario_TipoArmazenamento.ArquivoBinario)
                            {
                                using (arquivobinarioRepositorio repArqBin = new arquivobinarioRepositorio(pTransacao.getContext()))
                                {
                                    arquivobinario arq = repArqBin.Find(itArqBinParent.idarquivobinario);

                                    // When the referenced record is missing, conteudoArquivo stays
                                    // null and the mandatory-attachment check below decides what
                                    // happens.
                                    if (arq != null)
                                    {
                                        nomeArquivo = arq.nomearquivo;
                                        extensao = arq.extensao;

                                        if (arq.tamanho.HasValue)
                                        {
                                            tamanho = arq.tamanho.Value;
                                        }

                                        // The referenced arquivobinario record may hold the bytes
                                        // itself. If it does not, they are downloaded by its id
                                        // from the cUrlSolreZo service; the base URL is joined
                                        // straight to "Arquivo.svc" with no separator added.
                                        if (arq.tipoarmazenamento == (int)enuExportacaoArquivoArquivoBinario_TipoArmazenamento.ArquivoBinario)
                                        {
                                            conteudoArquivo = arq.conteudoarquivo;
                                        }
                                        else
                                        {
                                            // A missing service URL aborts the whole record, even
                                            // when attachments are optional for it.
                                            if (String.IsNullOrEmpty(cUrlSolreZo))
                                            {
                                                ret.erro = true;
                                                ret.mensagem = "Processo Abortado! Não foi possível obter a URL do SolreZo para efetuar download do arquivo.";

                                                return ret;
                                            }

                                            try
                                            {
                                                using (var client = new WebClient())
                                                {
                                                    conteudoArquivo = client.DownloadData(String.Format("{0}Arquivo.svc/GetArquivoBinario/{1}", cUrlSolreZo, arq.id));
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failed download is logged, and the whole record
                                                // is aborted with a message built from the
                                                // exception, inner exception and stack trace.
                                                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarEnviarEmail.DownloadArquivoSolreZo", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                                                String ExceptionMessage = ex.Message == null ? "" : ex.Message.ToString();
                                                String ExceptionMessageInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                                String ExceptionMesageStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                                                ret.erro = true;
                                                ret.mensagem = String.Format("Message: {0}," + System.Environment.NewLine + " InnerException: {1}," + System.Environment.NewLine + " StackTrace: {2}", ExceptionMessage, ExceptionMessageInnerException, ExceptionMesageStackTrace);

                                                return ret;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                conteudoArquivo = itArqBinParent.conteudoarquivo;
                                nomeArquivo = itArqBinParent.nomearquivo;
                                extensao = itArqBinParent.extensao;
                                if (itArqBinParent.tamanho.HasValue)
                                {
                                    tamanho = itArqBinParent.tamanho.Value;
                                }
                            }

                            // A null content can come from a missing arquivobinario record or from
                            // a row with no inline bytes.
                            if (conteudoArquivo == null)
                            {
                                // Caso o arquivo seja obrigatório (obrigatorioanexoemail = 1) então deve abortar o processamento
                                if (pRegistro.obrigatorioanexoemail == (int)enuExportacaoArquivoObrigatorioAnexoEmail.Sim)
                                {
                                    ret.erro = true;

                                    // The message names the arquivobinario id when the row points
                                    // to one, and the row's own id otherwise.
                                    if (itArqBinParent.idarquivobinario != null)
                                    {
                                        ret.mensagem = String.Format("Processo Abortado! Arquivo binário de id {0} não encontrado.", itArqBinParent.idarquivobinario);
                                    }
                                    else
                                    {
                                        ret.mensagem = String.Format("Processo Abortado! Não foi possível obter o arquivo de id {0}.", itArqBinParent.id);
                                    }

                                    return ret;
                                }
                                else
                                {
                                    // For optional attachments the missing file is skipped and the
                                    // e-mail is still sent with the other attachments.
                                    continue;
                                }
                            }

                            // Takes the base name from nomearquivo and appends extensao with every
                            // dot removed. For example, "nota.xml" with ".xml" gives "nota.xml",
                            // and "relatorio.final.txt" with "txt" gives "relatorio.final.txt". A
                            // null extensao throws here, which lands in the outer catch.
                            string mNomeAnexo = String.Format("{0}.{1}", Path.GetFileNameWithoutExtension(nomeArquivo), extensao.Replace(".", ""));

                            // Dictionary.Add throws when two attachments end up with the same
                            // name, so the record fails through the outer catch.
                            dicAnexoEmail.Add(mNomeAnexo, conteudoArquivo);

                            ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Arquivo: {0}", mNomeAnexo));
                        }
                    }
                }

                // Enviar o email...
                Repositorio.Util.Mail.EmailResponse retEnviarEmail = null;

                // The Smtp object is disposed when this block ends, including the early returns on
                // timeout.
                using (Repositorio.Util.Mail.Smtp enviarEmail = new Repositorio.Util.Mail.Smtp())
                {
                    // Caso o e-mail não for valido, não será utilizado o e-mail alternativo configurado na unidade
                    // O processo seguirá utilizado o e-mail institucional
                    string mEmailRemetente = pUnidade.email;

                    if (enviarEmail.emailValido(pUnidade.nomecontaemail))
                    {
                        mEmailRemetente = pUnidade.nomecontaemail;
                    }

                    enviarEmail.SslProtocols = pSslProtocols;
                    // SSL is used when autenticacaossl is 1. Login authenticates before sending
                    // only when autenticacaosmtp equals AutenticarAntesEnviar.
                    enviarEmail.connect(pUnidade.servidorsmtp, pUnidade.servidorsmtpporta, pUnidade.autenticacaossl == 1, false);
                    enviarEmail.login(pUnidade.nomecontaemail, pUnidade.senhacontaemail, pUnidade.autenticacaosmtp == (int)enuUnidadeEmailAutenticacaoSMTP.AutenticarAntesEnviar, false);

                    // The body is sent as UTF-8 with priority 1. It is HTML only when emailtipo is
                    // HTML and plain text otherwise. Copy, blind copy and reply-to addresses come
                    // straight from the record.
                    EmailSend parametros = new EmailSend();
                    parametros.destinatario = pRegistro.emaildestinatario;
                    parametros.remetente = mEmailRemetente;
                    parametros.titulo = pRegistro.emailassunto;
                    parametros.corpoEmail = pRegistro.emailconteudo;
                    parametros.IsCorpoEmailHtml = pRegistro.emailtipo == (int)enuExportacaoArquivoEmailTipo.HTML;
                    parametros.corpoEmailEncoding = System.Text.Encoding.UTF8;
                    parametros.prioridade = 1;
                    parametros.copia = pRegistro.emailcopia;
                    parametros.copiaOculta = pRegistro.emailcopiaoculta;
                    parametros.retornarPara = pRegistro.emailretorno;
                    parametros.anexos = dicAnexoEmail;
                    parametros.logoEmpresa = pLogoTipo;
                    parametros.verificarEmailRemetente = ParametroSistema.VerificarEmailRemetente;
                    parametros.permitirEmailRetornoComoRemetente = ParametroSistema.PermitirEmailRetornoComoRemetente;

                    ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Enviando Email {0} - {1}", pRegistro.emaildestinatario, pRegistro.emailassunto));

                    // Criar uma thread: Realizado em virtude que algumas libs do .NET ao terminar o processa o mesmo trava
                    // O exemplo: SmtpTransport.SendMail;
                    Thread thEnviarEmail = new Thread(() => { retEnviarEmail = enviarEmail.envia(parametros); });
                    thEnviarEmail.Start();

                    // The deadline is ten minutes after the thread starts, measured on the local
                    // clock.
                    DateTime dataHoraLimiteAguardarThread = DateTime.Now.AddMinutes(10);

                    // The loop checks IsAlive again and again until the send thread ends or the
                    // deadline passes.
                    while (thEnviarEmail.IsAlive)
                    {
                        // Caso a Thread passe do tempo limite para o retorno, então finalizar o processo e gravar msg de erro orientando o usuário...
                        if (DateTime.Now >= dataHoraLimiteAguardarThread)
                        {
                            // On timeout the thread is aborted and the method returns an error.
                            // qtdEmailsEnviadosHora is not incremented and no message id is
                            // stored.
                            thEnviarEmail.Abort();

                            ret.erro = true;
                            ret.mensagem = String.Format("Processo Abortado! TimeOut não foi possível obter o retorno após um período de espera.");
                            return ret;
                        }
                    }

                    // A null here means the send thread ended without assigning a response.
                    if (retEnviarEmail == null)
                    {
                        ret.erro = true;
                        ret.mensagem = String.Format("Processo Abortado! Não foi possível obter o status de envio do e-mail.");
                    }
                    else
                    {
                        if (retEnviarEmail.erro)
                        {
                            ret.erro = true;
                            ret.mensagem = String.Format("Processo Abortado! Ocorreu erro ao enviar o e-mail: {0}.", retEnviarEmail.mensagem);
                        }
                        else
                        {
                            ret.erro = false;
                            ret.mensagem = "Sucesso!!";
                            // The message id from the SMTP response is passed back to the caller
                            // in the result.
                            ret.idmensagem = retEnviarEmail.idMensagem;

                            // qtdEmailsEnviadosHora is a field of the class, shared across calls.
                            // It grows only on a confirmed successful send.
                            qtdEmailsEnviadosHora++;
                        }
                    }

                    if (ParametroSistema.logDebug)
                    {
                        ExportacaoArquivoIncluirLog(pTransacao, plog, pRegistro.id, String.Format("Processamento Concluído Email {0} - {1}", pRegistro.emaildestinatario, pRegistro.emailassunto));
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception escaping the steps above, such as an SMTP connect or login failure
                // or a duplicate attachment name, is logged here. The error comes back in ret
                // rather than being rethrown.
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarEnviarEmail", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                String ExceptionMessage = ex.Message == null ? "" : ex.Message.ToString();
                String ExceptionMessageInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                String ExceptionMesageStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = String.Format("Message: {0}," + System.Environment.NewLine + " InnerException: {1}," + System.Environment.NewLine + " StackTrace: {2}", ExceptionMessage, ExceptionMessageInnerException, ExceptionMesageStackTrace);
            }

            return ret;
        }

        /// <summary>
        /// ORs together the idsslprotocols values of every unidade_sslprotocols row matching the
        /// four keys. For example, rows holding Tls11 and Tls12 give Tls11 | Tls12. With no
        /// matching rows the result is SslProtocols.None.
        /// </summary>
        SslProtocols GetSslProtocols(Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            SslProtocols mRetorno = SslProtocols.None;

            using (unidade_sslprotocolsRepositorio repUnSslProtocols = new unidade_sslprotocolsRepositorio(pTransacao.getContext()))
            {
                foreach (var it in repUnSslProtocols.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade).ToList())
                {
                    // Since None is zero, the first assignment gives the same value as OR-ing into
                    // None; a row whose value is zero leaves the result unchanged.
                    if (mRetorno == SslProtocols.None)
                    {
                        mRetorno = (SslProtocols)it.idsslprotocols;
                    }
                    else
                    {
                        mRetorno = mRetorno | (SslProtocols)it.idsslprotocols;
                    }
                }
            }

            return mRetorno;
        }
        #endregion

        #region FTP
        /// <summary>
        /// Errors are caught at three levels: per record, per connection group and for the whole
        /// call. A failing record is logged and the rest continue, and nothing is thrown back to
        /// the caller.
        /// </summary>
        void ProcessarExportacaoFTP(Transacao pTransacao, LogIncluir plog, List<fnc_exportacaoarquivo_buscaregistro_tipoenvio> pLstRegistro)
        {
            try
            {
                // Records sharing server, user, password, port, folder, connection type, SSL flag
                // and encryption mode fall into one group. Each group lists its records in
                // listDoc.
                foreach (var ftpConta in pLstRegistro.GroupBy(x => new
                {
                    x.ftpcaminhopasta,
                    x.ftpporta,
                    x.ftpsenha,
                    x.ftpservidor,
                    x.ftptipoconexao,
                    x.ftpusuario,
                    x.ftphabilitarssl,
                    x.ftpmodocriptografia
                })
                    .Select(x => new
                    {
                        x.Key.ftpservidor,
                        x.Key.ftpusuario,
                        x.Key.ftpsenha,
                        x.Key.ftpporta,
                        x.Key.ftpcaminhopasta,
                        x.Key.ftptipoconexao,
                        x.Key.ftphabilitarssl,
                        x.Key.ftpmodocriptografia,
                        listDoc = x
                    }).ToList())
                {
                    try
                    {
                        foreach (var itRegistro in ftpConta.listDoc)
                        {
                            try
                            {
                                retProcessarRegistro retProc = null;

                                // When ftphabilitarssl is 1, both FTPS helpers are built and
                                // passed to ProcessarEnviarFTPS. Any other value uses the plain
                                // FTP helper.
                                if (itRegistro.ftphabilitarssl == 1)
                                {
                                    FTPSHelper ftpsNetFtpSsl = new FTPSHelper(itRegistro.ftpservidor, Convert.ToInt32(itRegistro.ftpporta), itRegistro.ftpusuario, itRegistro.ftpsenha, itRegistro.ftpcaminhopasta, itRegistro.ftpmodocriptografia);
                                    // ftptipoconexao.Value throws when the connection type is
                                    // null. That is caught by the per-record handler, and this
                                    // record's outcome is not written back.
                                    FTPSHelperWinSCP ftpsWinSCP = new FTPSHelperWinSCP(itRegistro.ftpservidor, Convert.ToInt32(itRegistro.ftpporta), itRegistro.ftpusuario, itRegistro.ftpsenha, itRegistro.ftpcaminhopasta, itRegistro.ftpmodocriptografia, itRegistro.ftptipoconexao.Value);

                                    retProc = ProcessarEnviarFTPS(pTransacao, plog, itRegistro, ftpsNetFtpSsl, ftpsWinSCP);
                                }
                                else
                                {
                                    // The plain FTP helper takes the port as stored, and the
                                    // connection type as the boolean ftptipoconexao == 1.
                                    FTPHelperExportacao ftp = new FTPHelperExportacao(itRegistro.ftpservidor, itRegistro.ftpusuario, itRegistro.ftpsenha, itRegistro.ftpporta, itRegistro.ftpcaminhopasta, itRegistro.ftptipoconexao == 1);

                                    retProc = ProcessarEnviarFTP(pTransacao, plog, itRegistro, ftp);
                                }

                                using (exportacaoarquivoRepositorio rep = new exportacaoarquivoRepositorio(pTransacao.getContext()))
                                {
                                    // The row is reloaded by id so its status can be updated after
                                    // the send, whatever the outcome.
                                    exportacaoarquivo mExportacaoArquivo = rep.Find(itRegistro.id);

                                    if (mExportacaoArquivo != null)
                                    {
                                        // A failed send marks the row VerificarLog and clears the
                                        // send time. A success marks it Concluido and stamps the
                                        // current local time.
                                        if (retProc.erro)
                                        {
                                            mExportacaoArquivo.situacao = (int)enuExportacaoArquivoSituacao.VerificarLog;
                                            mExportacaoArquivo.emailidmensagem = null;
                                            mExportacaoArquivo.dtenvio = null;
                                        }
                                        else
                                        {
                                            mExportacaoArquivo.situacao = (int)enuExportacaoArquivoSituacao.Concluido;
                                            mExportacaoArquivo.dtenvio = DateTime.Now;
                                        }

                                        // The attempt counter only increases when it already has a
                                        // value, so 2 becomes 3 while null stays null.
                                        mExportacaoArquivo.numerotentativaenvio = mExportacaoArquivo.numerotentativaenvio == null ? null : (mExportacaoArquivo.numerotentativaenvio + 1);

                                        // Only situacao, dtenvio and numerotentativaenvio are
                                        // passed to Atualizar before SaveAll.
                                        rep.Atualizar(mExportacaoArquivo, "situacao", "dtenvio", "numerotentativaenvio");
                                        rep.SaveAll();
                                    }
                                    else
                                    {
                                        // A row missing from the table is logged as an error, and
                                        // processing moves on to the error log and child steps
                                        // below.
                                        string ErroMsg = String.Format("Processo Abortado! Registro exportação arquivo de código {0} não encontrado.", itRegistro.id);

                                        plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoFTP.Registro", ErroMsg);
                                    }
                                }

                                if (retProc.erro)
                                {
                                    // The sender's error message is also stored in the export log
                                    // for this record id.
                                    ExportacaoArquivoIncluirLog(pTransacao, plog, itRegistro.id, retProc.mensagem);
                                }

                                // When registropai equals the Anexo value,
                                // ProcessarExportacaoRegistrosFilhos runs for this record id. It
                                // runs whether the send succeeded or failed.
                                if (itRegistro.registropai == (int)enuExportacaoArquivoArquivoBinario_TipoArquivo.Anexo)
                                {
                                    ProcessarExportacaoRegistrosFilhos(itRegistro.id, pTransacao, plog);
                                }
                            }
                            catch (Exception ex)
                            {
                                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoFTP.Registro", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoFTP.ftpConta", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Erro, this.ToString() + ".ProcessarExportacaoFTP", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion

    }
}

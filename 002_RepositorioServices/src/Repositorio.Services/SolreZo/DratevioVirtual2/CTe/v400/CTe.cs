/*
 * Sends CT-e 4.00 requests to the state tax web services and records their answers. It covers four
 * exchanges: service status, single-document transmission, event submission and document situation
 * queries. Each public operation runs the same stages, each in its own try/catch with its own log
 * tag: resolve the endpoint with LocalizarUrlWSSefaz, build the request XML, load the client
 * certificate by serial number, sign where needed, post a SOAP envelope over TLS 1.2, then hand
 * the RestRetorno to a matching Processar* method. Failures become result objects with a message
 * instead of propagating. Every repository and database function is built from
 * pTransacao.getContext(), and the Gravar* methods store the exchanged XML.
 */
using DrateVio.Virtual.OpenAccess;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.DratevioVirtual2;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400;
using Repositorio.Entidades.SolreZo.DratevioVirtual2.Enums;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Xml;

namespace Repositorio.Services.SolreZo.DratevioVirtual2.CTe.v400
{
    public partial class CTe
    {
        #region CONSTRUTOR
        /// <summary>
        /// Log name and source for the operating-system event log. They are set once by the
        /// constructor and passed, together with the caught exception, to every error-level
        /// GravarLog call in this class.
        /// </summary>
        string EventoWindowsLog;
        string EventoWindowsFonte;

        /// <summary>
        /// Maintenance object kept for the instance. The constructor guarantees it is never null
        /// once construction finishes.
        /// </summary>
        Repositorio.Services.Maintenance.SolreZo ParametroSistema;

        /// <summary>
        /// Assigns the two log fields before handling pParametroSistema. The fallback instance
        /// created below is built from those fields, so moving these assignments after the null
        /// check would pass nulls into it.
        /// </summary>
        public CTe(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
            // A null argument gets a fresh instance sharing this object's log settings. Otherwise
            // the caller's instance is kept and shared, not copied.
            if (pParametroSistema == null)
            {
                this.ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(this.EventoWindowsLog, this.EventoWindowsFonte);
            }
            else
            {
                this.ParametroSistema = pParametroSistema;
            }
        }
        #endregion

        #region PROCESSAMENTO
        /// <summary>
        /// Turns the raw status-service response into a true/false flag plus a reason text. It
        /// checks transport success first, then a non-empty body, logs the raw XML, then reads the
        /// first cStat/xMotivo pair with a regex. If pRetornoWS is null or the regex finds nothing,
        /// the object is returned holding only what its constructor set.
        /// </summary>
        private RetornoDrateVioVirtual2Simples ProcessarRetornoConsultarStatusServico(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        string pServicoVirtualContingencia,
        Repositorio.Util.RestRetorno pRetornoWS)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples();

            try
            {
                if (pRetornoWS != null)
                {
                    // A transport-level failure is reported with the RestRetorno's own description
                    // behind the common "Erro SolreZo" prefix. The body is not inspected in that
                    // case.
                    if (pRetornoWS.situacao != Repositorio.Util.SituacaoRetorno.Success)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", pRetornoWS.descricaoRetorno);
                        return retorno;
                    }
                    else if (string.IsNullOrEmpty(pRetornoWS.responseValue))
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }

                    // Logs the whole response at Debug level before any parsing. The raw text is
                    // therefore in the log even when the regex below fails or an exception
                    // follows.
                    plog.GravarLog(Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarRetornoConsultarStatusServico", string.Format("XML Retorno: {0}", pRetornoWS.responseValue));

                    // Matches a three-digit cStat followed, later on the same line, by xMotivo;
                    // without Singleline the dot does not cross line breaks. Example:
                    // "<cStat>107</cStat><xMotivo>ok</xMotivo>" matches with cStat "107". The same
                    // tags split across two lines do not match. Only the first occurrence is used,
                    // and IgnoreCase tolerates tag-case differences.
                    Match match = Regex.Match(pRetornoWS.responseValue, "<cStat>(?<cStat>\\d{3})</cStat>.*?<xMotivo>(?<xMotivo>.*?)</xMotivo>", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        // Outside contingency only code 107 counts as available. Example: "107"
                        // gives true, while "113" or any other code gives false.
                        if (string.IsNullOrEmpty(pServicoVirtualContingencia))
                        {
                            retorno.CodigoRetorno = match.Groups["cStat"].Value == "107";
                        }
                        else
                        {
                            //Na contingência, qualquer outro código retornado pelo webservice do Sefaz (incluindo as rejeições das validações iniciais) 
                            //será indicativo de que aquele ambiente está disponível, com o status do serviço. 
                            //Logo, se o usuário  estiver em contingência SVC-RS e efetuar uma consulta de status em SVC-RS e este estiver OK e disponível, 
                            //mas o Ambiente Nacional (SEFAZ Virtual de Contingência) indisponível, 
                            //o serviço continuará retornando 109 – Indisponibilidade total do Servico, 
                            //que não é o status correspondente ao do SVC-RS.
                            if (match.Groups["cStat"].Value == "107" || match.Groups["cStat"].Value == "113")
                            {
                                // In contingency the accepted set widens to two codes. Example:
                                // "107" or "113" gives true, and "109" gives false.
                                retorno.CodigoRetorno = true;
                            }
                            else
                            {
                                retorno.CodigoRetorno = false;
                            }
                        }
                        // The reason text is copied whether the flag ended up true or false, so
                        // callers always see the authority's own wording when a code was parsed.
                        retorno.DescricaoRetorno = match.Groups["xMotivo"].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while parsing is logged with the document identity and returned as
                // a false result; nothing is rethrown to ConsultarStatusServico.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoConsultarStatusServico", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", Message);
            }
            return retorno;
        }
        /// <summary>
        /// Public status check for a company's issuing state, or for a contingency service when
        /// pServicoVirtualContingencia names one. Configuration, XML generation and transmission
        /// each have a catch with its own tag suffix (CarregarConfigurações, GerarEnvio,
        /// Transmitir), so the log shows which stage failed. The outer catch adds the inner
        /// exception and stack trace to the returned text. On success the result comes entirely
        /// from ProcessarRetornoConsultarStatusServico.
        /// </summary>
        public Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples ConsultarStatusServico(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        string pServicoVirtualContingencia,
        Repositorio.Entidades.Funcoes.fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples();

            try
            {
                string cUrlWebService = null;

                try
                {
                    // The certificate serial is checked before any lookup or network call, because
                    // GetCertificado below is keyed by it. An empty or null serial aborts
                    // immediately.
                    if (string.IsNullOrEmpty(pDocumentoEletronico.numeroserialcertificadodigital))
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = "Processo Abortado! Certificado digital não defino nas configurações da empresa.";
                        return retorno;
                    }

                    //Verificar se é para contingencia
                    bool Contingencia = true;

                    // Contingency is derived from the service code alone. Null, empty or "00"
                    // select the state table. Any other value selects the contingency table with
                    // that code as the key.
                    if (string.IsNullOrEmpty(pServicoVirtualContingencia) || pServicoVirtualContingencia == "00")
                        Contingencia = false;

                    // Modality is passed as the fixed value 2. LocalizarUrlWSSefaz rejects every
                    // other modality when contingency is on, so this constant is what lets the
                    // contingency branch proceed.
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz pLocalizarUrlWS =
                    LocalizarUrlWSSefaz(pTransacao, Contingencia, 2, pServicoVirtualContingencia,
                    (int)pDocumentoEletronico.ambienteemissao, pTipoDocumento, pDocumentoEletronico.versaolayout,
                    pDocumentoEletronico.paisemissor, pDocumentoEletronico.ufemissor, ServicoDocumentoEletronico.CTeStatusServico);
                    // Lookup errors such as a missing row or an empty URL column reach the caller
                    // with the lookup's own message unchanged.
                    if (pLocalizarUrlWS.erro == true)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = pLocalizarUrlWS.mensagem;
                        return retorno;
                    }
                    cUrlWebService = pLocalizarUrlWS.urlwebservice;
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarStatusServico.CarregarConfigurações", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                // Built with the issuing state. It provides the request body, the ContentType
                // header and the EnvelopeSoapWS format string that the transmission step below
                // uses.
                XmlConsultarStatusServico iCon = new XmlConsultarStatusServico(pDocumentoEletronico.ufemissor);

                //Gerar XML de Envio
                XmlDocument XMLConsultastatus = null;
                try
                {
                    // The environment value cast here is the same one that made
                    // LocalizarUrlWSSefaz choose the production URL (1) or the homologation URL
                    // (anything else). The generated XML and the endpoint therefore agree.
                    XMLConsultastatus = iCon.GerarConsultaStatusServico(
                    (int)pDocumentoEletronico.ambienteemissao,
                    pDocumentoEletronico.ufemissor, pDocumentoEletronico.codigoibgeufemissor, pDocumentoEletronico.versaolayout);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarStatusServico.GerarEnvio", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                Repositorio.Util.RestRetorno rr = null;
                try
                {
                    //Carregar o certificado
                    X509Certificate2 certificado = Repositorio.Util.CertificadoDigital.GetCertificado(pDocumentoEletronico.numeroserialcertificadodigital);
                    // Removes the XML declaration by plain text replacement before the document
                    // goes into the SOAP format string, because a declaration may only appear at
                    // the start of an XML document. Only this exact spelling (double quotes,
                    // lowercase utf-8) is removed. The certificate is attached to the HTTP client,
                    // and TLS 1.2 is requested explicitly.
                    rr = new Repositorio.Util.RestCliente(
                    cUrlWebService, Repositorio.Util.HttpVerb.POST, iCon.ContentType, certificado, false)
                    {
                        postDados = string.Format(iCon.EnvelopeSoapWS, XMLConsultastatus.OuterXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", ""))
                    }.MakeRequest(Repositorio.Util.TipoClient.HttpClient, true, SecurityProtocolType.Tls12);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarStatusServico.Transmitir", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.CodigoRetorno = false;
                    retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                // The processing result replaces the local object completely, so nothing set
                // earlier in this method survives.
                retorno = ProcessarRetornoConsultarStatusServico(
                pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pServicoVirtualContingencia, rr);
            }
            catch (Exception ex)
            {
                // Logged through a different GravarLog overload. The returned text carries
                // Message, InnerException and StackTrace, unlike the shorter stage-level errors
                // above.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarStatusServico", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Applies the authority's answer to a CT-e transmission to the stored lot. It extracts the
        /// retCTe element, reads protocol data, and passes both the lot-level and protocol-level
        /// status to fnc_documentoeletronicolote_processar_retornows. The database reply then
        /// decides what follows: with sincronizarporchaveacesso, each listed document whose
        /// situacao is not 3 is re-queried through ConsultarDocumentoEletronico; otherwise each
        /// document with situacao 3 gets the additional database action.
        /// </summary>
        private Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 ProcessarRetornoEnviarLoteDocumentoEletronicoLote(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pGrupo,
        int pEmpresa,
        string pUF,
        int pTipoDocumento,
        long pNumeroLote,
        Repositorio.Util.RestRetorno pRetornoWS)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2();
            // The identity fields are filled before any check, so every return path, failures
            // included, carries the lot key. The document type is always the enum member Item6,
            // whatever pTipoDocumento holds.
            retorno.TipoDocumento = TipoDocumento.Item6;
            retorno.Grupo = pGrupo;
            retorno.Empresa = pEmpresa;
            retorno.UF = pUF;
            retorno.NumeroLote = pNumeroLote;

            try
            {
                if (pRetornoWS != null)
                {
                    if (pRetornoWS.situacao != Repositorio.Util.SituacaoRetorno.Success)
                    {
                        // Throughout this method Item2 is set on every failure path and Item1 only
                        // once the database function reports no error.
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", pRetornoWS.descricaoRetorno);
                        return retorno;
                    }
                    else if (string.IsNullOrEmpty(pRetornoWS.responseValue))
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }
                    plog.GravarLog(
                    Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarRetornoEnviarLoteDocumentoEletronicoLote",
                    string.Format("XML Retorno: {0}", pRetornoWS.responseValue));

                    // Singleline lets the lazy pattern span line breaks, so the whole retCTe
                    // element is cut out of its SOAP wrapper up to the first closing tag. Only
                    // that element is handed to Deserialize.
                    Regex reg = new Regex("<retCTe.*?</retCTe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match match = reg.Match(pRetornoWS.responseValue);
                    if (!match.Success)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCTe CTeRetorno =
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCTe.Deserialize(match.Value);

                    // All protocol values start as null. If protCTe or infProt is absent, the
                    // database function still receives the lot-level cStat and xMotivo, with nulls
                    // for the access key, receipt time, protocol number and digest.
                    string chave = null;
                    DateTime? dhRecbto = null;
                    int? cStat = null;
                    string xMotivo = null;
                    long? numeroProtocolo = null;
                    string hashProtocolo = null;
                    string jsonassinaturaamazon = null;
                    string numeroidentificadorsephaz = null;

                    if (CTeRetorno.protCTe != null)
                    {
                        if (CTeRetorno.protCTe.infProt != null)
                        {
                            if (!string.IsNullOrEmpty(CTeRetorno.protCTe.infProt.dhRecbto))
                            {
                                // Parsed with pt-BR culture. A timestamp carrying a UTC offset is
                                // converted to the server's local time by .NET date parsing.
                                dhRecbto = Convert.ToDateTime(CTeRetorno.protCTe.infProt.dhRecbto, new System.Globalization.CultureInfo("pt-BR"));
                            }
                            if (!string.IsNullOrEmpty(CTeRetorno.protCTe.infProt.cStat))
                            {
                                // A non-numeric cStat or nProt throws FormatException here. The
                                // outer catch turns it into an Item2 result and stores nothing.
                                cStat = Convert.ToInt32(CTeRetorno.protCTe.infProt.cStat);
                            }
                            xMotivo = CTeRetorno.protCTe.infProt.xMotivo;
                            if (!string.IsNullOrEmpty(CTeRetorno.protCTe.infProt.nProt))
                            {
                                numeroProtocolo = Convert.ToInt64(CTeRetorno.protCTe.infProt.nProt);
                            }
                            if (CTeRetorno.protCTe.infProt.digVal != null)
                            {
                                // The digest arrives as bytes and is stored as Base64 text. When
                                // the element is absent the value stays null.
                                hashProtocolo = Convert.ToBase64String(CTeRetorno.protCTe.infProt.digVal);
                            }
                            chave = CTeRetorno.protCTe.infProt.chCTe;
                        }
                    }

                    // Convert.ToInt32 on a null string yields 0, so a retCTe without cStat reaches
                    // the database as status 0 rather than failing. The protocol-level cStat
                    // travels separately as a nullable value.
                    using (Repositorio.DAL.Funcoes.fnc_documentoeletronicolote_processar_retornowsFuncao fnc_documentoeletronicolote_processar_retornowsFuncao =
                    new Repositorio.DAL.Funcoes.fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()))
                    {
                        Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows fnc_documentoeletronicolote_processar_retornows =
                        fnc_documentoeletronicolote_processar_retornowsFuncao.Executar(
                        pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote,
                        chave, Convert.ToInt32(CTeRetorno.cStat), CTeRetorno.xMotivo,
                        dhRecbto, cStat, xMotivo, numeroProtocolo, hashProtocolo, jsonassinaturaamazon, numeroidentificadorsephaz);
                        // An error reported by the database function ends processing here with its
                        // message; no document list is examined.
                        if (fnc_documentoeletronicolote_processar_retornows.erro)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = fnc_documentoeletronicolote_processar_retornows.mensagem;
                            return retorno;
                        }
                        else
                        {
                            // Success is set before the document lists are read. Every later
                            // return, including the early ones for an empty list, keeps Item1
                            // together with the database message.
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item1;
                            retorno.Mensagem = fnc_documentoeletronicolote_processar_retornows.mensagem;

                            if (fnc_documentoeletronicolote_processar_retornows != null)
                            {
                                // Access-key synchronisation mode: every document not in situacao
                                // 3 is queried individually. An empty JSON string or an empty list
                                // returns at once with the success already set.
                                if (fnc_documentoeletronicolote_processar_retornows.sincronizarporchaveacesso == true)
                                {
                                    if (string.IsNullOrEmpty(fnc_documentoeletronicolote_processar_retornows.jsdocumentos)) return retorno;

                                    JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                                    // jsdocumentos is a JSON array that JavaScriptSerializer maps
                                    // onto the document row type. Malformed JSON throws and falls
                                    // into the outer catch as a failure.
                                    List<fnc_documentoeletronicolote_processar_retornowsdoc> Documentos = javaScriptSerializer.Deserialize<List<fnc_documentoeletronicolote_processar_retornowsdoc>>(fnc_documentoeletronicolote_processar_retornows.jsdocumentos);

                                    if (Documentos.Count == 0) return retorno;

                                    foreach (fnc_documentoeletronicolote_processar_retornowsdoc doc in Documentos)
                                    {
                                        if (doc.situacao != 3)
                                        {
                                            fnc_documentoeletronicoversaolayout_retornar fnc_documentoeletronicoversaolayout_retornar = new fnc_documentoeletronicoversaolayout_retornar();
                                            using (fnc_documentoeletronicoversaolayout_retornarFuncao fnc_documentoeletronicoversaolayout_retornarFuncao = new fnc_documentoeletronicoversaolayout_retornarFuncao(pTransacao.getContext()))
                                            {
                                                // Loads the layout and certificate configuration by
                                                // access key only, leaving the identity parameters
                                                // null. When that lookup reports an error the
                                                // document is skipped without a log entry.
                                                fnc_documentoeletronicoversaolayout_retornar = fnc_documentoeletronicoversaolayout_retornarFuncao.Executar(1, null, null, null, null, null, 1, null, 2, doc.chaveacesso);
                                                if (!fnc_documentoeletronicoversaolayout_retornar.erro)
                                                {
                                                    // The query's result is discarded. A failing or null
                                                    // query leaves this method's success untouched, and
                                                    // any lot updates happen inside the query's own
                                                    // processing.
                                                    this.ConsultarDocumentoEletronico(pTransacao, plog, 6, pGrupo, pEmpresa, 0, 0, false, doc.chaveacesso, fnc_documentoeletronicoversaolayout_retornar);
                                                }
                                            }
                                        }
                                    }
                                    return retorno;
                                }
                                else
                                {
                                    // Normal mode: only documents already in situacao 3 are acted
                                    // on. A non-empty JSON list is required; an empty one just
                                    // falls through to the final return.
                                    if (!string.IsNullOrEmpty(fnc_documentoeletronicolote_processar_retornows.jsdocumentos))
                                    {
                                        JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                                        List<fnc_documentoeletronicolote_processar_retornowsdoc> Documentos = javaScriptSerializer.Deserialize<List<fnc_documentoeletronicolote_processar_retornowsdoc>>(fnc_documentoeletronicolote_processar_retornows.jsdocumentos);

                                        if (Documentos.Count > 0)
                                        {

                                            foreach (fnc_documentoeletronicolote_processar_retornowsdoc doc in Documentos)
                                            {
                                                if (doc.situacao == 3)
                                                {
                                                    //Executar uma ação utilizando a procedure fnc_documentoeletronicolote_documento_processar_acao
                                                    using (fnc_documentoeletronicolote_documento_processar_acaoFuncao fnc_documentoeletronicolote_documento_processar_acaoFuncao = new fnc_documentoeletronicolote_documento_processar_acaoFuncao(pTransacao.getContext()))
                                                    {
                                                        // Every document receives the same access key, the
                                                        // one from the single protCTe above, together with
                                                        // this lot's UF and number. An error from the action
                                                        // is logged as a Warning and the loop continues.
                                                        fnc_documentoeletronicolote_documento_processar_acao retornoaçãoadicional = fnc_documentoeletronicolote_documento_processar_acaoFuncao.Executar(doc.tipodocumento, doc.grupo, doc.empresa, doc.filial, doc.unidade, doc.diferenciadornumero, doc.serie, doc.numero, pUF, pNumeroLote, chave);
                                                        if (retornoaçãoadicional.erro)
                                                        {
                                                            plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoEnviarLoteDocumentoEletronicoLote.AcaoAdicional", retornoaçãoadicional.mensagem, null, doc.tipodocumento, doc.grupo, doc.empresa, doc.filial, doc.unidade, doc.diferenciadornumero, doc.serie, doc.numero);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else
                {
                    // A null response is a failure in this method, unlike the status-query
                    // processing, which returns its object untouched.
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                // Logged with the lot key in the positional slots also used by the other lot-level
                // error logs in this class.
                plog.GravarLog(
                Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoEnviarLoteDocumentoEletronicoLote",
                null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
            }
            return retorno;
        }
        /// <summary>
        /// Resolves the web-service URL for one service. It first settles the state: normally pUF,
        /// but for document type 143 with an event of type 171 the state comes from the first two
        /// digits of the access key of the linked desacordo record. It then reads either the
        /// contingency table (by service code, document type, service and layout) or the state
        /// table (by country, state, service and layout, document type fixed at 6). Missing rows,
        /// an empty URL or an unknown state become erro = true; repository exceptions reach the
        /// caller's catch.
        /// </summary>
        private Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz LocalizarUrlWSSefaz(Repositorio.DAL.Contexto.Transacao pTransacao, bool pContingencia, int? pModalidadeContingencia, string pServicoVirtualContingencia, int pAmbienteEmissao, int pTipoDocumento, string pVersaoLayout, string pPais, string pUF, ServicoDocumentoEletronico pServicoDocumentoEletronico, documentoeletronicoeventoregistrado pDocEventoReg = null)
        {
            Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz retorno = new localizarUrlWSSefaz();

            #region BUSCAR SIGLA ESTADO
            string cUF = null;

            // The && short-circuits, so pDocEventoReg is only touched when pTipoDocumento is 143.
            // Callers passing 143 must therefore supply the event record.
            if (pTipoDocumento == 143 && pDocEventoReg.tipodocumento == 171) //DESACORDO
            {
                int nCodigoIBGETransmissao = 0;
                using (desacordoprestacaoservicoRepositorio desacordoprestacaoservicoRepositorio = new desacordoprestacaoservicoRepositorio(pTransacao.getContext()))
                {
                    desacordoprestacaoservico desacordoprestacaoservico =
                    desacordoprestacaoservicoRepositorio.Get(x => x.id == pDocEventoReg.numerosequenciadocumento).FirstOrDefault();
                    if (desacordoprestacaoservico == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Desacordo Prestação de Serviço não encontrado.";
                        return retorno;
                    }
                    // The first two characters of the desacordo's access key are read as a state
                    // code. Example: a key starting with "35" gives 35, the estado row with
                    // codigoibge 35 is looked up, and its sigla becomes cUF.
                    nCodigoIBGETransmissao = Convert.ToInt32(desacordoprestacaoservico.chaveacesso.Substring(0, 2)); //pág.;49: o código do estado de emissão poderá ser diferente do estado de destino da mensagem.
                }
                using (estadoRepositorio estadoRepositorio = new estadoRepositorio(pTransacao.getContext()))
                {
                    estado estado =
                    estadoRepositorio.Get(x => x.codigoibge == nCodigoIBGETransmissao).FirstOrDefault();
                    if (estado == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Processo Abortado! Estado codigo ibge {0} não encontrado.", nCodigoIBGETransmissao);
                        return retorno;
                    }
                    cUF = estado.sigla;
                }
            }
            else
            {
                cUF = pUF;
            }
            #endregion

            if (pContingencia)
            {
                // With contingency on, pModalidadeContingencia must hold a value and only 2
                // proceeds. Any other value aborts before any table is read.
                if (pModalidadeContingencia.Value != 2)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Modalidade de contingência não homologada.";
                    return retorno;
                }

                // A contingency request with no service code cannot select a table row, so it
                // aborts here with its own message.
                if (string.IsNullOrEmpty(pServicoVirtualContingencia))
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Serviço Virtual Contingência não definido.";
                    return retorno;
                }

                // This lookup filters by the caller's pTipoDocumento, while the state-table lookup
                // below fixes document type 6.
                using (Repositorio.DAL.Repositorios.servicovirtualcontingencia_servicoRepositorio servicovirtualcontingencia_servicoRepositorio = new Repositorio.DAL.Repositorios.servicovirtualcontingencia_servicoRepositorio(pTransacao.getContext()))
                {
                    Repositorio.Entidades.Repositorios.servicovirtualcontingencia_servico servicovirtualcontingencia_servico =
                    servicovirtualcontingencia_servicoRepositorio.Get(x =>
                    x.codigo == pServicoVirtualContingencia &&
                    x.tipodocumento == pTipoDocumento && x.servicodocumentoeletronico == (int)pServicoDocumentoEletronico &&
                    x.versaolayout == pVersaoLayout).FirstOrDefault();
                    if (servicovirtualcontingencia_servico == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! URL do webservice não localizada.";
                        return retorno;
                    }
                    // pAmbienteEmissao 1 selects the production URL column. Every other value, for
                    // example 2, selects the homologation column.
                    if (pAmbienteEmissao == 1)
                    {
                        retorno.urlwebservice = servicovirtualcontingencia_servico.urlwebservicedocumentoeletronicoproducao;
                    }
                    else
                    {
                        retorno.urlwebservice = servicovirtualcontingencia_servico.urlwebservicedocumentoeletronicohomologacao;
                    }
                }
            }
            else
            {
                using (Repositorio.DAL.Repositorios.estado_parametrodocumentoeletronicoRepositorio estado_parametrodocumentoeletronicoRepositorio = new Repositorio.DAL.Repositorios.estado_parametrodocumentoeletronicoRepositorio(pTransacao.getContext()))
                {
                    // FirstOrDefault takes one row if several match all five keys; which one is
                    // left to the repository's ordering.
                    Repositorio.Entidades.Repositorios.estado_parametrodocumentoeletronico estado_parametrodocumentoeletronico =
                    estado_parametrodocumentoeletronicoRepositorio.Get(x =>
                    x.pais == pPais && x.sigla == cUF &&
                    x.tipodocumento == 6 && x.servicodocumentoeletronico == (int)pServicoDocumentoEletronico &&
                    x.versaolayout == pVersaoLayout).FirstOrDefault();
                    if (estado_parametrodocumentoeletronico == null)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! URL do webservice não localizada.";
                        return retorno;
                    }
                    if (pAmbienteEmissao == 1)
                    {
                        retorno.urlwebservice = estado_parametrodocumentoeletronico.urlwebservicedocumentoeletronicoproducao;
                    }
                    else
                    {
                        retorno.urlwebservice = estado_parametrodocumentoeletronico.urlwebservicedocumentoeletronicohomologacao;
                    }
                }
            }

            // A matched row whose chosen URL column is empty is treated exactly like a missing
            // row, with the same message.
            if (string.IsNullOrEmpty(retorno.urlwebservice))
            {
                retorno.erro = true;
                retorno.mensagem = "Processo Abortado! URL do webservice não localizada.";
                return retorno;
            }

            // The success path sets erro and mensagem explicitly, so callers can rely on erro ==
            // false only when a non-empty URL is present.
            retorno.erro = false;
            retorno.mensagem = "Sucesso.";
            return retorno;
        }
        #endregion

        #region ENVIO DE COMANDO
        /// <summary>
        /// Transmits the single CT-e of a lot. It loads the lot data through
        /// fnc_documentoeletronicolote_retornar_cte400 and requires exactly one row without error
        /// plus a certificate serial. It resolves the reception URL from the row's contingency
        /// settings and pDocEleLote's layout and state, and builds the XML with XmlEnvio, aborting
        /// on any validation message. It then signs the CTe element, gzips the signed XML, sends it
        /// Base64 inside the envelope, stores both XML documents and processes the answer.
        /// </summary>
        public Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        string pChaveAcessoWS,
        int pGrupo,
        int pEmpresa,
        string pUF,
        int pTipoDocumento,
        long pNumeroLote,
        documentoeletronicolote pDocEleLote)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2();
            retorno.TipoDocumento = TipoDocumento.Item6;
            retorno.Grupo = pGrupo;
            retorno.Empresa = pEmpresa;
            retorno.UF = pUF;
            retorno.NumeroLote = pNumeroLote;

            try
            {
                fnc_documentoeletronicolote_retornar_cte400 fnc_documentoeletronicolote_retornar_cte400 = null;

                string cUrlWebService = null;
                try
                {
                    using (fnc_documentoeletronicolote_retornar_cte400Funcao fnc_documentoeletronicolote_retornar_cte400Funcao = new fnc_documentoeletronicolote_retornar_cte400Funcao(pTransacao.getContext()))
                    {
                        List<fnc_documentoeletronicolote_retornar_cte400> fnc_documentoeletronicolote_retornar_cte400_List =
                        fnc_documentoeletronicolote_retornar_cte400Funcao.Executar(pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, null, false, false);
                        // Row count decides the path. Zero rows means the lot could not be read.
                        // Two or more rows are rejected because CT-e 4.00 sends one document per
                        // request, so a two-document lot stops here before any XML is built.
                        if (fnc_documentoeletronicolote_retornar_cte400_List.Count() == 0)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = "Processo Abortado! Não foi possível obter os dados do lote.";
                            return retorno;
                        }
                        else if (fnc_documentoeletronicolote_retornar_cte400_List.Count() > 1)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = "Processo Abortado! CT-e 4.00 não permite transmissão em lote.";
                            return retorno;
                        }
                        fnc_documentoeletronicolote_retornar_cte400 = fnc_documentoeletronicolote_retornar_cte400_List.FirstOrDefault();

                        // The database returns its own erro and mensagem on the row, which are
                        // passed through unchanged.
                        if (fnc_documentoeletronicolote_retornar_cte400.erro)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = fnc_documentoeletronicolote_retornar_cte400.mensagem;
                            return retorno;
                        }

                        if (string.IsNullOrEmpty(fnc_documentoeletronicolote_retornar_cte400.numeroserialcertificadodigital))
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = "Processo Abortado! Certificado digital não defino nas configurações da empresa.";
                            return retorno;
                        }
                    }

                    // The contingency flag, modality and service code come from the lot row, while
                    // layout and state come from pDocEleLote and the country is fixed as "BRA".
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz pLocalizarUrlWS =
                    this.LocalizarUrlWSSefaz(pTransacao,
                    (bool)fnc_documentoeletronicolote_retornar_cte400.contingencia,
                    fnc_documentoeletronicolote_retornar_cte400.modalidadecontingencia,
                    fnc_documentoeletronicolote_retornar_cte400.servicovirtualcontingencia,
                    (int)fnc_documentoeletronicolote_retornar_cte400.ambienteemissao,
                    pTipoDocumento, pDocEleLote.versaolayout, "BRA", pDocEleLote.uf, ServicoDocumentoEletronico.CTeRecepcao);
                    if (pLocalizarUrlWS.erro == true)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = pLocalizarUrlWS.mensagem;
                        return retorno;
                    }
                    cUrlWebService = pLocalizarUrlWS.urlwebservice;
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteDocumentoEletronicoLote.CarregarConfigurações", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                XmlEnvio iRec = new XmlEnvio(pDocEleLote.uf);

                //Gerar XML de Envio
                XmlDocument XMLEnvio = null;
                try
                {
                    // GerarEnvioCTe reports validation problems in iRec.Mensagens rather than by
                    // throwing. Any message aborts, and the text becomes "Processo Abortado!"
                    // followed by one line per message; two messages give three lines in total.
                    XMLEnvio = iRec.GerarEnvioCTe(pTransacao, plog, fnc_documentoeletronicolote_retornar_cte400);
                    if (iRec.Mensagens.Count() > 0)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado!";
                        iRec.Mensagens.ForEach(x => retorno.Mensagem = retorno.Mensagem + Environment.NewLine + x.ToString());
                        return retorno;
                    }
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteDocumentoEletronicoLote.GerarEnvio", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                XmlDocument signedEdoc = null;
                Repositorio.Util.RestRetorno rr = null;
                try
                {
                    //Carregar o certificado
                    X509Certificate2 certificado = Repositorio.Util.CertificadoDigital.GetCertificado(fnc_documentoeletronicolote_retornar_cte400.numeroserialcertificadodigital);

                    //Assinar o XML
                    using (Repositorio.Util.AssinaturaDigital assinaturaDigital = new Repositorio.Util.AssinaturaDigital())
                    {
                        // Signs the element named "CTe" with an enveloped signature referencing
                        // its "Id" attribute. The signer is disposed as soon as the signed copy
                        // exists.
                        signedEdoc = assinaturaDigital.AssinaDocumento(certificado, "CTe", XMLEnvio, Repositorio.Util.TipoAssinatura.EnvelopedSignature, true, "Id");
                    }

                    Repositorio.Util.RestCliente restCliente = new Repositorio.Util.RestCliente(
                    cUrlWebService, Repositorio.Util.HttpVerb.POST, iRec.ContentType, certificado, false);

                    //Compactar o XML assinado
                    byte[] xmlCompactado = Repositorio.Util.ArquivoCompactado.CompressGZip(signedEdoc.OuterXml);
                    // Unlike the status and event requests, the body is gzip-compressed and
                    // Base64-encoded before insertion. The XML declaration is therefore not
                    // stripped here; it travels inside the compressed bytes.
                    restCliente.postDados = string.Format(iRec.EnvelopeSoapWS, Convert.ToBase64String(xmlCompactado));
                    rr = restCliente.MakeRequest(Repositorio.Util.TipoClient.HttpClient, true, SecurityProtocolType.Tls12);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteDocumentoEletronicoLote.Transmitir", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                // The exchanged XML is stored before the answer is processed. The signed,
                // uncompressed XML is kept even if processing later fails, and GravarXMLEnviarLote
                // only logs its own errors.
                this.GravarXMLEnviarLote(pTransacao, plog, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, signedEdoc.OuterXml, rr);

                // The processing result replaces the pre-filled object. Because that method sets
                // the same identity fields, the lot key is still present.
                retorno = this.ProcessarRetornoEnviarLoteDocumentoEletronicoLote(
                pTransacao, plog, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, rr);
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteDocumentoEletronicoLote", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }
            return retorno;
        }
        #endregion

        #region GRAVAÇÃO XML
        /// <summary>
        /// Inserts or updates the lot XML record keyed by group, company, state, document type and
        /// lot number. It acts only when the RestRetorno reports success. An empty pEnvio leaves
        /// the stored request untouched, which lets the situation-query processing pass null and
        /// store only a return. Errors are logged, never thrown.
        /// </summary>
        private void GravarXMLEnviarLote(DAL.Contexto.Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pEnvio, RestRetorno pRetornoWS)
        {
            try
            {
                if (pRetornoWS.situacao == SituacaoRetorno.Success)
                {
                    using (xmldocumentoeletronicoloteRepositorio xmldocumentoeletronicoloteRepositorio = new xmldocumentoeletronicoloteRepositorio(pTransacao.getContext()))
                    {
                        xmldocumentoeletronicolote xmldocumentoeletronicolote =
                        xmldocumentoeletronicoloteRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.uf == pUF && x.tipodocumento == pTipoDocumento && x.numerolote == pNumeroLote).FirstOrDefault();
                        bool Inserir = false;
                        if (xmldocumentoeletronicolote == null)
                        {
                            Inserir = true;
                            xmldocumentoeletronicolote = new xmldocumentoeletronicolote();
                            xmldocumentoeletronicolote.grupo = pGrupo;
                            xmldocumentoeletronicolote.empresa = pEmpresa;
                            xmldocumentoeletronicolote.uf = pUF;
                            xmldocumentoeletronicolote.tipodocumento = pTipoDocumento;
                            xmldocumentoeletronicolote.numerolote = pNumeroLote;
                            xmldocumentoeletronicolote.dtinc = DateTime.Now;
                        }
                        // Skipping an empty request keeps the originally transmitted XML when a
                        // later situation query writes a synthetic return into the same row.
                        if (!string.IsNullOrEmpty(pEnvio))
                        {
                            xmldocumentoeletronicolote.xmlenvio = pEnvio;
                        }
                        // No Singleline here, so only a retCTe element without internal line
                        // breaks is captured. When nothing matches, xmlretornoprocessamento keeps
                        // its previous value.
                        Regex reg = new Regex("<retCTe.*?</retCTe>", RegexOptions.IgnoreCase);
                        Match regmatch = reg.Match(pRetornoWS.responseValue);
                        if (regmatch.Success)
                        {
                            xmldocumentoeletronicolote.xmlretornoprocessamento = regmatch.Value;
                        }

                        // A new row is added with dtinc. An existing row is updated in only the
                        // three named columns, so its key and dtinc stay as first written.
                        if (Inserir)
                        {
                            xmldocumentoeletronicoloteRepositorio.Adicionar(xmldocumentoeletronicolote);
                        }
                        else
                        {
                            xmldocumentoeletronicolote.dtalt = DateTime.Now;
                            xmldocumentoeletronicoloteRepositorio.Atualizar(xmldocumentoeletronicolote, "xmlenvio", "xmlretornoprocessamento", "dtalt");
                        }
                        // SaveAll commits the pending insert or update on the repository built
                        // from the shared transaction context.
                        xmldocumentoeletronicoloteRepositorio.SaveAll();
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".GravarXMLEnviarLote", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        /// <summary>
        /// Inserts or updates the per-document XML record keyed by the lot key plus sequencia,
        /// copying the document identity from pDocEleLoteDoc only on insert. The retCTe element
        /// goes into xmldocumento. It only acts on a successful RestRetorno and logs its own
        /// errors.
        /// </summary>
        private void GravarXMLEnviarLoteDocumento(DAL.Contexto.Transacao pTransacao, LogIncluir plog, documentoeletronicolote_documento pDocEleLoteDoc, RestRetorno pRetornoWS)
        {
            try
            {
                if (pRetornoWS.situacao == SituacaoRetorno.Success)
                {
                    using (xmldocumentoeletronicolote_documentoRepositorio xmldocumentoeletronicolote_documentoRepositorio = new xmldocumentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
                    {
                        xmldocumentoeletronicolote_documento xmldocumentoeletronicolote_documento =
                        xmldocumentoeletronicolote_documentoRepositorio.Get(x => x.grupo == pDocEleLoteDoc.grupo && x.empresa == pDocEleLoteDoc.empresa && x.uf == pDocEleLoteDoc.uf && x.tipodocumento == pDocEleLoteDoc.tipodocumento && x.numerolote == pDocEleLoteDoc.numerolote && x.sequencia == pDocEleLoteDoc.sequencia).FirstOrDefault();
                        bool Inserir = false;
                        if (xmldocumentoeletronicolote_documento == null)
                        {
                            Inserir = true;
                            xmldocumentoeletronicolote_documento = new xmldocumentoeletronicolote_documento();
                            xmldocumentoeletronicolote_documento.grupo = pDocEleLoteDoc.grupo;
                            xmldocumentoeletronicolote_documento.empresa = pDocEleLoteDoc.empresa;
                            xmldocumentoeletronicolote_documento.uf = pDocEleLoteDoc.uf;
                            xmldocumentoeletronicolote_documento.tipodocumento = pDocEleLoteDoc.tipodocumento;
                            xmldocumentoeletronicolote_documento.numerolote = pDocEleLoteDoc.numerolote;
                            xmldocumentoeletronicolote_documento.sequencia = pDocEleLoteDoc.sequencia;
                            xmldocumentoeletronicolote_documento.filialdocumento = pDocEleLoteDoc.filialdocumento;
                            xmldocumentoeletronicolote_documento.unidadedocumento = pDocEleLoteDoc.unidadedocumento;
                            xmldocumentoeletronicolote_documento.cnpjcpfcodigoemissordocumento = pDocEleLoteDoc.cnpjcpfcodigoemissordocumento;
                            xmldocumentoeletronicolote_documento.diferencidornumerodocumento = pDocEleLoteDoc.diferenciadornumerodocumento;
                            xmldocumentoeletronicolote_documento.seriedocumento = pDocEleLoteDoc.seriedocumento;
                            xmldocumentoeletronicolote_documento.dtemissaodocumento = pDocEleLoteDoc.dtemissaodocumento;
                            xmldocumentoeletronicolote_documento.numerosequenciadocumento = pDocEleLoteDoc.numerosequenciadocumento;
                        }
                        // The same single-line rule applies: a retCTe spanning line breaks is not
                        // captured and xmldocumento keeps its old content.
                        Regex reg = new Regex("<retCTe.*?</retCTe>", RegexOptions.IgnoreCase);
                        Match regmatch = reg.Match(pRetornoWS.responseValue);
                        if (regmatch.Success)
                        {
                            xmldocumentoeletronicolote_documento.xmldocumento = regmatch.Value;
                        }
                        if (Inserir)
                        {
                            xmldocumentoeletronicolote_documentoRepositorio.Adicionar(xmldocumentoeletronicolote_documento);
                        }
                        else
                        {
                            // Updates only xmldocumento; unlike the lot record there is no dtalt
                            // stamp.
                            xmldocumentoeletronicolote_documentoRepositorio.Atualizar(xmldocumentoeletronicolote_documento, "xmldocumento");
                        }
                        xmldocumentoeletronicolote_documentoRepositorio.SaveAll();
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".GravarXMLEnviarLoteDocumento", null, null, 158, pDocEleLoteDoc.grupo, pDocEleLoteDoc.empresa, null, null, null, pDocEleLoteDoc.tipodocumento, pDocEleLoteDoc.numerolote, pDocEleLoteDoc.uf, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
        #region EVENTO
        /// <summary>
        /// Applies the authority's answer to an event submission. It extracts retEventoCTe,
        /// requires infEvento, parses the registration time and protocol number, and passes the
        /// event's access key, cStat and reason to fnc_documentoeletronicolote_processar_retornows.
        /// The result is Item1 only when the function reports situacaodocumento 3; a call without
        /// error but another situation still yields Item2. A null response returns the object
        /// untouched.
        /// </summary>
        private Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 ProcessarRetornoEnviarLoteEvento(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        documentoeletronicolote pDocEleLote,
        documentoeletronicoeventoregistrado pDocEventoReg,
        Repositorio.Util.RestRetorno pRetornoWS)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2();

            try
            {
                if (pRetornoWS != null)
                {
                    if (pRetornoWS.situacao != Repositorio.Util.SituacaoRetorno.Success)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", pRetornoWS.descricaoRetorno);
                        return retorno;
                    }
                    else if (string.IsNullOrEmpty(pRetornoWS.responseValue))
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }
                    plog.GravarLog(
                    Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarRetornoEnviarLoteEvento",
                    string.Format("XML Retorno: {0}", pRetornoWS.responseValue));

                    // Singleline lets the match span line breaks, isolating the retEventoCTe
                    // element from the SOAP envelope before deserialization.
                    Regex reg = new Regex("<retEventoCTe.*?</retEventoCTe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match match = reg.Match(pRetornoWS.responseValue);
                    if (!match.Success)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento Evento =
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento.Deserialize(match.Value);

                    // Without infEvento there is no access key, status or protocol to record, so
                    // processing stops before the database call.
                    if (Evento.infEvento == null)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = "Processo Abortado! Não foi possível obter os dados de retorno do evento.";
                        return retorno;
                    }

                    DateTime? dhRegEvento = null;
                    long? numeroprotocolo = null;
                    if (!string.IsNullOrEmpty(Evento.infEvento.dhRegEvento))
                        dhRegEvento = DateTime.Parse(Evento.infEvento.dhRegEvento);
                    if (!string.IsNullOrEmpty(Evento.infEvento.nProt))
                        numeroprotocolo = long.Parse(Evento.infEvento.nProt);
                    using (fnc_documentoeletronicolote_processar_retornowsFuncao fnc_documentoeletronicolote_processar_retornowsFuncao =
                    new fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()))
                    {
                        // int.Parse throws when cStat is missing or not numeric, and the catch
                        // turns that into an Item2 result. The protocol-digest, receipt-status and
                        // extra slots are passed as null for events.
                        Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows fnc_documentoeletronicolote_processar_retornows =
                        fnc_documentoeletronicolote_processar_retornowsFuncao.Executar(
                        pDocEleLote.grupo, pDocEleLote.empresa, pDocEleLote.uf, pDocEleLote.tipodocumento, pDocEleLote.numerolote,
                        Evento.infEvento.chCTe, int.Parse(Evento.infEvento.cStat), Evento.infEvento.xMotivo, dhRegEvento,
                        null, null, numeroprotocolo, null, null, null);
                        if (fnc_documentoeletronicolote_processar_retornows.erro)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = fnc_documentoeletronicolote_processar_retornows.mensagem;
                            return retorno;
                        }
                        else
                        {
                            // The nullable situation must be present and equal 3. Example: 3 gives
                            // Item1, while null or any other value gives Item2 with the function's
                            // message.
                            if (fnc_documentoeletronicolote_processar_retornows.situacaodocumento != null && fnc_documentoeletronicolote_processar_retornows.situacaodocumento == 3)
                            {
                                retorno.SituacaoProcessamento = SituacaoProcessamento.Item1;
                            }
                            else
                            {
                                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            }
                            retorno.Mensagem = fnc_documentoeletronicolote_processar_retornows.mensagem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with every identity slot null, so only the method tag and
                // the exception identify it.
                plog.GravarLog(
                Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoEnviarLoteEvento",
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
            }

            return retorno;
        }
        /// <summary>
        /// Submits one registered event for a CT-e. It maps the stored event code to
        /// TipoEventoDocumentoEletronico and loads the conhecimento, except for a desacordo. It
        /// loads layout and certificate configuration by the event's sequence and resolves the
        /// event URL without contingency. For delivery-receipt events it fills a hash once, then
        /// generates the XML, signs the eventoCTe element, posts it, stores the XML and processes
        /// the answer. pDocEventoReg and pDocEleLote must be non-null.
        /// </summary>
        public Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 EnviarLoteEvento(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        string pChaveAcessoWS,
        int pGrupo,
        int pEmpresa,
        string pUF,
        int pTipoDocumento,
        long pNumeroLote,
        documentoeletronicolote pDocEleLote,
        documentoeletronicoeventoregistrado pDocEventoReg)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2 retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2();
            retorno.TipoDocumento = TipoDocumento.Item6;
            retorno.Grupo = pGrupo;
            retorno.Empresa = pEmpresa;
            retorno.UF = pUF;
            retorno.NumeroLote = pNumeroLote;

            try
            {
                fnc_documentoeletronicoversaolayout_retornar fnc_documentoeletronicoversaolayout_retornar = null;

                conhecimento conhecimento = null;

                string cUrlWebService = null;

                // The stored numeric event code is turned into its string and parsed as an enum
                // member, so the stored value must match a member of
                // TipoEventoDocumentoEletronico.
                TipoEventoDocumentoEletronico tipoEvento =
                EnumHelper.EnumValueOf<TipoEventoDocumentoEletronico>(pDocEventoReg.documentoeletronicoevento.ToString());

                try
                {
                    #region Carregar Documento no caso de Cancelamento, CCe e EPEC - CTe
                    // For a desacordo event no conhecimento is loaded, and the XML generator below
                    // receives null for it.
                    if (tipoEvento != TipoEventoDocumentoEletronico.PrestacaoServicoDesacordo)
                    {
                        using (conhecimentoRepositorio conhecimentoRepositorio = new conhecimentoRepositorio(pTransacao.getContext()))
                        {
                            // All seven identifying fields of the event record must match. When
                            // none matches, the event is not sent.
                            conhecimento =
                            conhecimentoRepositorio.Get(x =>
                            x.grupo == pDocEventoReg.grupodocumento && x.empresa == pDocEventoReg.empresadocumento &&
                            x.filial == pDocEventoReg.filialdocumento && x.unidade == pDocEventoReg.unidadedocumento &&
                            x.diferenciadornumero == pDocEventoReg.diferenciadornumerodocumento && x.serie == pDocEventoReg.seriedocumento &&
                            x.numero == pDocEventoReg.numerosequenciadocumento).FirstOrDefault();
                            if (conhecimento == null)
                            {
                                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                                retorno.Mensagem = "Processo Abortado! CT-e não encontrado.";
                                return retorno;
                            }
                        }
                    }
                    #endregion

                    #region Buscar configuração documento
                    using (fnc_documentoeletronicoversaolayout_retornarFuncao fnc_documentoeletronicoversaolayout_retornarFuncao =
                    new fnc_documentoeletronicoversaolayout_retornarFuncao(pTransacao.getContext()))
                    {
                        // Loads configuration (environment, certificate serial, layout) by the
                        // event record's identity and sequence. An error here stops before the URL
                        // lookup.
                        fnc_documentoeletronicoversaolayout_retornar =
                        fnc_documentoeletronicoversaolayout_retornarFuncao.Executar(1, pDocEventoReg.tipodocumento, pDocEventoReg.grupodocumento, pDocEventoReg.empresadocumento, pDocEventoReg.filialdocumento, pDocEventoReg.unidadedocumento, 1, pDocEventoReg.sequencia, 2, null);
                        if (fnc_documentoeletronicoversaolayout_retornar.erro)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = fnc_documentoeletronicoversaolayout_retornar.mensagem;
                            return retorno;
                        }
                    }
                    #endregion

                    // MontarUrlWS
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz pLocalizarUrlWS =
                    this.LocalizarUrlWSSefaz(pTransacao, false, null, null,
                    (int)fnc_documentoeletronicoversaolayout_retornar.ambienteemissao, pDocEleLote.tipodocumento, pDocEleLote.versaolayout, "BRA", pDocEleLote.uf, ServicoDocumentoEletronico.CTeEvento, pDocEventoReg);
                    // The lookup above never uses contingency and passes the event record, so the
                    // desacordo case takes its state from the desacordo's access key. Any lookup
                    // error is returned unchanged.
                    if (pLocalizarUrlWS.erro == true)
                    {
                        retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                        retorno.Mensagem = pLocalizarUrlWS.mensagem;
                        return retorno;
                    }
                    cUrlWebService = pLocalizarUrlWS.urlwebservice;
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteEvento.CarregarConfigurações", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }

                XmlEnviarLoteEvento iRec = new XmlEnviarLoteEvento(pDocEleLote.uf);

                #region Atualizar Informações do Hash
                try
                {
                    // Only delivery-receipt and its cancellation get a hash, and only when none is
                    // stored yet. A retry therefore reuses the stored hash and timestamp, keeping
                    // them the same across resends.
                    if ((tipoEvento == TipoEventoDocumentoEletronico.ComprovanteEntrega || tipoEvento == TipoEventoDocumentoEletronico.CancelamentoComprovanteEntrega))
                    {
                        if (string.IsNullOrEmpty(pDocEventoReg.hash))
                        {
                            fnc_define_horariolocalFuncao fnc_define_horariolocalFuncao = new fnc_define_horariolocalFuncao(pTransacao.getContext());

                            //Atualizar o Hash ad eventoregistrado
                            DateTime datHashNovo = Convert.ToDateTime(fnc_define_horariolocalFuncao.Executar(pDocEventoReg.grupodocumento, pDocEventoReg.empresadocumento, pDocEventoReg.filialdocumento, 1, null, 1, 1, 1));
                            // The hash is the Base64 SHA-1 of the conhecimento's access key. The
                            // timestamp comes from the database's local-time function for the
                            // document's group, company and branch.
                            string strHash = AssinaturaDigital.Base64SHA1Hash(conhecimento.chaveacessocte);

                            using (documentoeletronicoeventoregistradoRepositorio documentoeletronicoeventoregistradoRepositorio = new documentoeletronicoeventoregistradoRepositorio(pTransacao.getContext()))
                            {
                                // Re-reads the event record by sequence and updates only datahash
                                // and hash, committing before the XML is generated.
                                documentoeletronicoeventoregistrado documentoeletronicoeventoregistrado =
                                documentoeletronicoeventoregistradoRepositorio.Get(x => x.sequencia == pDocEventoReg.sequencia).FirstOrDefault();
                                documentoeletronicoeventoregistrado.datahash = datHashNovo;
                                documentoeletronicoeventoregistrado.hash = strHash;
                                documentoeletronicoeventoregistradoRepositorio.Atualizar(documentoeletronicoeventoregistrado, "datahash", "hash");
                                documentoeletronicoeventoregistradoRepositorio.SaveAll();
                            }
                            // The in-memory record is updated too, because the generator reads
                            // hash and timestamp from pDocEventoReg rather than from the database.
                            pDocEventoReg.datahash = datHashNovo;
                            pDocEventoReg.hash = strHash;
                        }
                    }
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteEvento.GerarEnvio", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }
                #endregion

                #region Gerar o XML de envio
                //Gerar XML de Envio
                XmlDocument documentoenvio = null;
                try
                {
                    // The generator receives the possibly null conhecimento, the layout
                    // configuration and the event record with any hash just filled in.
                    documentoenvio = iRec.GerarEnviarLoteEvento(pTransacao, plog, conhecimento, fnc_documentoeletronicoversaolayout_retornar, pDocEventoReg);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteEvento.GerarEnvio", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }
                #endregion

                #region Assinar o XML e Transmitir
                XmlDocument signedEdoc = null;
                Repositorio.Util.RestRetorno rr = null;
                try
                {
                    //Carregar o certificado
                    X509Certificate2 certificado = Repositorio.Util.CertificadoDigital.GetCertificado(fnc_documentoeletronicoversaolayout_retornar.numeroserialcertificadodigital);

                    //Assinar o XML
                    using (Repositorio.Util.AssinaturaDigital assinaturaDigital = new Repositorio.Util.AssinaturaDigital())
                    {
                        // Signs the element named "eventoCTe" with an enveloped signature
                        // referencing its "Id" attribute.
                        signedEdoc = assinaturaDigital.AssinaDocumento(certificado, "eventoCTe", documentoenvio, Repositorio.Util.TipoAssinatura.EnvelopedSignature, true, "Id");
                    }

                    // Event XML goes into the envelope as plain text with its declaration
                    // stripped, not compressed as the CT-e itself is.
                    rr = new Repositorio.Util.RestCliente(
                    cUrlWebService, Repositorio.Util.HttpVerb.POST, iRec.ContentType, certificado, false)
                    {
                        postDados = string.Format(iRec.EnvelopeSoapWS, signedEdoc.OuterXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", ""))
                    }.MakeRequest(Repositorio.Util.TipoClient.HttpClient, true, SecurityProtocolType.Tls12);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteEvento.Transmitir", null, null, pTipoDocumento, pGrupo, pEmpresa, null, null, null, null, pDocEventoReg.numerolote, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    string Message = ex.Message == null ? "" : ex.Message.ToString();
                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                    retorno.Mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
                    return retorno;
                }
                #endregion

                #region Gravar o XML de envio de retorno
                // Storage runs before processing, so the signed event and its return are kept even
                // if processing fails.
                this.GravarXMLEnviarLoteEvento(pTransacao, plog, pGrupo, pEmpresa, pUF, pTipoDocumento, pNumeroLote, signedEdoc.OuterXml, rr);
                #endregion

                #region Processar Retorno
                retorno = this.ProcessarRetornoEnviarLoteEvento(
                pTransacao, plog, pDocEleLote, pDocEventoReg, rr);
                #endregion
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".EnviarLoteEvento", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }
            return retorno;
        }
        /// <summary>
        /// Inserts or updates the same lot XML table as GravarXMLEnviarLote but captures
        /// retEventoCTe. It always overwrites xmlenvio, even with null. EnviarLoteEvento and
        /// SincronizarEvento (for events other than cancellation) use it; it acts only on a
        /// successful RestRetorno and logs its own errors.
        /// </summary>
        private void GravarXMLEnviarLoteEvento(DAL.Contexto.Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, string pEnvio, RestRetorno pRetornoWS)
        {
            try
            {
                if (pRetornoWS.situacao == SituacaoRetorno.Success)
                {
                    using (xmldocumentoeletronicoloteRepositorio xmldocumentoeletronicoloteRepositorio = new xmldocumentoeletronicoloteRepositorio(pTransacao.getContext()))
                    {
                        xmldocumentoeletronicolote xmldocumentoeletronicolote =
                        xmldocumentoeletronicoloteRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.uf == pUF && x.tipodocumento == pTipoDocumento && x.numerolote == pNumeroLote).FirstOrDefault();
                        bool Inserir = false;
                        if (xmldocumentoeletronicolote == null)
                        {
                            Inserir = true;
                            xmldocumentoeletronicolote = new xmldocumentoeletronicolote();
                            xmldocumentoeletronicolote.grupo = pGrupo;
                            xmldocumentoeletronicolote.empresa = pEmpresa;
                            xmldocumentoeletronicolote.uf = pUF;
                            xmldocumentoeletronicolote.tipodocumento = pTipoDocumento;
                            xmldocumentoeletronicolote.numerolote = pNumeroLote;
                            xmldocumentoeletronicolote.dtinc = DateTime.Now;
                        }
                        xmldocumentoeletronicolote.xmlenvio = pEnvio;
                        // Without Singleline only a single-line retEventoCTe is captured. When
                        // nothing matches, the stored return keeps its previous value.
                        Regex reg = new Regex("<retEventoCTe.*?</retEventoCTe>", RegexOptions.IgnoreCase);
                        Match regmatch = reg.Match(pRetornoWS.responseValue);
                        if (regmatch.Success)
                        {
                            xmldocumentoeletronicolote.xmlretornoprocessamento = regmatch.Value;
                        }
                        if (Inserir)
                        {
                            xmldocumentoeletronicoloteRepositorio.Adicionar(xmldocumentoeletronicolote);
                        }
                        else
                        {
                            xmldocumentoeletronicolote.dtalt = DateTime.Now;
                            xmldocumentoeletronicoloteRepositorio.Atualizar(xmldocumentoeletronicolote, "xmlenvio", "xmlretornoprocessamento", "dtalt");
                        }
                        xmldocumentoeletronicoloteRepositorio.SaveAll();
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".GravarXMLEnviar", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion

        #region CANCELAMENTO
        /// <summary>
        /// Boolean counterpart of ProcessarRetornoEnviarLoteEvento for cancellation answers. It
        /// extracts retEventoCTe, requires infEvento, and records the event's status and protocol
        /// through fnc_documentoeletronicolote_processar_retornows using pDocEleLote's key.
        /// CodigoRetorno is true only when the function reports situacaodocumento 3. A null
        /// response returns the object untouched.
        /// </summary>
        private Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples ProcessarRetornoCancelamentoDocumentoEletronico(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        string pCnpjCpfCodigo,
        int pDiferenciadorNumero,
        int pSerie,
        int pNumeroSequencia,
        int pCodigoUsuario,
        string pJustificativa,
        documentoeletronicolote pDocEleLote,
        Repositorio.Util.RestRetorno pRetornoWS)
        {
            Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples retorno = new Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples();

            try
            {
                if (pRetornoWS != null)
                {
                    if (pRetornoWS.situacao != Repositorio.Util.SituacaoRetorno.Success)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", pRetornoWS.descricaoRetorno);
                        return retorno;
                    }
                    else if (string.IsNullOrEmpty(pRetornoWS.responseValue))
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }

                    plog.GravarLog(Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarRetornoCancelamentoDocumentoEletronico", string.Format("XML Retorno: {0}", pRetornoWS.responseValue));

                    // Singleline makes the lazy match span line breaks up to the first closing tag
                    // of the event return.
                    Regex reg = new Regex("<retEventoCTe.*?</retEventoCTe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match match = reg.Match(pRetornoWS.responseValue);
                    if (!match.Success)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = "Processo Abortado! Não foi possível obter o retorno do WebService.";
                        return retorno;
                    }
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento Evento =
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento.Deserialize(match.Value);

                    if (Evento.infEvento == null)
                    {
                        retorno.CodigoRetorno = false;
                        retorno.DescricaoRetorno = "Processo Abortado! Não foi possível obter os dados de retorno do evento.";
                        return retorno;
                    }

                    DateTime? dhRegEvento = null;
                    long? numeroprotocolo = null;
                    if (!string.IsNullOrEmpty(Evento.infEvento.dhRegEvento))
                        dhRegEvento = DateTime.Parse(Evento.infEvento.dhRegEvento);
                    if (!string.IsNullOrEmpty(Evento.infEvento.nProt))
                        numeroprotocolo = long.Parse(Evento.infEvento.nProt);
                    using (fnc_documentoeletronicolote_processar_retornowsFuncao fnc_documentoeletronicolote_processar_retornowsFuncao =
                    new fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()))
                    {
                        Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows fnc_documentoeletronicolote_processar_retornows =
                        fnc_documentoeletronicolote_processar_retornowsFuncao.Executar(
                        pDocEleLote.grupo, pDocEleLote.empresa, pDocEleLote.uf, pDocEleLote.tipodocumento, pDocEleLote.numerolote,
                        Evento.infEvento.chCTe, int.Parse(Evento.infEvento.cStat), Evento.infEvento.xMotivo, dhRegEvento,
                        null, null, numeroprotocolo, null, null, null);
                        // A database error returns false with its message; otherwise the flag
                        // follows the document situation, and the message is copied in both cases.
                        if (fnc_documentoeletronicolote_processar_retornows.erro)
                        {
                            retorno.CodigoRetorno = false;
                            retorno.DescricaoRetorno = fnc_documentoeletronicolote_processar_retornows.mensagem;
                            return retorno;
                        }
                        else
                        {
                            // Example: a reported situation of 3 gives true; null or 2 gives
                            // false, still with the database message.
                            if (fnc_documentoeletronicolote_processar_retornows.situacaodocumento != null && fnc_documentoeletronicolote_processar_retornows.situacaodocumento == 3)
                            {
                                retorno.CodigoRetorno = true;
                            }
                            else
                            {
                                retorno.CodigoRetorno = false;
                            }
                            retorno.DescricaoRetorno = fnc_documentoeletronicolote_processar_retornows.mensagem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoConsultarStatusServico", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = string.Format("Erro SolreZo, Message: {0}", Message);
            }

            return retorno;
        }
        /// <summary>
        /// Stores a cancellation's request and return XML in the cancellation table keyed by the
        /// lot key. Nothing is written unless the RestRetorno succeeded, a retEventoCTe element is
        /// found, infEvento exists and a protocol number is present. Sequence and access key are
        /// set only on insert; later updates replace the date, protocol and both XML texts.
        /// </summary>
        private void GravarXMLCancelar(DAL.Contexto.Transacao pTransacao, LogIncluir plog, int pGrupo, int pEmpresa, string pUF, int pTipoDocumento, long pNumeroLote, long pSequencia, string pEnvio, RestRetorno pRetornoWS)
        {
            try
            {
                if (pRetornoWS.situacao == SituacaoRetorno.Success)
                {
                    Regex reg = new Regex("<retEventoCTe.*?</retEventoCTe>", RegexOptions.IgnoreCase);
                    Match match = reg.Match(pRetornoWS.responseValue);
                    // No event return in the response means nothing to store; the method returns
                    // without logging.
                    if (!match.Success) return;

                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento TRetEvento =
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento.Deserialize(match.Value);

                    if (TRetEvento.infEvento == null)
                    {
                        string Message = string.Format("Processo Abortado! Não foi possível obter os dados de retorno do evento.");
                        plog.GravarLog(
                        Enums.enuTipoLog.Warning, this.ToString() + ".GravarXMLCancelar",
                        null, Message, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF);
                        // A missing infEvento is logged as a Warning with the lot key, then the
                        // method returns without writing.
                        return;
                    }

                    //Converter valores de retorno para formato da tabela documentoeletronicocancelamento                    
                    DateTime? dtcancelamento = null;
                    long? numeroprotocolo = null;

                    if (!string.IsNullOrEmpty(TRetEvento.infEvento.dhRegEvento))
                    {
                        // The registration time becomes dtcancelamento, parsed with the current
                        // culture.
                        dtcancelamento = DateTime.Parse(TRetEvento.infEvento.dhRegEvento);
                    }

                    if (!string.IsNullOrEmpty(TRetEvento.infEvento.nProt))
                    {
                        numeroprotocolo = long.Parse(TRetEvento.infEvento.nProt);
                    }

                    // Only a return carrying a protocol number is stored. Example: an answer
                    // without nProt leaves the cancellation table unchanged.
                    if (numeroprotocolo == null)
                        return;

                    using (xmldocumentoeletronicocancelamentoRepositorio xmldocumentoeletronicocancelamentoRepositorio = new xmldocumentoeletronicocancelamentoRepositorio(pTransacao.getContext()))
                    {
                        xmldocumentoeletronicocancelamento xmldocumentoeletronicocancelamento =
                        xmldocumentoeletronicocancelamentoRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.uf == pUF && x.tipodocumento == pTipoDocumento && x.numerolote == pNumeroLote).FirstOrDefault();
                        bool Inserir = false;
                        if (xmldocumentoeletronicocancelamento == null)
                        {
                            Inserir = true;
                            xmldocumentoeletronicocancelamento = new xmldocumentoeletronicocancelamento();
                            // A new row starts with id 0, so its key value is left to the
                            // repository and database on insert.
                            xmldocumentoeletronicocancelamento.id = 0;
                            xmldocumentoeletronicocancelamento.grupo = pGrupo;
                            xmldocumentoeletronicocancelamento.empresa = pEmpresa;
                            xmldocumentoeletronicocancelamento.uf = pUF;
                            xmldocumentoeletronicocancelamento.tipodocumento = pTipoDocumento;
                            xmldocumentoeletronicocancelamento.numerolote = pNumeroLote;
                            xmldocumentoeletronicocancelamento.sequencia = pSequencia;
                            xmldocumentoeletronicocancelamento.chaveacesso = TRetEvento.infEvento.chCTe;
                            xmldocumentoeletronicocancelamento.dtinc = DateTime.Now;
                        }
                        xmldocumentoeletronicocancelamento.dtcancelamento = dtcancelamento;
                        xmldocumentoeletronicocancelamento.numeroprotocolo = numeroprotocolo;
                        xmldocumentoeletronicocancelamento.xmlenvio = pEnvio;
                        xmldocumentoeletronicocancelamento.xmlretorno = match.Value;

                        if (Inserir)
                        {
                            xmldocumentoeletronicocancelamentoRepositorio.Adicionar(xmldocumentoeletronicocancelamento);
                        }
                        else
                        {
                            xmldocumentoeletronicocancelamento.dtalt = DateTime.Now;
                            // Updates change the four values plus dtalt, leaving the key,
                            // sequence, access key and dtinc from the first insert.
                            xmldocumentoeletronicocancelamentoRepositorio.Atualizar(xmldocumentoeletronicocancelamento, "dtcancelamento", "numeroprotocolo", "xmlenvio", "xmlretorno", "dtalt");
                        }
                        xmldocumentoeletronicocancelamentoRepositorio.SaveAll();
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".GravarXMLEnviar", null, null, 158, pGrupo, pEmpresa, null, null, null, pTipoDocumento, pNumeroLote, pUF, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion

        #region ConsultarDocumentoEletronico
        /// <summary>
        /// Queries the authority for a CT-e's situation by access key. It requires a certificate
        /// serial and resolves the query URL (contingency when contingencia equals 1, modality 2).
        /// For the company's own documents it requires the lot found through the conhecimento with
        /// that key. It then generates, transmits and processes the query. Unlike the other public
        /// methods, stage exceptions return null instead of an error object, so callers must handle
        /// null.
        /// </summary>
        public Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico ConsultarDocumentoEletronico(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        bool pDocumentoEletronicoTerceiro,
        string pChaveAcessoDocumento,
        fnc_documentoeletronicoversaolayout_retornar pDocumentoEletronico)
        {
            Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico retorno = new Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico();

            try
            {
                conhecimento conhecimento = null;
                documentoeletronicolote documentoeletronicolote = null;
                string cUrlWebService = null;

                #region Carregar Configurações
                try
                {
                    if (string.IsNullOrEmpty(pDocumentoEletronico.numeroserialcertificadodigital))
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Certificado digital não defino nas configurações da empresa.";
                        return retorno;
                    }
                    Repositorio.Entidades.SolreZo.DratevioVirtual2.localizarUrlWSSefaz pLocalizarUrlWS =
                    this.LocalizarUrlWSSefaz(pTransacao, pDocumentoEletronico.contingencia == 1, 2, pDocumentoEletronico.servicovirtualcontingencia,
                    (int)pDocumentoEletronico.ambienteemissao, pTipoDocumento, pDocumentoEletronico.versaolayout,
                    pDocumentoEletronico.paisemissor, pDocumentoEletronico.ufemissor, ServicoDocumentoEletronico.CTeConsultaProtocolo);
                    if (pLocalizarUrlWS.erro == true)
                    {
                        retorno.erro = true;
                        retorno.mensagem = pLocalizarUrlWS.mensagem;
                        return retorno;
                    }

                    cUrlWebService = pLocalizarUrlWS.urlwebservice;

                    // Own documents need the lot so the processing step can update lot status and
                    // store XML. For third-party documents conhecimento and lot stay null and the
                    // processing step does not touch them.
                    if (pDocumentoEletronicoTerceiro == false)
                    {
                        //Verificar se o CTe que está sendo consultado pertence a empresa logada, caso sim, buscar o lote para poder gravar os xmls no local onde estão.
                        using (conhecimentoRepositorio conhecimentoRepositorio = new conhecimentoRepositorio(pTransacao.getContext()))
                        {
                            conhecimento =
                            conhecimentoRepositorio.Get(x => x.chaveacessocte == pChaveAcessoDocumento).FirstOrDefault();

                            if (conhecimento != null)
                            {
                                using (documentoeletronicoloteRepositorio documentoeletronicoloteRepositorio = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                                {
                                    documentoeletronicolote = documentoeletronicoloteRepositorio.BuscarLoteDocumento(6, conhecimento.grupo, conhecimento.empresa, conhecimento.filial, conhecimento.unidade, null, conhecimento.diferenciadornumero, conhecimento.serie, conhecimento.numero);
                                }
                            }
                        }

                        // Reached with null both when no conhecimento has the key and when it has
                        // no lot, so both cases give the same message.
                        if (documentoeletronicolote == null)
                        {
                            retorno.erro = true;
                            retorno.mensagem = "Processo Abortado! Lote do documento não localizado.";
                            return retorno;
                        }
                    }
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarDocumentoEletronico.CarregarConfigurações", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    // A configuration exception returns null, not an object with erro set.
                    retorno = null;
                    return retorno;
                }
                #endregion

                #region Gerar XML de Envio 
                XmlConsultarDocumentoEletronico iCon = new XmlConsultarDocumentoEletronico(pDocumentoEletronico.ufemissor);
                XmlDocument XMLDocumentoConsultar = null;
                try
                {
                    XMLDocumentoConsultar = iCon.GerarConsultaDocumentoEletronico(
                    (int)pDocumentoEletronico.ambienteemissao,
                    pChaveAcessoDocumento, pDocumentoEletronico.versaolayout);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarDocumentoEletronico.GerarEnvio", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    retorno = null;
                    return retorno;
                }
                #endregion

                #region Transmitir
                Repositorio.Util.RestRetorno rr = null;
                try
                {
                    //Carregar o certificado
                    X509Certificate2 certificado = Repositorio.Util.CertificadoDigital.GetCertificado(pDocumentoEletronico.numeroserialcertificadodigital);
                    Repositorio.Util.RestCliente restCliente = new Repositorio.Util.RestCliente(
                    cUrlWebService, Repositorio.Util.HttpVerb.POST, iCon.ContentType, certificado, false);
                    restCliente.postDados = string.Format(iCon.EnvelopeSoapWS, XMLDocumentoConsultar.OuterXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", ""));

                    // The debug entry records the URL, the full SOAP body and the certificate's
                    // string form before sending.
                    string dadosChamada = string.Format("URL: {0}, conteudo: {1}, Certificado: {2}", cUrlWebService, restCliente.postDados, certificado);
                    plog.GravarLog(Enums.enuTipoLog.Debug, this.ToString() + ".ConsultarDocumentoEletronico", string.Format("Chamada WebService Consulta Documento: {0}", dadosChamada));

                    // The query sends plain XML inside the envelope, with its declaration stripped
                    // above, without signing or compression.
                    rr = restCliente.MakeRequest(Repositorio.Util.TipoClient.HttpClient, true, SecurityProtocolType.Tls12);
                }
                catch (Exception ex)
                {
                    plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarDocumentoEletronico.Transmitir", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, pDocumentoEletronico.ufemissor, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    retorno = null;
                    return retorno;
                }
                #endregion

                // The looked-up conhecimento and lot are passed on for the own-document
                // processing.
                retorno = this.processarRetornoConsultarDocumentoEletronico(
                pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDocumentoEletronicoTerceiro, pChaveAcessoDocumento, conhecimento, documentoeletronicolote, rr);
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ConsultarDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);
                retorno = null;
                return null;
            }
            return retorno;
        }
        /// <summary>
        /// Processes a situation-query answer. After the transport checks it extracts
        /// retConsSitCTe, sets erro false and returns the raw element in conteudoxml. For own
        /// documents it deserializes the answer. When it holds a protocol it updates the lot
        /// through fnc_documentoeletronicolote_processar_retornows, runs additional actions for
        /// situacao-3 documents, and stores a synthetic transmission return built from the
        /// protocol. It then synchronises every event listed in the answer.
        /// </summary>
        private Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico processarRetornoConsultarDocumentoEletronico(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        bool pDocumentoEletronicoTerceiro,
        string pChaveAcessoDocumento,
        conhecimento pCon,
        documentoeletronicolote pDocEleLote,
        Repositorio.Util.RestRetorno pRetornoWS)
        {
            Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico retorno = new Repositorio.Entidades.SolreZo.DratevioVirtual2.retConsultarDocumentoEletronico();
            try
            {
                if (pRetornoWS != null)
                {
                    if (pRetornoWS.situacao != Repositorio.Util.SituacaoRetorno.Success)
                    {
                        retorno.erro = true;
                        retorno.mensagem = string.Format("Ocorreu um erro ao tentar se comunicar com o WebService do Sefaz, Message: {0}", pRetornoWS.descricaoRetorno);
                        return retorno;
                    }
                    else if (string.IsNullOrEmpty(pRetornoWS.responseValue))
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService Sefaz.";
                        return retorno;
                    }
                    // The raw answer is logged at Debug level before the regex runs, so it is kept
                    // even if extraction fails.
                    plog.GravarLog(Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarRetornoConsultarStatusServico", string.Format("XML Retorno: {0}", pRetornoWS.responseValue));

                    //Processar o retorno no padrão a nota técnica do produto terceiro.
                    Regex reg = new Regex("<retConsSitCTe.*?</retConsSitCTe>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Match match = reg.Match(pRetornoWS.responseValue);
                    if (!match.Success)
                    {
                        retorno.erro = true;
                        retorno.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService Sefaz.";
                        return retorno;
                    }

                    retorno.erro = false;
                    retorno.mensagem = "Sucesso!";
                    // The raw element is set before the own-document work, so third-party callers
                    // already have the full answer XML here.
                    retorno.conteudoxml = match.Value;

                    if (pDocumentoEletronicoTerceiro == false)
                    {
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetConsSitCTe dadosResposta =
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetConsSitCTe.Deserialize(match.Value);

                        //Atualizar o status no lote ou no documentoeletronicoloteresposta para as próximas consultas pendentes.
                        int cStat = int.Parse(dadosResposta.cStat);
                        string xMotivo = dadosResposta.xMotivo;

                        // The answer holds either a protocol (TProtCTe) or a cancellation
                        // (TRetCancCTe) in Item; only the protocol branch updates the lot and
                        // writes XML.
                        if (dadosResposta.Item is Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TProtCTe)
                        {
                            Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TProtCTe protCTe =
                            dadosResposta.Item as Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TProtCTe;
                            if (protCTe != null)
                            {
                                if (protCTe.infProt != null)
                                {
                                    #region Atualizar dados do lote
                                    string chave = null;
                                    DateTime? dhRecbto = null;
                                    int? cStat2 = null;
                                    string xMotivo2 = null;
                                    long? numeroProtocolo = null;
                                    string hashProtocolo = null;
                                    string jsonassinaturaamazon = null;
                                    string numeroidentificadorsephaz = null;

                                    if (!string.IsNullOrEmpty(protCTe.infProt.dhRecbto))
                                    {
                                        dhRecbto = Convert.ToDateTime(protCTe.infProt.dhRecbto, new System.Globalization.CultureInfo("pt-BR"));
                                    }
                                    if (!string.IsNullOrEmpty(protCTe.infProt.cStat))
                                    {
                                        cStat2 = Convert.ToInt32(protCTe.infProt.cStat);
                                    }
                                    xMotivo2 = protCTe.infProt.xMotivo;
                                    if (!string.IsNullOrEmpty(protCTe.infProt.nProt))
                                    {
                                        numeroProtocolo = Convert.ToInt64(protCTe.infProt.nProt);
                                    }
                                    if (protCTe.infProt.digVal != null)
                                    {
                                        hashProtocolo = Convert.ToBase64String(protCTe.infProt.digVal);
                                    }
                                    chave = protCTe.infProt.chCTe;

                                    using (fnc_documentoeletronicolote_processar_retornowsFuncao fnc_documentoeletronicolote_processar_retornowsFuncao =
                                    new fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()))
                                    {
                                        // The query's own cStat and xMotivo are passed as the
                                        // lot-level status and the protocol's values separately,
                                        // in the same slots the transmission processing uses.
                                        Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows fnc_documentoeletronicolote_processar_retornows =
                                        fnc_documentoeletronicolote_processar_retornowsFuncao.Executar(
                                        pGrupo, pEmpresa, pDocEleLote.uf, pTipoDocumento, pDocEleLote.numerolote,
                                        chave, cStat, xMotivo,
                                        dhRecbto, cStat2, xMotivo2, numeroProtocolo, hashProtocolo, jsonassinaturaamazon, numeroidentificadorsephaz);
                                        // A database error returns at once with its message; the
                                        // XML storage and event synchronisation below are then
                                        // skipped.
                                        if (fnc_documentoeletronicolote_processar_retornows.erro)
                                        {
                                            retorno.erro = true;
                                            retorno.mensagem = fnc_documentoeletronicolote_processar_retornows.mensagem;
                                            return retorno;
                                        }
                                        if (!string.IsNullOrEmpty(fnc_documentoeletronicolote_processar_retornows.jsdocumentos))
                                        {
                                            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                                            List<fnc_documentoeletronicolote_processar_retornowsdoc> Documentos = javaScriptSerializer.Deserialize<List<fnc_documentoeletronicolote_processar_retornowsdoc>>(fnc_documentoeletronicolote_processar_retornows.jsdocumentos);

                                            if (Documentos.Count > 0)
                                            {

                                                foreach (fnc_documentoeletronicolote_processar_retornowsdoc doc in Documentos)
                                                {
                                                    if (doc.situacao == 3)
                                                    {
                                                        //Executar uma ação utilizando a procedure fnc_documentoeletronicolote_documento_processar_acao
                                                        using (fnc_documentoeletronicolote_documento_processar_acaoFuncao fnc_documentoeletronicolote_documento_processar_acaoFuncao = new fnc_documentoeletronicolote_documento_processar_acaoFuncao(pTransacao.getContext()))
                                                        {
                                                            // Each situacao-3 document receives the protocol's
                                                            // access key with the lot's state and number. Errors
                                                            // are logged as Warnings and the loop continues.
                                                            fnc_documentoeletronicolote_documento_processar_acao retornoaçãoadicional = fnc_documentoeletronicolote_documento_processar_acaoFuncao.Executar(doc.tipodocumento, doc.grupo, doc.empresa, doc.filial, doc.unidade, doc.diferenciadornumero, doc.serie, doc.numero, pDocEleLote.uf, pDocEleLote.numerolote, chave);
                                                            if (retornoaçãoadicional.erro)
                                                            {
                                                                plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoEnviarLoteDocumentoEletronicoLote.AcaoAdicional", retornoaçãoadicional.mensagem, null, doc.tipodocumento, doc.grupo, doc.empresa, doc.filial, doc.unidade, doc.diferenciadornumero, doc.serie, doc.numero);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion

                                    #region Gravar XML Hash entre outros
                                    // Builds a transmission-style retCTe from the query data. The
                                    // lot-level cStat, xMotivo and verAplic are copied from the
                                    // protocol, so the stored XML reads as a transmission answer
                                    // with the protocol's outcome.
                                    Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCTe CTeRetorno =
                                    new Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCTe();

                                    CTeRetorno.versao = dadosResposta.versao;
                                    CTeRetorno.tpAmb = dadosResposta.tpAmb;
                                    CTeRetorno.cUF = dadosResposta.cUF;
                                    CTeRetorno.verAplic = protCTe.infProt.verAplic;
                                    CTeRetorno.cStat = protCTe.infProt.cStat;
                                    CTeRetorno.xMotivo = protCTe.infProt.xMotivo;
                                    CTeRetorno.protCTe = new Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TProtCTe();
                                    CTeRetorno.protCTe.versao = protCTe.versao;
                                    CTeRetorno.protCTe.infProt.Id = protCTe.infProt.Id;
                                    CTeRetorno.protCTe.infProt.tpAmb = protCTe.infProt.tpAmb;
                                    CTeRetorno.protCTe.infProt.verAplic = protCTe.infProt.verAplic;
                                    CTeRetorno.protCTe.infProt.chCTe = protCTe.infProt.chCTe;
                                    CTeRetorno.protCTe.infProt.dhRecbto = protCTe.infProt.dhRecbto;
                                    CTeRetorno.protCTe.infProt.nProt = protCTe.infProt.nProt;
                                    CTeRetorno.protCTe.infProt.digVal = protCTe.infProt.digVal;
                                    CTeRetorno.protCTe.infProt.cStat = protCTe.infProt.cStat;
                                    CTeRetorno.protCTe.infProt.xMotivo = protCTe.infProt.xMotivo;

                                    xmldocumentoeletronicolote xmldocumentoeletronicolote = null;

                                    using (xmldocumentoeletronicoloteRepositorio xmldocumentoeletronicoloteRepositorio = new xmldocumentoeletronicoloteRepositorio(pTransacao.getContext()))
                                    {
                                        xmldocumentoeletronicolote =
                                        xmldocumentoeletronicoloteRepositorio.Get(x => x.grupo == pDocEleLote.grupo && x.empresa == pDocEleLote.empresa && x.uf == pDocEleLote.uf && x.numerolote == pDocEleLote.numerolote && x.tipodocumento == pDocEleLote.tipodocumento).FirstOrDefault();
                                    }

                                    // With no lot XML row, the synthetic answer becomes the lot's
                                    // return through GravarXMLEnviarLote with a null request.
                                    // Default namespaces are removed from the serialized XML
                                    // first.
                                    if (xmldocumentoeletronicolote == null)
                                    {
                                        Repositorio.Util.RestRetorno pRetornoWSSimulado = new Repositorio.Util.RestRetorno();
                                        pRetornoWSSimulado.situacao = Repositorio.Util.SituacaoRetorno.Success;
                                        pRetornoWSSimulado.descricaoRetorno = null;
                                        pRetornoWSSimulado.responseValue = Repositorio.Util.Helpers.Xml.RemoveDefaultNamespaces(CTeRetorno.Serialize());
                                        this.GravarXMLEnviarLote(pTransacao, plog, pDocEleLote.grupo, pDocEleLote.empresa, pDocEleLote.uf, pDocEleLote.tipodocumento, pDocEleLote.numerolote, null, pRetornoWSSimulado);
                                    }
                                    else
                                    {
                                        // With an existing row, the stored return's cStat inside
                                        // infProt is read. The synthetic answer is written to the
                                        // per-document table unless that code is exactly "1200".
                                        // Example: stored "1200" skips the write; any other code,
                                        // or none, writes it.
                                        Regex reg1 = new Regex("<infProt.*?<cStat>(?<cStat>.*?)</cStat>.*?</infProt>", RegexOptions.IgnoreCase);
                                        // A null stored return is replaced by an empty string, so
                                        // the group simply fails to match and the write goes
                                        // ahead.
                                        Group group1 = reg1.Match(xmldocumentoeletronicolote.xmlretornoprocessamento ?? "").Groups["cStat"];
                                        string code = null;
                                        if (group1.Success)
                                        {
                                            code = group1.Value;
                                        }
                                        if (string.IsNullOrEmpty(code) || code != "1200")
                                        {
                                            Repositorio.Util.RestRetorno pRetornoWSSimulado = new Repositorio.Util.RestRetorno();
                                            pRetornoWSSimulado.situacao = Repositorio.Util.SituacaoRetorno.Success;
                                            pRetornoWSSimulado.descricaoRetorno = null;
                                            pRetornoWSSimulado.responseValue = Repositorio.Util.Helpers.Xml.RemoveDefaultNamespaces(CTeRetorno.Serialize());
                                            documentoeletronicolote_documento documentoeletronicolote_documento = null;
                                            using (documentoeletronicolote_documentoRepositorio documentoeletronicolote_documentoRepositorio = new documentoeletronicolote_documentoRepositorio(pTransacao.getContext()))
                                            {
                                                documentoeletronicolote_documento =
                                                documentoeletronicolote_documentoRepositorio.Get(x =>
                                                x.grupo == pDocEleLote.grupo && x.empresa == pDocEleLote.empresa && x.uf == pDocEleLote.uf &&
                                                x.tipodocumento == pDocEleLote.tipodocumento && x.numerolote == pDocEleLote.numerolote && x.chaveacesso == protCTe.infProt.chCTe).FirstOrDefault();
                                            }
                                            // The per-document write only happens when a lot
                                            // document with the protocol's access key exists in
                                            // this lot.
                                            if (documentoeletronicolote_documento != null)
                                            {
                                                this.GravarXMLEnviarLoteDocumento(pTransacao, plog, documentoeletronicolote_documento, pRetornoWSSimulado);
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }
                        else if (dadosResposta.Item is Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCancCTe)
                        {
                            Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCancCTe TRetCancCTe =
                            dadosResposta.Item as Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetCancCTe;
                            if (TRetCancCTe != null)
                            {
                                if (TRetCancCTe.infCanc != null)
                                {
                                    DateTime? dhRecbto = null;
                                    long? numeroProtocolo = null;

                                    if (TRetCancCTe.infCanc.dhRecbtoSpecified)
                                    {
                                        dhRecbto = TRetCancCTe.infCanc.dhRecbto;
                                    }
                                    if (!string.IsNullOrEmpty(TRetCancCTe.infCanc.nProt))
                                    {
                                        numeroProtocolo = long.Parse(TRetCancCTe.infCanc.nProt);
                                    }
                                }
                            }
                        }

                        // Runs for both protocol and cancellation answers. Each listed event is
                        // synchronised separately, and SincronizarEvento logs its own errors, so
                        // one failing event does not stop the others.
                        if (dadosResposta.procEventoCTe != null)
                        {
                            foreach (Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetConsSitCTeProcEventoCTe pEvento in dadosResposta.procEventoCTe)
                            {
                                SincronizarEvento(pTransacao, plog, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pDocumentoEletronicoTerceiro, pChaveAcessoDocumento, pCon, pDocEleLote, pEvento);
                            }
                        }
                    }
                }
                // Every path that did not return early, including the third-party path, ends here
                // with erro false and this message replacing "Sucesso!".
                retorno.erro = false;
                retorno.mensagem = "Lote Processado com Sucesso";
            }
            catch (Exception ex)
            {
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".ProcessarRetornoConsultarStatusServico", null, null, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0}", Message);
            }
            return retorno;
        }
        /// <summary>
        /// Brings one event returned by a situation query into the local records. It strips the
        /// signature, deserializes the event and its return, reads the type and sequence number,
        /// and finds or inserts the matching documentoeletronicoeventoregistrado for pCon. It
        /// locates that event's lot, updates lot status for cancellations, and stores the XML
        /// through GravarXMLCancelar or GravarXMLEnviarLoteEvento with a synthetic successful
        /// RestRetorno. pCon must be non-null; all errors are logged, not thrown.
        /// </summary>
        private void SincronizarEvento(
        Repositorio.DAL.Contexto.Transacao pTransacao,
        Repositorio.Services.Maintenance.LogIncluir plog,
        int pTipoDocumento,
        int pGrupo,
        int pEmpresa,
        int pFilial,
        int pUnidade,
        bool pDocumentoEletronicoTerceiro,
        string pChaveAcessoDocumento,
        conhecimento pCon,
        documentoeletronicolote pDocEleLote,
        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetConsSitCTeProcEventoCTe pEvento)
        {
            try
            {
                // Any holds the signed event and Any2 its return. An empty serialization of either
                // means there is nothing to synchronise.
                if (string.IsNullOrEmpty(pEvento.Any.OuterXml))
                    return;

                if (string.IsNullOrEmpty(pEvento.Any2.OuterXml))
                    return;

                // The Signature element is removed by regex before deserialization. The pattern
                // needs a space after the tag name and, lacking Singleline, removes only a
                // signature written without line breaks.
                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TEvento TEvento =
                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TEvento.Deserialize(Regex.Replace(pEvento.Any.OuterXml, "<Signature .*?>.*?</Signature>", ""));
                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento TRetEvento =
                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEvento.Deserialize(pEvento.Any2.OuterXml);

                if (TRetEvento == null)
                    return;

                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TEventoInfEvento infEvento = TEvento.infEvento;
                Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TRetEventoInfEvento infEventoRet = TRetEvento.infEvento;

                // nSeqEvento must be numeric; int.Parse throws otherwise, and the catch logs the
                // failure.
                int nSequenciaEvento = int.Parse(infEvento.nSeqEvento);
                string xEvento = infEventoRet.xEvento;
                DateTime? dhRegEvento = null;
                // A return without a registration time is given the current server time, so the
                // insert below always has a date.
                if (!string.IsNullOrEmpty(infEventoRet.dhRegEvento))
                {
                    dhRegEvento = DateTime.Parse(infEventoRet.dhRegEvento);
                }
                else
                {
                    dhRegEvento = DateTime.Now;
                }

                // Without a detail element nothing is registered or stored for this event.
                if (infEvento.detEvento.Any != null)
                {
                    string xmlInfEvento = infEvento.detEvento.Any.OuterXml;

                    TipoEventoDocumentoEletronico tipoEvento = EnumHelper.EnumValueOf<TipoEventoDocumentoEletronico>(infEvento.tpEvento.ToString());

                    // For a cancellation the registered description becomes the justification
                    // xJust instead of the return's event name.
                    if (tipoEvento == TipoEventoDocumentoEletronico.CancelarEvento)
                    {
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.evCancCTe evCancCTe =
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.evCancCTe.Deserialize(xmlInfEvento);
                        xEvento = evCancCTe.xJust;
                    }
                    else if (tipoEvento == TipoEventoDocumentoEletronico.CartaCorrecao)
                    {
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.evCCeCTe eveCCeCTe =
                        Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.evCCeCTe.Deserialize(xmlInfEvento);
                    }

                    documentoeletronicoeventoregistrado documentoeletronicoeventoregistrado = null;
                    using (documentoeletronicoeventoregistradoRepositorio documentoeletronicoeventoregistradoRepositorio = new documentoeletronicoeventoregistradoRepositorio(pTransacao.getContext()))
                    {
                        // Looks for an existing registration for this conhecimento, event type and
                        // sequence number, so repeating a query for the same event reuses that row
                        // instead of inserting a duplicate.
                        documentoeletronicoeventoregistrado =
                        documentoeletronicoeventoregistradoRepositorio.Get(x =>
                        x.tipodocumento == 6 &&
                        x.grupodocumento == pCon.grupo && x.empresadocumento == pCon.empresa && x.filialdocumento == pCon.filial && x.unidadedocumento == pCon.unidade &&
                        x.diferenciadornumerodocumento == pCon.diferenciadornumero && x.seriedocumento == pCon.serie && x.numerosequenciadocumento == pCon.numero &&
                        x.documentoeletronicoevento == (int)tipoEvento && x.sequenciaevento == nSequenciaEvento).FirstOrDefault();
                    }

                    long? sequenciaEvento = null;
                    if (documentoeletronicoeventoregistrado == null)
                    {
                        #region Inserir documentoeletronicoeventoregistrado
                        using (fnc_documentoeletronicoeventoregistrado_processarFuncao fnc_documentoeletronicoeventoregistrado_processarFuncao =
                        new fnc_documentoeletronicoeventoregistrado_processarFuncao(pTransacao.getContext()))
                        {
                            // nProt must be numeric; long.Parse throws on a missing or non-numeric
                            // value, and the outer catch logs it.
                            envFncDocEleEventoRegCamposAdicionais camposAdicionais = new envFncDocEleEventoRegCamposAdicionais();
                            camposAdicionais.numeroprotocolo = long.Parse(infEventoRet.nProt);
                            camposAdicionais.descricaostatusresposta = infEventoRet.xMotivo;

                            // Inserts the registration with the event type, description,
                            // registration time, sequence and the event's Id. The environment
                            // argument is 1 when tpAmb is Item1 and 2 for any other value.
                            fnc_documentoeletronicoeventoregistrado_processar fnc_documentoeletronicoeventoregistrado_processar =
                            fnc_documentoeletronicoeventoregistrado_processarFuncao.Executar(
                            "I", 6, pCon.grupo, pCon.empresa, pCon.filial, pCon.unidade, pCon.diferenciadornumero, pCon.serie, pCon.numero, null,
                            2, 1,
                            (int)tipoEvento, xEvento, 3,
                            infEvento.tpAmb == Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400.TAmb.Item1 ? 1 : 2,
                            dhRegEvento, nSequenciaEvento, infEvento.Id, camposAdicionais);
                            // An insert error is only logged as a Warning. The returned sequencia
                            // is still read and may be null, which skips the lot step below.
                            if (fnc_documentoeletronicoeventoregistrado_processar.erro)
                            {
                                plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".SincronizarEvento", null, fnc_documentoeletronicoeventoregistrado_processar.mensagem, 6, pCon.grupo, pCon.empresa, pCon.filial, pCon.unidade, pCon.diferenciadornumero, pCon.serie, (long)pCon.numero, null, null, pChaveAcessoDocumento);
                            }
                            sequenciaEvento = fnc_documentoeletronicoeventoregistrado_processar.sequencia;
                        }
                        #endregion
                    }
                    else
                    {
                        sequenciaEvento = documentoeletronicoeventoregistrado.sequencia;
                    }

                    if (sequenciaEvento != null)
                    {
                        documentoeletronicolote documentoeletronicolote = null;
                        using (documentoeletronicoloteRepositorio documentoeletronicoloteRepositorio = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                        {
                            // The lot that carried this event is found by the event registration's
                            // sequence. Without one, nothing further is stored.
                            documentoeletronicolote = documentoeletronicoloteRepositorio.BuscarLoteEvento((long)sequenciaEvento);
                        }

                        //Processar o lote.
                        if (documentoeletronicolote != null)
                        {
                            //Processar o retorno para atualizar o status do documento eletronico do evento.
                            if (tipoEvento == TipoEventoDocumentoEletronico.CancelarEvento)
                            {
                                // Only cancellations update lot status here, passing the return's
                                // access key, status, reason, registration time and protocol
                                // number.
                                using (fnc_documentoeletronicolote_processar_retornowsFuncao fnc_documentoeletronicolote_processar_retornowsFuncao =
                                new fnc_documentoeletronicolote_processar_retornowsFuncao(pTransacao.getContext()))
                                {
                                    Repositorio.Entidades.Funcoes.fnc_documentoeletronicolote_processar_retornows fnc_documentoeletronicolote_processar_retornows =
                                    fnc_documentoeletronicolote_processar_retornowsFuncao.Executar(
                                    documentoeletronicolote.grupo, documentoeletronicolote.empresa, documentoeletronicolote.uf, documentoeletronicolote.tipodocumento, documentoeletronicolote.numerolote,
                                    infEventoRet.chCTe, int.Parse(infEventoRet.cStat), infEventoRet.xMotivo, dhRegEvento,
                                    null, null, long.Parse(infEventoRet.nProt), null, null, null);
                                    if (fnc_documentoeletronicolote_processar_retornows.erro)
                                    {
                                        plog.GravarLog(Enums.enuTipoLog.Warning, this.ToString() + ".SincronizarEvento", null, fnc_documentoeletronicolote_processar_retornows.mensagem, 6, pCon.grupo, pCon.empresa, pCon.filial, pCon.unidade, pCon.diferenciadornumero, pCon.serie, (long)pCon.numero, null, null, pChaveAcessoDocumento);
                                    }
                                }
                            }

                            // The event's return XML is wrapped as a successful RestRetorno so the
                            // Gravar* methods' success check and retEventoCTe regex run on it as
                            // on a real answer.
                            Repositorio.Util.RestRetorno pRetornoWSSimulado = new Repositorio.Util.RestRetorno();
                            pRetornoWSSimulado.situacao = Repositorio.Util.SituacaoRetorno.Success;
                            pRetornoWSSimulado.descricaoRetorno = pEvento.Any2.OuterXml;
                            pRetornoWSSimulado.responseValue = pEvento.Any2.OuterXml;
                            if (tipoEvento == TipoEventoDocumentoEletronico.CancelarEvento)
                            {
                                // Cancellations go to the cancellation table with the event's
                                // sequence; every other event type goes to the lot XML table. Both
                                // receive the signed event XML as the request.
                                this.GravarXMLCancelar(pTransacao, plog, documentoeletronicolote.grupo, documentoeletronicolote.empresa, documentoeletronicolote.uf, documentoeletronicolote.tipodocumento, documentoeletronicolote.numerolote, (long)sequenciaEvento, pEvento.Any.OuterXml, pRetornoWSSimulado);
                            }
                            else
                            {
                                this.GravarXMLEnviarLoteEvento(pTransacao, plog, documentoeletronicolote.grupo, documentoeletronicolote.empresa, documentoeletronicolote.uf, documentoeletronicolote.tipodocumento, documentoeletronicolote.numerolote, pEvento.Any.OuterXml, pRetornoWSSimulado);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with pCon's identity and the queried access key; the
                // caller's loop then continues with the next event.
                plog.GravarLog(Enums.enuTipoLog.Error, this.ToString() + ".SincronizarEvento", null, null, 6, pCon.grupo, pCon.empresa, pCon.filial, pCon.unidade, pCon.diferenciadornumero, pCon.serie, (long)pCon.numero, null, null, pChaveAcessoDocumento, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion
    }
}

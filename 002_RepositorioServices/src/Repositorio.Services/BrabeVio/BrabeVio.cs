/*
 * Exchanges CT-e and NF-e XML with the VBLOG web API by POSTing XML bodies and storing the
 * results. DownloadNFeCTe reads the NF-e keys listed in a stored CT-e, skips keys already in the
 * database, requests each missing one and saves the returned XML. UploadCTeSubcontratacao sends a
 * batch of CT-e XMLs in one request and marks the matching xmlintegracaovblog rows as concluded.
 * Both methods pick the production or homologation URL from ParametroSistema, send through
 * ConsumirWebApiVBLOG, which reports failures in its result instead of throwing, and pass each
 * request and response to GravarRetornoVblog.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Repositorio.Entidades.BrabeVio.VBLOG;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using Repositorio.Services;
using DrateVio.Helpers;
using System.Data.SqlClient;
using System.Data;
using Repositorio.Util;
using System.IO;
using System.Data.Entity;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        // Log Windows
        static string EventoWindowsLog = "Pelvivio-IDEEService";
        /// <summary>
        /// Both names are passed together, as log name and source, to the Windows event log on
        /// every exception path in this code.
        /// </summary>
        static string EventoWindowsFonte = "ServicoImportacaoDocumentoEletronico";

        #region RetornoWS

        /// <summary>
        /// Result shape holding an error flag, a message and the JSON sent and received; it has the
        /// same members as retornoWSCyvelor.
        /// </summary>
        public class retornoWSIntegracaoEvnera
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string jsonEnvio { get; set; }
            public string jsonRetorno { get; set; }

            public retornoWSIntegracaoEvnera()
            {
            }
        }

        public class retornoWSCyvelor
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string jsonEnvio { get; set; }
            public string jsonRetorno { get; set; }

            public retornoWSCyvelor()
            {
            }
        }

        #endregion

        /// <summary>
        /// Instance field, not static, so each ConsultarImportarDocumento keeps its own list; each
        /// entry pairs a process and control string with an execution time and a Thread.
        /// </summary>
        List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        private class ControleEmissao
        {
            public String processo { get; set; }
            public String controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public Thread thrd { get; set; }
        }
        public bool bNonStop = true;

        #region MÉTODOS QUE INTERAGEM COM O VBLOG VIA WEBAPI

        /// <summary>
        /// Monta o xml para o serviço de upload integração Ct-e de subcontratação
        /// </summary>
        /// <param name="pUploadCTe"></param>
        /// <returns></returns>
        private string GerarRequisicaoEnvDocSubUploadCTe(List<LstUploadCTe> pUploadCTe)
        {
            // Builds a single request for the whole batch: credentials come from ParametroSistema,
            // then one grupoDoc is added per list item, in list order. An empty list still yields
            // a request with an empty grupoDoc list.
            recepDocSub pRequisicao = new recepDocSub();

            pRequisicao.versao = "1.00";
            pRequisicao.Autentic = new Autentic();
            pRequisicao.Autentic.xCNPJ = ParametroSistema.AutenticacaoUsuarioVBLOG;
            pRequisicao.Autentic.xToken = ParametroSistema.AutenticacaoTokenVBLOG;
            pRequisicao.Control = new ControlUpLoadCTe();
            pRequisicao.Control.grupoDoc = new List<grupoDoc>();
            foreach (LstUploadCTe item in pUploadCTe)
            {
                grupoDoc doc = new grupoDoc();
                doc.xXMLCTe = new XmlDocument();
                // LoadXml throws on malformed conteudoxml. In UploadCTeSubcontratacao that
                // exception reaches its outer catch, so the whole batch is logged as an error and
                // nothing is sent.
                doc.xXMLCTe.LoadXml(item.conteudoxml);
                pRequisicao.Control.grupoDoc.Add(doc);
            }


            // Strips the xmlns:xsi and xmlns:xsd declarations, then the XML declaration in two
            // pieces. For example, '<?xml version="1.0" encoding="utf-8"?><recepDocSub
            // xmlns:xsi="..."...>' becomes '<recepDocSub ...>'.
            string xml = Regex.Replace(Regex.Replace(Regex.Replace(pRequisicao.Serialize().InnerXml, @"(xmlns:xsi|xmlns:xsd)=""http://www.w3.org/2001/(XMLSchema-instance|XMLSchema)""", ""), @"<\?xml version=""1.0"" encoding=", ""), @"""utf-8""\?>", "");

            return xml;
        }

        /// <summary>
        /// Baixa o xml do Nfe de acordo com a chave do ct-e que está comtido no xml
        /// </summary>
        /// <param name="pXmlCte"></param>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        private void DownloadNFeCTe(xmldocumentoeletronico pXmlCte, Transacao pTransacao, LogIncluir plog)
        {
            // Only the exact, case-sensitive value "producao" selects the production URL; any
            // other value, including null, selects homologation.
            string cUrlIntegracao = ParametroSistema.AmbienteIntegracaoVBLOG == "producao" ? ParametroSistema.UrlProducaoWSNFeConsultaVBLOG : ParametroSistema.UrlHomologWSNFeConsultaVBLOG;

            try
            {
                // With no URL configured, the method logs at Debug level and returns without
                // contacting the service.
                if (string.IsNullOrEmpty(cUrlIntegracao))
                {
                    string Mensagem = string.Format("URL webservice Consulta NFe não informado.");
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                    return;
                }

                // Finds the infCte element whose Id is "CTe" followed by this CT-e's key and
                // captures the body of its first infDoc. Singleline lets '.' span line breaks, and
                // the lazy '.*?' keeps the match inside that element.
                string ExpressionRegex = "<infCte.*?Id=\"CTe" + pXmlCte.chaveacesso + "\".*?>.*?<infDoc>(.*?)</infDoc>.*?</infCte>";
                var matchCte = Regex.Match(pXmlCte.conteudoxml, ExpressionRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (matchCte.Success)
                {
                    string matchInfDoc = matchCte.Groups[1].Value.ToString();

                    // Matches each infNFe block inside infDoc whose chave holds exactly 44 digits;
                    // blocks with any other key length are not matched.
                    string ExpressionRegexNFe = "<infNFe>.*?<chave>([0-9]{44})</chave>.*?</infNFe>";
                    var matchNFe = Regex.Match(matchInfDoc, ExpressionRegexNFe, RegexOptions.IgnoreCase | RegexOptions.Singleline);

                    while (matchNFe.Success)
                    {
                        var chaveAcessoNFe = matchNFe.Groups[1].Value.ToString();

                        // The match advances before the checks below, so the 'continue' for an
                        // already-stored key moves on to the next key instead of repeating the
                        // same one.
                        matchNFe = matchNFe.NextMatch();

                        // The repository uses the transaction's context and is disposed right
                        // after the existence check.
                        using (var xmldocumentoeletronicoRepositorio = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                        {
                            // Keys already present in xmldocumentoeletronico are skipped, so
                            // running this again for the same CT-e sends no request for notes
                            // already imported.
                            if (xmldocumentoeletronicoRepositorio.Get(x => x.chaveacesso == chaveAcessoNFe).FirstOrDefault() != null)
                                // Verifica se já existe o xml no banco
                                continue;
                        }

                        var xmlEnvio = GerarRequisicaoEnvDocSubNFe(chaveAcessoNFe);
                        var result = ConsumirWebApiVBLOG(cUrlIntegracao, xmlEnvio, plog);

                        // The exchange is recorded before the result is checked. Because the type
                        // is ConsultaNFe, GravarRetornoVblog stores the NF-e key as the NSU.
                        GravarRetornoVblog(pTransacao, plog, (int)TipoConsultaVBLOG.ConsultaNFe, xmlEnvio, result.xmlRetorno, cChaveAcesso: chaveAcessoNFe);
                        if (!result.erro)
                        {
                            var retorno = retDocSubNFe.Deserialize(result.xmlRetorno);

                            if (retorno != null)
                            {
                                if (retorno.Control != null)
                                {
                                    // Only "001" is handled as success. Any other code logs a
                                    // warning and ends the method, so the remaining keys in infDoc
                                    // are not requested.
                                    if (retorno.Control.Cod == "001")
                                    {
                                        // When the success response carries no XML, nothing is
                                        // stored and the loop goes on to the next key.
                                        if (retorno.grupoDoc.xXMLNFe != null)
                                        {
                                            // The returned NF-e XML is stored under the group,
                                            // company and branch set in ParametroSistema, with
                                            // enumTipoDocumentoEletronico.CTe passed as the
                                            // document-type argument.
                                            var cRetIncluirXmlDocumentoEletronico = IncluirXmlDocumentoEletronico(pTransacao, plog, ParametroSistema.GrupoImportacaoXmlVBLOG, ParametroSistema.EmpresaImportacaoXmlVBLOG, ParametroSistema.FilialImportacaoXmlVBLOG, retorno.grupoDoc.xXMLNFe, chaveAcessoNFe, (int)enumTipoDocumentoEletronico.CTe);

                                            // A null or empty return stops the method and leaves
                                            // the later keys unrequested; any non-empty return
                                            // continues with the next key.
                                            if (string.IsNullOrEmpty(cRetIncluirXmlDocumentoEletronico))
                                                return;
                                        }
                                    }
                                    else
                                    {
                                        string Mensagem = string.Format("Código retorno webservice consulta NFe: {0}; Mensagem: {1}", retorno.Control.Cod, retorno.Control.xDesc);
                                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                                        return;
                                    }
                                }
                                else
                                {
                                    string Mensagem = string.Format("Retorno webservice consulta NFe: tag Control está nula.");
                                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                                    return;
                                }
                            }
                            else
                            {
                                string Mensagem = string.Format("Retorno webservice consulta NFe: serialização do xml retornou nulo.");
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                                return;
                            }
                        }
                        else
                        {
                            string Mensagem = string.Format("Retorno webservice consulta NFe: {0}", result.mensagem);
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                            return;
                        }
                    }
                }
                else
                {
                    // With no infDoc found, the method checks for infCteComp only to choose the
                    // warning text. Neither branch sends a request.
                    ExpressionRegex = "<infCte.*?Id=\"CTe" + pXmlCte.chaveacesso + "\".*?>.*?<infCteComp>(.*?)</infCteComp>.*?</infCte>";
                    matchCte = Regex.Match(pXmlCte.conteudoxml, ExpressionRegex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (matchCte.Success)
                    {
                        string Mensagem = string.Format("Retorno webservice consulta NFe: tag infCteComp encontrada, ct-e complementar de valores.");
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                    }
                    else
                    {
                        string Mensagem = string.Format("Retorno webservice consulta NFe: tag  infDoc não encontrada.");
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".DownloadNFeCTe", Mensagem, chaveacessocte: pXmlCte.chaveacesso);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the regexes, repository, service call or deserialization are
                // logged here with the CT-e key and are not rethrown.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".DownloadNFeCTe", ex: ex, origemWindowsLogMSG: EventoWindowsLog, origemWindowsLogOrigem: EventoWindowsFonte, chaveacessocte: pXmlCte.chaveacesso);
            }
            return;
        }

        /// <summary>
        /// Serviço para envio de documentos para o projeto vblog.
        /// </summary>
        private void UploadCTeSubcontratacao(List<LstUploadCTe> pUploadCTe, Transacao pTransacao, LogIncluir plog)
        {
            // The URL is chosen by the same "producao" rule as in DownloadNFeCTe.
            string cUrlIntegracao = ParametroSistema.AmbienteIntegracaoVBLOG == "producao" ? ParametroSistema.UrlProducaoWSCTeUploadVBLOG : ParametroSistema.UrlHomologWSCTeUploadVBLOG;
            // Reset to false for each accepted RetDoc, so the not-found message reflects only that
            // returned key.
            bool encontrouDocumento = false;
            try
            {
                if (string.IsNullOrEmpty(cUrlIntegracao))
                {
                    string Mensagem = string.Format("URL webservice upload CTe não informado.");
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".UploadCTeSubcontratacao", Mensagem);
                    return;
                }

                // The whole batch goes out in one POST; the service reports per document through
                // RetDoc entries.
                var xmlEnvio = GerarRequisicaoEnvDocSubUploadCTe(pUploadCTe);
                var result = ConsumirWebApiVBLOG(cUrlIntegracao, xmlEnvio, plog);

                // Recorded with type UploadCTe, so GravarRetornoVblog stores a null NSU.
                GravarRetornoVblog(pTransacao, plog, (int)TipoConsultaVBLOG.UploadCTe, xmlEnvio, result.xmlRetorno);
                if (!result.erro)
                {
                    var retorno = retrecepDocSub.Deserialize(result.xmlRetorno);

                    if (retorno != null)
                    {
                        if (retorno.grupoDoc != null)
                        {
                            // Each RetDoc has its own try block, so an exception while updating
                            // one document is logged with its chDoc and the rest are still
                            // processed.
                            foreach (RetDoc xmlRet in retorno.grupoDoc.RetDoc)
                            {
                                try
                                {
                                    // Both "001" and "041" count as accepted. Any other code is
                                    // logged as a warning with the returned key, and its rows stay
                                    // untouched.
                                    if (new List<string>() { "001", "041" }.Contains(xmlRet.Cod))
                                    {
                                        using (var xmlintegracaovblogRepositorio = new xmlintegracaovblogRepositorio(pTransacao.getContext()))
                                        {
                                            encontrouDocumento = false;
                                            // Several batch items can share one integration key.
                                            // This deferred query runs again for the not-found
                                            // message.
                                            var lstCTeSubEnviado = pUploadCTe.Where(x => x.chaveacessoCTeIntegracao == xmlRet.chDoc);
                                            foreach (var lstCTe in lstCTeSubEnviado)
                                            {
                                                // The row is looked up by the integration key, so
                                                // every item sharing that key resolves to the same
                                                // xmlintegracaovblog row.
                                                var xmlintegracaovblog = xmlintegracaovblogRepositorio.Get(x => x.chaveacessocte == lstCTe.chaveacessoCTeIntegracao).FirstOrDefault();

                                                if (xmlintegracaovblog != null)
                                                {
                                                    encontrouDocumento = true;
                                                    // Only Iniciado moves to Concluido. Rows in any
                                                    // other state are left as they are, so a repeated
                                                    // key or a resent batch does not rewrite dtalt.
                                                    if (xmlintegracaovblog.enviarctesubcontratacao == (int)enumStatusEnm.Iniciado)
                                                    {
                                                        xmlintegracaovblog.enviarctesubcontratacao = (int)enumStatusEnm.Concluido;
                                                        xmlintegracaovblog.dtalt = DateTime.Now;
                                                        // Atualizar receives the names of the changed
                                                        // columns, and SaveAll runs once per row, so each
                                                        // status change is committed as soon as it is made.
                                                        xmlintegracaovblogRepositorio.Atualizar(xmlintegracaovblog, "enviarctesubcontratacao", "dtalt");
                                                        xmlintegracaovblogRepositorio.SaveAll();
                                                    }
                                                }
                                            }

                                            // Logs the returned integration key together with the
                                            // subcontracting keys sent under it. If none were
                                            // sent, the list part is empty.
                                            if (!encontrouDocumento)
                                            {
                                                string Mensagem = string.Format("Documento não encontrado CT-e Integração: {0}, CT-e SubContratação: {1}.", xmlRet.chDoc, string.Join(", ", lstCTeSubEnviado.Select(x => x.chaveacessoCTe)));
                                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".UploadCTeSubcontratacao", Mensagem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string Mensagem = string.Format("Código retorno webservice upload CTe: {0}; Mensagem: {1}", xmlRet.Cod, xmlRet.Desc);
                                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".UploadCTeSubcontratacao", Mensagem, chaveacessocte: xmlRet.chDoc);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".UploadCTeSubcontratacao", ex: ex, origemWindowsLogMSG: EventoWindowsLog, origemWindowsLogOrigem: EventoWindowsFonte, chaveacessocte: xmlRet.chDoc);
                                }
                            }
                        }
                        else
                        {
                            string Mensagem = string.Format("GrupoDoc nulo.");
                            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".UploadCTeSubcontratacao", Mensagem);
                        }
                    }
                    else
                    {
                        string Mensagem = string.Format("Retorno Deserialize nulo.");
                        plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".UploadCTeSubcontratacao", Mensagem, result.xmlRetorno);
                    }
                }
                else
                {
                    // A failed call is logged at Debug level only. No row is updated, so the
                    // documents remain Iniciado.
                    string Mensagem = string.Format("Retorno webservice upload CTe: {0}", result.mensagem);
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".UploadCTeSubcontratacao", Mensagem);
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".UploadCTeSubcontratacao", ex: ex, origemWindowsLogMSG: EventoWindowsLog, origemWindowsLogOrigem: EventoWindowsFonte);
            }
            return;
        }

        #endregion

        #region UTILITARIOS
        /// <summary>
        /// Grava o xml com o retorno dos webservices VBLog
        /// </summary>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        /// <param name="pTipoConsulta"></param>
        /// <param name="pXmlEnvio"></param>
        /// <param name="pXmlRetorno"></param>
        /// <param name="cChaveAcesso"></param>
        private void GravarRetornoVblog(Transacao pTransacao, LogIncluir plog, int pTipoConsulta, string pXmlEnvio, string pXmlRetorno, string cChaveAcesso = null)
        {
            // When recording is disabled, the method returns at once. For ConsultaCTeCancelado
            // this also skips GravarXMLCancelamento below.
            if (!ParametroSistema.HabilitarGravarXmlVBLOG)
                return;

            try
            {
                // Default NSU for any query type not handled below.
                var NSU = "0";

                #region Buscar NSU
                // For Consulta, the NSU is the last value saved in the UltimaNSUImportadaVBLOG
                // parameter of the ImportacaoNFe service; an empty value keeps "0".
                if (pTipoConsulta == (int)TipoConsultaVBLOG.Consulta)
                {
                    using (var gerenciamentoservico_parametroRepositorio = new gerenciamentoservico_parametroRepositorio(plog.GravaLog))
                    {
                        var gerenciamentoservico_parametro = gerenciamentoservico_parametroRepositorio.Find((int)EnumGerServicoServico.ImportacaoNFe, "UltimaNSUImportadaVBLOG");
                        if (!string.IsNullOrEmpty(gerenciamentoservico_parametro.valorparametro))
                            NSU = gerenciamentoservico_parametro.valorparametro;
                    }
                }
                else if (pTipoConsulta == (int)TipoConsultaVBLOG.ConsultaCTeCancelado)
                {
                    // Same lookup as above, using the parameter kept for cancelled CT-e queries.
                    using (var gerenciamentoservico_parametroRepositorio = new gerenciamentoservico_parametroRepositorio(plog.GravaLog))
                    {
                        var gerenciamentoservico_parametro = gerenciamentoservico_parametroRepositorio.Find((int)EnumGerServicoServico.ImportacaoNFe, "UltimaNSUImportadaVBLOG_CTeCancelado");
                        if (!string.IsNullOrEmpty(gerenciamentoservico_parametro.valorparametro))
                            NSU = gerenciamentoservico_parametro.valorparametro;
                    }

                    var Mensagem = string.Format("Inclusão de xml de cancelamento: {0}, conteúdo: {1}.", cChaveAcesso, pXmlRetorno);
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".GravarRetornoVblog", Mensagem);

                    // The response is parsed and handed to GravarXMLCancelamento. If it does not
                    // parse, the catch below logs the error and no integracaovblog_retorno row is
                    // written.
                    var xmlCancelamento = new XmlDocument();
                    xmlCancelamento.LoadXml(pXmlRetorno);
                    XMLCancelamento.GravarXMLCancelamento(pTransacao, xmlCancelamento, cChaveAcesso, plog);
                }
                else if (pTipoConsulta == (int)TipoConsultaVBLOG.ConsultaNFe)
                {
                    // For NF-e downloads the NSU column holds the 44-digit NF-e key instead of a
                    // sequence number.
                    NSU = cChaveAcesso;
                }
                else if (pTipoConsulta == (int)TipoConsultaVBLOG.UploadCTe)
                {
                    // Uploads have no sequence number, so NSU is stored as null.
                    NSU = null;
                }
                #endregion

                // Inserts one row with the query type, the NSU, both XML texts and the local time
                // of insertion.
                using (var integracaovblog_retornoRepositorio = new integracaovblog_retornoRepositorio(plog.GravaLog))
                {
                    var integracaovblog_retorno = new integracaovblog_retorno();
                    integracaovblog_retorno.tipoconsulta = pTipoConsulta;
                    integracaovblog_retorno.nsuconsulta = NSU;
                    integracaovblog_retorno.xmlenvio = pXmlEnvio;
                    integracaovblog_retorno.xmlretorno = pXmlRetorno;
                    integracaovblog_retorno.dtinc = DateTime.Now;

                    integracaovblog_retornoRepositorio.IncluirVBLOGRetorno(integracaovblog_retorno);
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".GravarRetornoVblog", ex: ex, origemWindowsLogMSG: EventoWindowsLog, origemWindowsLogOrigem: EventoWindowsFonte);
            }

            return;
        }

        /// <summary>
        /// Result of ConsumirWebApiVBLOG. When erro is true, mensagem holds the exception details
        /// and xmlRetorno is null.
        /// </summary>
        public class RetornoWebApiVBLOG
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
            public string xmlEnvio { get; set; }
            public string xmlRetorno { get; set; }
            public RetornoWebApiVBLOG()
            {
            }
        }

        /// <summary>
        /// Client Rest VBLOG
        /// </summary>
        /// <param name="cUrlWebAPI"></param>
        /// <param name="cXmlEnvio"></param>
        public RetornoWebApiVBLOG ConsumirWebApiVBLOG(string cUrlWebAPI, string cXmlEnvio, LogIncluir plog)
        {
            // The URL and the full request body are logged at Debug level before sending.
            var Mensagem = string.Format("Consumindo WebAPI URL: {0}", cUrlWebAPI);
            plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsumirWebApiVBLOG", Mensagem, xmlintegracao: cXmlEnvio);

            var result = new RetornoWebApiVBLOG();

            string strretorno = null;
            // The result starts as a success; only the catch block marks it as an error.
            result.erro = false;
            result.mensagem = "WebAPI consumida com sucesso!";
            result.xmlEnvio = cXmlEnvio;

            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(new Uri(cUrlWebAPI)) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/xml";
                httpWebRequest.Accept = "application/xml";
                // HttpWebRequest.Timeout is in milliseconds and limits both GetRequestStream and
                // GetResponse.
                httpWebRequest.Timeout = ParametroSistema.TimeOutClientWebServiceVBLOG;
                // ContentLength is the UTF-8 byte count, not the character count: "ção" is 3
                // characters but 5 bytes.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(cXmlEnvio);
                httpWebRequest.ContentLength = data.Length;
                using (System.IO.Stream requestStream = httpWebRequest.GetRequestStream())
                    requestStream.Write(data, 0, data.Length);

                // A non-success HTTP status makes GetResponse throw a WebException, so the
                // response body is never read, the call is reported as an error and xmlRetorno
                // stays null.
                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    using (System.IO.StreamReader streamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream()))
                        strretorno = prepareResponseData(streamReader.ReadToEnd());
            }
            catch (Exception ex)
            {
                // Each part is null-guarded, so the formatted message can be built for any
                // exception.
                string erroMensagem = ex.Message == null ? "" : ex.Message.ToString();
                string erroInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string erroStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // The same details go both to the Windows event log and to plog, together with the
                // URL.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Url WebService: {3}", erroMensagem, erroInnerException, erroStackTrace, cUrlWebAPI));

                Mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}" + Environment.NewLine + " Url WebService: {3}."
                , erroMensagem
                , erroInnerException
                , erroStackTrace
                , cUrlWebAPI
                );
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsumirWebApiVBLOG", Mensagem);

                result.erro = true;
                result.mensagem = Mensagem;
            }

            // Set on both paths: the cleaned response after a successful call, null after a
            // failure.
            result.xmlRetorno = strretorno;
            return result;
        }

        /// <summary>
        /// Turns escaped CR/LF entities back into text. If the response already has a "\n", the
        /// entities are removed, because Replace with null deletes matches. Otherwise they become
        /// Environment.NewLine: "a&amp;#xD;&amp;#xA;b" turns into "a\r\nb" on Windows. Pairs are
        /// replaced before lone "&amp;#xD;", and a lone "&amp;#xA;" is left unchanged.
        /// </summary>
        private static string prepareResponseData(string responseData)
        {
            if (responseData == null)
                return null;
            var crlf = responseData.Contains("\n") ? null : Environment.NewLine;
            responseData = responseData.Replace("&#xD;&#xA;", crlf).Replace("&#xD;", crlf);
            return responseData;
        }


        /// <summary>
        /// One batch item for the upload. chaveacessoCTeIntegracao is compared with the returned
        /// chDoc and with xmlintegracaovblog.chaveacessocte, chaveacessoCTe appears only in the
        /// not-found message, and conteudoxml is the CT-e XML placed in the request.
        /// </summary>
        private class LstUploadCTe
        {
            public string chaveacessoCTeIntegracao { get; set; }
            public string chaveacessoCTe { get; set; }
            public string conteudoxml { get; set; }
            public LstUploadCTe()
            {
            }
        }
        #endregion
    }
}

/*
 * Talks to the VBLOG web service over XML: it builds requests that carry the CNPJ and token
 * credentials, posts them through ConsumirWebApiVBLOG and applies the replies within the caller's
 * transaction context. The cancelled-CTe flow sends the last imported cancellation NSU read from a
 * stored parameter. For each returned group it marks the matching electronic document as
 * cancelled, stores the cancellation XML and moves that NSU forward. The download flow walks
 * integration rows flagged for NFe download and hands each matching CTe document to
 * DownloadNFeCTe. The upload flow gathers recent subcontracted CTe XMLs and sends them in batches
 * of 50 through UploadCTeSubcontratacao. The three Processar methods log exceptions through plog
 * rather than throwing them.
 */
using Google.Apis.Auth.OAuth2;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.WS.ESocial.Assinatura;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        #region Métodos
        /// <summary>
        /// Fetches cancellations from VBLOG starting at the stored cancellation NSU and applies
        /// each returned group. Each document change is saved as soon as it is made, group by
        /// group, so a failure on a later group leaves earlier updates in place.
        /// </summary>
        private void ProcessarIntegracaoVBLOG_CTeCancelado(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            // Only the exact value "producao" selects the production URL. Any other value,
            // including null, empty or a different casing, falls back to the homologation URL.
            string url = ParametroSistema.AmbienteIntegracaoVBLOG == "producao" ? ParametroSistema.UrlProducaoWSCTeCanceladoVBLOG : ParametroSistema.UrlHomologWSCTeCanceladoVBLOG;
            string mensagem;
            RetornoWebApiVBLOG retJsonRequisicaoWSVblog;
            string mensagemErro;

            try
            {
                // Both credentials go into the Autentic block of the request, so the method leaves
                // here with a warning and sends nothing if either one is empty.
                if (string.IsNullOrEmpty(this.ParametroSistema.AutenticacaoTokenVBLOG) || string.IsNullOrEmpty(this.ParametroSistema.AutenticacaoUsuarioVBLOG))
                {
                    mensagemErro = String.Format("Para efetuar a integração com a VBLOG é necessário informar o usuário e token de autenticação.");
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", mensagemErro);
                    return;
                }

                //Gerando conteudo da requisição
                mensagem = this.GerarRequisicaoEnvDocSub(pTransacao, plog, true);
                // The reply carries an erro flag and the raw response XML in xmlRetorno. The reply
                // is logged before it is parsed, so even a failed call leaves a record.
                retJsonRequisicaoWSVblog = this.ConsumirWebApiVBLOG(url, mensagem, plog);

                //Gravando log de retorno da requisição na VBLOG
                this.GravarRetornoVblog(pTransacao, plog, 2, mensagem, retJsonRequisicaoWSVblog.xmlRetorno);

                //Efetuando ações de acordo com retorno da requisição VBLOG
                if (!retJsonRequisicaoWSVblog.erro)
                {
                    //Deserializando xml para entidade
                    Repositorio.Entidades.BrabeVio.VBLOG.retDocSubCanc retCTeCancelado = Repositorio.Entidades.BrabeVio.VBLOG.retDocSubCanc.Deserialize(retJsonRequisicaoWSVblog.xmlRetorno);
                    // If deserialization yields null or no Control block, nothing is applied and
                    // nothing more is logged for this run.
                    if (retCTeCancelado != null && retCTeCancelado.Control != null)
                    {
                        // Any other code goes to the else branch further down, which logs Cod and
                        // xDesc as a warning.
                        if (retCTeCancelado.Control.Cod == "001") //Sucesso na requisição
                        {
                            // A success reply with no gZip means there is nothing to apply, and
                            // the loop is skipped without logging.
                            if (retCTeCancelado.gZip != null)
                            {
                                // Each group has its own try block. A bad group is logged with its
                                // NSU and access key, and the loop goes on to the next one.
                                foreach (Repositorio.Entidades.BrabeVio.VBLOG.grupoDocCanc xmlCanc in retCTeCancelado.gZip.grupoDoc)
                                {
                                    try
                                    {
                                        using (var repoxmldocumentoeletronico = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                                        {
                                            // The match is on access key alone; if several rows
                                            // share the key, only the first one returned is
                                            // updated.
                                            var xmlDoc = repoxmldocumentoeletronico.Get(x => x.chaveacesso == xmlCanc.CHV_CTE).FirstOrDefault();
                                            if (xmlDoc != null)
                                            {
                                                // Documents that already have a cancellation date
                                                // are left alone and only logged as a warning, so
                                                // receiving the same cancellation twice does not
                                                // overwrite the first data.
                                                if (!xmlDoc.dtcancelamento.HasValue)
                                                {
                                                    xmlDoc.dtalt = DateTime.Now;
                                                    xmlDoc.dtcancelamento = xmlCanc.DT_CANC;
                                                    // A protocol that is not numeric throws here. The
                                                    // per-group catch then logs it, and the NSU step
                                                    // below is skipped for that group because it comes
                                                    // later in the same try block.
                                                    xmlDoc.numeroprotocolocancelamento = Convert.ToInt64(xmlCanc.nProt_CANC);
                                                    xmlDoc.motivocancelamento = "CANCELAMENTO RECEBIDO ATRAVES DA INTEGRAÇÃO VBLOG";
                                                    xmlDoc.cancelardocumentoidee = 1;
                                                    // Only the listed columns are written, and SaveAll
                                                    // commits this document before the next group is
                                                    // read.
                                                    repoxmldocumentoeletronico.Atualizar(xmlDoc, "dtalt", "dtcancelamento", "numeroprotocolocancelamento", "motivocancelamento", "cancelardocumentoidee");
                                                    repoxmldocumentoeletronico.SaveAll();

                                                    mensagem = String.Format("Inclusão de xml de cancelamento: {0}, conteúdo: {1}.", xmlCanc.CHV_CTE, retJsonRequisicaoWSVblog.xmlRetorno.ToString());
                                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".IncluirXmlDocumentoEletronico", mensagem);

                                                    // The whole response XML, holding every group, is
                                                    // loaded and handed to GravarXMLCancelamento
                                                    // together with this group's access key.
                                                    System.Xml.XmlDocument xmldoc = new XmlDocument();
                                                    xmldoc.LoadXml(retJsonRequisicaoWSVblog.xmlRetorno);

                                                    XMLCancelamento.GravarXMLCancelamento(pTransacao, xmldoc, xmlCanc.CHV_CTE, plog);
                                                }
                                                else
                                                {
                                                    mensagem = String.Format("Já consta dados de cancelamento para este documento.");
                                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", mensagem, null, null, null, null, null, null, null, null, null, xmlCanc.nProt_CANC, null, xmlCanc.CHV_CTE);
                                                }
                                            }
                                            else
                                            {
                                                mensagem = String.Format("Chave de acesso: {0}, não encontrada.", xmlCanc.CHV_CTE);
                                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", mensagem, null, null, null, null, null, null, null, null, null, xmlCanc.nProt_CANC, null, xmlCanc.CHV_CTE);
                                            }
                                        }

                                        // This step runs whether the document was updated, already
                                        // cancelled or not found, so the stored position also
                                        // moves past groups that changed nothing.
                                        if (!string.IsNullOrEmpty(xmlCanc.NSU))
                                        {
                                            using (var repogerenciamentoservico_parametro = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                                            {
                                                try
                                                {
                                                    // If this lookup returns null, reading
                                                    // valorparametro throws, and the inner catch below
                                                    // logs it.
                                                    var ultimaNSUImportadaVBLOG = repogerenciamentoservico_parametro.Find(5, "UltimaNSUImportadaVBLOG_CTeCancelado");
                                                    long xmlCancNSU = Convert.ToInt64(xmlCanc.NSU);
                                                    // An empty stored value counts as 0. The stored
                                                    // value only ever grows: with "120" stored, an NSU
                                                    // of "118" is ignored and "125" replaces it, so
                                                    // groups that arrive out of order still leave the
                                                    // highest value.
                                                    long iUltimaNSUImportadaVBLOG = string.IsNullOrEmpty(ultimaNSUImportadaVBLOG.valorparametro) ? 0 : Convert.ToInt64(ultimaNSUImportadaVBLOG.valorparametro);
                                                    if (xmlCancNSU > iUltimaNSUImportadaVBLOG)
                                                    {
                                                        ultimaNSUImportadaVBLOG.valorparametro = xmlCanc.NSU;
                                                        repogerenciamentoservico_parametro.Atualizar(ultimaNSUImportadaVBLOG, "valorparametro");
                                                        repogerenciamentoservico_parametro.SaveAll();
                                                        // The new value is also copied into the in-memory
                                                        // UltimaNSUImportadaVBLOG parameter on
                                                        // ParametroSistema.
                                                        this.ParametroSistema.UltimaNSUImportadaVBLOG = xmlCanc.NSU.ToString();
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    // A failure while saving the NSU is logged with the
                                                    // NSU and key, and the document update already
                                                    // committed above stays in place.
                                                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", null, null, null, null, null, null, null, null, null, null, xmlCanc.NSU, null, xmlCanc.CHV_CTE, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", null, null, null, null, null, null, null, null, null, null, xmlCanc.NSU, null, xmlCanc.CHV_CTE, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-success reply changes no data; its code and description are
                            // only logged.
                            mensagem = String.Format("Código retorno webservice CTe Cancelado: {0}; Mensagem: {1}", retCTeCancelado.Control.Cod, retCTeCancelado.Control.xDesc);
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", mensagem);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures in building the request, calling the service or deserializing the reply
                // end here and stop the whole run.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_CTeCancelado", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
            }
        }

        /// <summary>
        /// ToList loads every integration row flagged with downloadxmlnfe == 1 before the loop
        /// starts. For each row it looks up the CTe document by access key and delegates the NFe
        /// download to DownloadNFeCTe.
        /// </summary>
        public void ProcessarIntegracaoVBLOG_DownloadNFe(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            using (var repoxmlintegracaovblog = new xmlintegracaovblogRepositorio(pTransacao.getContext()))
            {
                try
                {
                    foreach (var xmlIntVBLOG in repoxmlintegracaovblog.Get(x => x.downloadxmlnfe == 1).ToList())
                    {
                        using (var repoxmldocumentoeletronico = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                        {
                            // The filter also requires the conhecimento document type, so a
                            // document of another type with the same key is not used.
                            var xmlDoc = repoxmldocumentoeletronico.Get(x => x.tipodocumento == (int)enuTipoRelacionado.ConhecimentoEletronico && x.chaveacesso == xmlIntVBLOG.chaveacessocte).FirstOrDefault();
                            if (xmlDoc != null)
                            {
                                // No try block is inside the loop. An exception from
                                // DownloadNFeCTe reaches the catch below, and the rows after it
                                // are not processed in this run.
                                this.DownloadNFeCTe(xmlDoc, pTransacao, plog);
                            }
                            else
                            {
                                var sMensagem = String.Format("Chave de acesso: {0}, não encontrada.", xmlIntVBLOG.chaveacessocte);
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_DownloadNFe", sMensagem, null, null, null, null, null, null, null, null, null, null, null, xmlIntVBLOG.chaveacessocte);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The catch surrounds the whole loop, so the error is logged once and the
                    // method returns.
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_DownloadNFe", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Método responsável por enviar CTe subcontratação a VBLOG
        /// </summary>
        private void ProcessarIntegracaoVBLOG_UploadCTe(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            // The flow works in three steps: filter integration rows, resolve each one to its
            // subcontracted CTe and exported authorized XML, then send them in batches.
            using (var repoxmlintegracaovblog = new xmlintegracaovblogRepositorio(pTransacao.getContext()))
            {
                try
                {
                    // The cutoff counts back from the current moment, time of day included. For
                    // example, with a tolerance of 3 at 10:00, only rows created since 10:00 three
                    // days earlier qualify.
                    DateTime dDataFiltro = DateTime.Now.AddDays(-this.ParametroSistema.DiaAnteriorToleranciaUploadCTe);
                    var lstUploadCTe = new List<LstUploadCTe>();
                    //Caregando xmls CTes de acordo com parametro não enviado
                    foreach (var xmlIntVBLOG in repoxmlintegracaovblog.Get(x => x.enviarctesubcontratacao == 1 && x.dtinc >= dDataFiltro).ToList())
                    {
                        using (var repoconhecimento = new conhecimentoRepositorio(pTransacao.getContext()))
                        {
                            // The lookup uses the integration key. The conhecimento that comes
                            // back has its own chaveacessocte, and both keys are kept on the
                            // upload item.
                            var conhecimento = repoconhecimento.BuscarCTeSubContratacao(xmlIntVBLOG.chaveacessocte);
                            if (conhecimento != null)
                            {
                                try
                                {
                                    // The XML is exported with the AUTORIZADO_USO status and
                                    // INATIVO situation arguments. When nothing comes back, the
                                    // CTe is skipped with a warning instead of being sent empty.
                                    var fnc_documentoeletronico_exportarxml = new fnc_documentoeletronico_exportarxmlFuncao(pTransacao.getContext()).Executar((int)enuTipoRelacionado.ConhecimentoEletronico, conhecimento.chaveacessocte, (int)enuStatusDocumentoEletronico.AUTORIZADO_USO, (int)enuSituacaoDocumentoEletronico.INATIVO, "PROC").FirstOrDefault();
                                    if (fnc_documentoeletronico_exportarxml != null)
                                    {
                                        var item = new LstUploadCTe();
                                        item.chaveacessoCTeIntegracao = xmlIntVBLOG.chaveacessocte;
                                        item.chaveacessoCTe = conhecimento.chaveacessocte;
                                        item.conteudoxml = fnc_documentoeletronico_exportarxml.conteudoxml;
                                        lstUploadCTe.Add(item);
                                    }
                                    else
                                    {
                                        var sMensagem = String.Format("Chave de acesso: {0}, não foi possível obter o xml de autorização.", conhecimento.chaveacessocte);
                                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_UploadCTe", sMensagem, null, null, null, null, null, null, null, null, null, null, null, xmlIntVBLOG.chaveacessocte);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Errors are caught per CTe, so one failed export is logged
                                    // with its integration key and the remaining rows still run.
                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_UploadCTe", null, null, null, null, null, null, null, null, null, null, null, null, xmlIntVBLOG.chaveacessocte, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
                                }
                            }
                            else
                            {
                                var sMensagem = String.Format("Chave de acesso: {0}, não encontrada.", xmlIntVBLOG.chaveacessocte);
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_UploadCTe", sMensagem, null, null, null, null, null, null, null, null, null, null, null, xmlIntVBLOG.chaveacessocte);
                            }
                        }

                        //verificando se atingiu o limite de envio por mensagem (50)
                        if (lstUploadCTe.Count() == 50)
                        {
                            // The count is checked after every row and grows by at most one each
                            // time, so it reaches exactly 50 and never skips past it. For example,
                            // 120 eligible rows go out as 50, 50 and then 20 at the end.
                            this.UploadCTeSubcontratacao(lstUploadCTe, pTransacao, plog);
                            // A new list is created instead of clearing the old one, so the list
                            // just passed to UploadCTeSubcontratacao is not changed afterwards.
                            lstUploadCTe = new List<LstUploadCTe>();
                        }
                    }

                    //Enviando ctes pendentes do lote
                    if (lstUploadCTe.Count() > 0)
                    {
                        // This sends the last partial batch, which holds fewer than 50 items.
                        this.UploadCTeSubcontratacao(lstUploadCTe, pTransacao, plog);
                    }
                }
                catch (Exception e)
                {
                    // An exception here stops the remaining rows. Batches already sent through
                    // UploadCTeSubcontratacao are not undone by this catch.
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG_UploadCTe", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte);
                }
            }
        }



        /// <summary>
        /// Gera requisição envio cte subcontratação a VBLOG
        /// </summary>
        private string GerarRequisicaoEnvDocSub(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog, bool bCancelado = false)
        {
            // The request uses version 1.00, tpRet 1 and the stored credentials. bCancelado
            // chooses which parameter row supplies the NSU: the cancellation NSU when true, or
            // UltimaNSUImportadaVBLOG when false. An empty stored value becomes "0".
            Repositorio.Entidades.BrabeVio.VBLOG.envDocSub envDocSub = new Repositorio.Entidades.BrabeVio.VBLOG.envDocSub();
            envDocSub.versao = "1.00";
            envDocSub.Autentic = new Repositorio.Entidades.BrabeVio.VBLOG.Autentic();
            envDocSub.Autentic.xCNPJ = this.ParametroSistema.AutenticacaoUsuarioVBLOG;
            envDocSub.Autentic.xToken = this.ParametroSistema.AutenticacaoTokenVBLOG;

            envDocSub.Control = new Repositorio.Entidades.BrabeVio.VBLOG.Control();
            envDocSub.Control.tpRet = 1;
            if (bCancelado)
            {
                using (var repogerenciamentoservico_parametro = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                {
                    // If Find returns null, valorparametro throws, and the exception reaches the
                    // caller; in the cancellation flow it is logged by the outer catch.
                    var ultimaNSUImportadaVBLog_CTeCancelado = repogerenciamentoservico_parametro.Find(5, "UltimaNSUImportadaVBLOG_CTeCancelado");
                    if (string.IsNullOrEmpty(ultimaNSUImportadaVBLog_CTeCancelado.valorparametro))
                    {
                        envDocSub.Control.NSU = "0";
                    }
                    else
                    {
                        envDocSub.Control.NSU = ultimaNSUImportadaVBLog_CTeCancelado.valorparametro;
                    }
                }
            }
            else
            {
                using (var repogerenciamentoservico_parametro = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                {
                    var ultimaNSUImportadaVBLog = repogerenciamentoservico_parametro.Find(5, "UltimaNSUImportadaVBLOG");
                    if (string.IsNullOrEmpty(ultimaNSUImportadaVBLog.valorparametro))
                    {
                        envDocSub.Control.NSU = "0";
                    }
                    else
                    {
                        envDocSub.Control.NSU = ultimaNSUImportadaVBLog.valorparametro;
                    }
                }
            }

            // Three passes over the serialized InnerXml. The first removes the xsi and xsd
            // namespace declarations, the second removes the start of the XML declaration, and the
            // third removes its "utf-8" ending. The declaration is removed only when its encoding
            // text is exactly lowercase utf-8.
            string sxmlRequest = Regex.Replace(Regex.Replace(Regex.Replace(envDocSub.Serialize().InnerXml, "(xmlns:xsi|xmlns:xsd)=\"http://www.w3.org/2001/(XMLSchema-instance|XMLSchema)\"", ""), "<\\?xml version=\"1.0\" encoding=", ""), "\"utf-8\"\\?>", "");
            return sxmlRequest;
        }

        /// <summary>
        /// Gera requisição para download do xml da NFe de complemento pelo CTe para VBLOG
        /// </summary>
        private string GerarRequisicaoEnvDocSubNFe(string pChaveAcessoNFe)
        {
            // Builds the same envelope and credentials as GerarRequisicaoEnvDocSub. The difference
            // is a ControlNFe block with tpRet 0 and the NFe access key instead of an NSU, and
            // this method reads nothing from the database.
            Repositorio.Entidades.BrabeVio.VBLOG.envDocSubNFe envDocSubNFe = new Repositorio.Entidades.BrabeVio.VBLOG.envDocSubNFe();
            envDocSubNFe.versao = "1.00";
            envDocSubNFe.Autentic = new Repositorio.Entidades.BrabeVio.VBLOG.Autentic();
            envDocSubNFe.Autentic.xCNPJ = this.ParametroSistema.AutenticacaoUsuarioVBLOG;
            envDocSubNFe.Autentic.xToken = this.ParametroSistema.AutenticacaoTokenVBLOG;

            envDocSubNFe.Control = new Repositorio.Entidades.BrabeVio.VBLOG.ControlNFe();
            envDocSubNFe.Control.tpRet = 0;
            envDocSubNFe.Control.chaveNFe = pChaveAcessoNFe;
            // The same three-pass cleanup is applied, so the request is sent without namespace
            // declarations or an XML declaration.
            string sxmlRequest = Regex.Replace(Regex.Replace(Regex.Replace(envDocSubNFe.Serialize().InnerXml, "(xmlns:xsi|xmlns:xsd)=\"http://www.w3.org/2001/(XMLSchema-instance|XMLSchema)\"", ""), "<\\?xml version=\"1.0\" encoding=", ""), "\"utf-8\"\\?>", "");
            return sxmlRequest;
        }
        #endregion Métodos
    }
}

/*
 * Runs two polling integrations on background threads. The medicine and safety loop opens a fresh
 * Transacao on each pass and selects pending records: situacaoenvio 1, included within the last
 * five days. For each one it builds a Resultados_3 request, calls the Senior web service, and
 * writes the outcome and the serialized request and response back onto the record. The VBLOG loop
 * runs its processing steps in a fixed order inside one transaction per pass. The first step
 * fetches CTe documents, imports each returned XML, creates one tracking row per access key and
 * advances the stored NSU watermark. Both loops stop when bNonStop is cleared or their enabling
 * parameter is off, and they sleep between passes.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.BrabeVio;
using Repositorio.Entidades.BrabeVio.ConheceCargas;
using Repositorio.Entidades.BrabeVio.VBLOG;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.WS.ConheceCargas;
using Repositorio.Services.WS.SistemaMedSegSenior.ResultadoExame;
using Repositorio.Services.XML.Cadastro;
using Repositorio.Services.XML.CTe.v2_00;
using Repositorio.Services.XML.NFe.v3_10;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        #region integração medicina e segurança do trabalho senior

        /// <summary>
        /// Background loop for the medicine and safety integration. Each pass builds its own
        /// Transacao and LogIncluir, so no context or log state carries over from one pass to the
        /// next.
        /// </summary>
        private void ThreadIntegracaoMedSegSenior(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            try
            {
                // bNonStop is checked before each pass and again before sleeping. Clearing it ends
                // the thread after the current pass without waiting out the sleep interval.
                while (bNonStop)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        // The log is bound to the same context as the transaction, so log entries
                        // written during the pass use that context.
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());

                        // Registers the log's GravaLog as the transaction's log procedure before
                        // any processing runs in this transaction.
                        transacao.SetProcedureLog(plog.GravaLog);

                        this.ProcessarIntegracaoSistemaMedicinaSegurancaSenior(transacao, plog);
                    }

                    // The flag is checked only after a pass, so one full pass runs even when the
                    // integration is already disabled at thread start.
                    if (!ParametroSistema.HabilitarIntegracaoMedicinaSegurancaSenior)
                        break;

                    if (bNonStop)
                        Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoMedicinaSegurancaSenior));
                }
            }
            catch (Exception ex)
            {
                // This catch sits outside the while loop, so any exception that reaches it ends
                // the thread. It writes to the Windows event log because plog only exists inside
                // the using block.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Public entry point that takes an existing transaction. It returns after a warning, with
        /// nothing sent, when the URL or the credentials are missing.
        /// </summary>
        public void ProcessarIntegracaoSistemaMedicinaSegurancaSenior(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Only the exact value "producao" selects the production URL. Any other value,
                // including null or a different letter case, selects the homologation URL.
                string strUrlProcedimento = ParametroSistema.AmbienteIntegracaoWSSenior == "producao" ? ParametroSistema.UrlProducaoWSResultadoExamesSincrono : ParametroSistema.UrlHomologacaoWSResultadoExamesSincrono;

                if (String.IsNullOrEmpty(strUrlProcedimento))
                {
                    string strDescricaoLog = String.Format("Para efetuar a integração com o Sistema de Medicina e Segurança Senior é necessário informar a url do webservice.");
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoSistemaMedicinaSegurancaSenior", strDescricaoLog);
                    return;
                }

                if (String.IsNullOrEmpty(ParametroSistema.UsuarioIntegracaoMedicinaSegurancaSenior) || String.IsNullOrEmpty(ParametroSistema.SenhaIntegracaoMedicinaSegurancaSenior))
                {
                    string strDescricaoLog = String.Format("Para efetuar a integração com o Sistema de Medicina e Segurança Senior é necessário informar o usuário e senha de autenticação.");
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoSistemaMedicinaSegurancaSenior", strDescricaoLog);
                    return;
                }

                using (integracaomotoristamedsegseniorRepositorio repIntegMotMedSegSenior = new integracaomotoristamedsegseniorRepositorio(pTransacao.getContext()))
                {
                    // Records included more than five days before now are never picked up. For
                    // example, a record with situacaoenvio 1 whose dtinc is five days and one hour
                    // old is left behind for good.
                    DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-5);
                    // Records moved to situacaoenvio 2 or 3 are not selected again. The list is
                    // materialized before any sending starts.
                    List<integracaomotoristamedsegsenior> lstIntegMotMedSegSenior = repIntegMotMedSegSenior.Get(x => x.situacaoenvio == 1 && x.dtinc >= dtInclusaoFiltro).ToList();

                    foreach (integracaomotoristamedsegsenior integMotMedSegSenior in lstIntegMotMedSegSenior)
                    {
                        // Each record is sent on its own. EnviarChecagemSistemaMedSegSenior
                        // catches its own exceptions, so one failing record does not stop the
                        // rest.
                        this.EnviarChecagemSistemaMedSegSenior(integMotMedSegSenior, strUrlProcedimento, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures in reading the parameters or querying the repository, which
                // abandons the whole pass.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoSistemaMedicinaSegurancaSenior", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the request, calls the web service and hands a non-null response to
        /// ProcessarRetornoWSSenior. Any failure before that point leaves the record unchanged at
        /// situacaoenvio 1, so it is retried on later passes while it stays inside the five-day
        /// window.
        /// </summary>
        private void EnviarChecagemSistemaMedSegSenior(integracaomotoristamedsegsenior pIntegMotMedSegSenior, string pUrlWebService, Transacao pTransacao, LogIncluir plog)
        {
            resultadosExamesResultados3Out retornoEnvio = null;
            try
            {
                using (g5seniorservices wsSenior = new g5seniorservices())
                {
                    // The request is built before the call. A missing driver record or an
                    // unsupported check type throws here and is logged by the outer catch, with
                    // nothing sent.
                    resultadosExamesResultados3In envioWS = this.GerarXmlEnvioResultadoExame(pIntegMotMedSegSenior, pTransacao, plog);

                    // Envia resultado do exame de acordo com contrato WSDL
                    try
                    {
                        wsSenior.Url = pUrlWebService;
                        // The service endpoint is overridden with the configured URL before the
                        // call. The credentials come from the same parameters that were validated
                        // by the caller.
                        retornoEnvio = wsSenior.Resultados_3(ParametroSistema.UsuarioIntegracaoMedicinaSegurancaSenior, ParametroSistema.SenhaIntegracaoMedicinaSegurancaSenior, 0, envioWS);
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarChecagemSistemaMedSegSenior.wsSenior", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        // Returns without touching the record, so the send is attempted again on
                        // the next pass.
                        return;
                    }

                    // Processa retorno obtido do serviço web da Senior
                    if (retornoEnvio != null)
                        this.ProcessarRetornoWSSenior(pIntegMotMedSegSenior, envioWS, retornoEnvio, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                // Logs failures from building the request or from processing the response.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".EnviarChecagemSistemaMedSegSenior", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Builds the request mostly from fixed values. Only the date, the person code and the exam
        /// code depend on the record. Dates use dd/MM/yyyy with pt-BR culture, so day 5 of month 3
        /// becomes "05/03/" followed by the four-digit year.
        /// </summary>
        private resultadosExamesResultados3In GerarXmlEnvioResultadoExame(integracaomotoristamedsegsenior pIntegMotMedSegSenior, Transacao pTransacao, LogIncluir plog)
        {
            resultadosExamesResultados3In retorno = new resultadosExamesResultados3In();
            CultureInfo culture = new CultureInfo("pt-BR");

            retorno.numEmp = 1;
            retorno.numEmpSpecified = true;
            retorno.datRes = pIntegMotMedSegSenior.dtliberacao.ToString("dd/MM/yyyy", culture);

            using (cadastroRepositorio repCad = new cadastroRepositorio(pTransacao.getContext()))
            {
                // The driver is looked up by cnpjcpfcodigo, and a missing record aborts the
                // request with an exception naming that value.
                cadastro cadRecurso = repCad.Find(pIntegMotMedSegSenior.cnpjcpfcodigo);
                if (cadRecurso == null)
                {
                    throw new Exception(String.Format("Não foi encontrado cadastro do motorista de cpf: {0}.", pIntegMotMedSegSenior.cnpjcpfcodigo));
                }

                // codigointegracao is preferred. codigosistemaexterno is used only when
                // codigointegracao is null or empty, not when it holds text that fails to convert.
                if (!String.IsNullOrEmpty(cadRecurso.codigointegracao))
                {
                    try
                    {
                        // A non-numeric or overflowing value is swallowed by the empty catch, and
                        // codFic keeps whatever value it already had.
                        retorno.codFic = Convert.ToInt32(cadRecurso.codigointegracao.Trim());
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        // If codigosistemaexterno is null, Trim throws and the empty catch
                        // swallows it the same way, so codFic stays unset.
                        retorno.codFic = Convert.ToInt32(cadRecurso.codigosistemaexterno.Trim());
                    }
                    catch { }
                }

                // Set after both branches, so the field is flagged as specified even when neither
                // conversion succeeded.
                retorno.codFicSpecified = true;
            }

            retorno.oriExa = 1;
            retorno.oriExaSpecified = true;

            // Maps the check type to the exam code: Admissional gives 2, Periodico gives 3,
            // MudancaRisco gives 4 and Demissional gives 5. Any other value throws, so records of
            // that type are never sent.
            switch (pIntegMotMedSegSenior.tipochecagem)
            {
                case (int)TipoChecagemMedicinaSeguranca.Admissional:
                    retorno.codExa = 2;
                    break;
                case (int)TipoChecagemMedicinaSeguranca.Periodico:
                    retorno.codExa = 3;
                    break;
                case (int)TipoChecagemMedicinaSeguranca.Demissional:
                    retorno.codExa = 5;
                    break;
                case (int)TipoChecagemMedicinaSeguranca.MudancaRisco:
                    retorno.codExa = 4;
                    break;
                default:
                    throw new Exception(String.Format("Tipo de checagem {0} não homologada.", pIntegMotMedSegSenior.tipochecagem));
            }

            retorno.codExaSpecified = true;
            retorno.codAte = 5;
            retorno.codAteSpecified = true;
            // datSol uses the same release date as datRes, so both fields carry the same day.
            retorno.datSol = pIntegMotMedSegSenior.dtliberacao.ToString("dd/MM/yyyy", culture);
            retorno.codOem = 9999;
            retorno.codOemSpecified = true;
            retorno.tipOpe = "I";
            retorno.sitExa = "R";
            retorno.tipExa = "R";
            retorno.codPar = 1;
            retorno.codParSpecified = true;
            retorno.norAlt = "N";

            return retorno;
        }

        /// <summary>
        /// Records the outcome on the stored row. Serialization and the database update are wrapped
        /// separately, so a serialization failure still lets the status and message be saved.
        /// </summary>
        private void ProcessarRetornoWSSenior(integracaomotoristamedsegsenior pIntegMotMedSegSenior, resultadosExamesResultados3In pEnvioWS, resultadosExamesResultados3Out pRetornoWS, Transacao pTransacao, LogIncluir plog)
        {
            string strEnvioWSserialized = null;

            string StrRetornoWSserialized = null;


            // If serialization fails, the error is logged and the XML columns are written as null.
            try
            {
                strEnvioWSserialized = Serializacao.Serialize(pEnvioWS).OuterXml;
                StrRetornoWSserialized = Serializacao.Serialize(pRetornoWS).OuterXml;
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoWSSenior.Serialize", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }

            try
            {
                using (integracaomotoristamedsegseniorRepositorio repIntegMotMedSegSenior = new integracaomotoristamedsegseniorRepositorio(pTransacao.getContext()))
                {
                    integracaomotoristamedsegsenior integMotMedSegSenior = new integracaomotoristamedsegsenior();

                    // The row is re-read by id through this repository so the update goes through
                    // its context. If the row is missing, the assignments below throw and the
                    // outer catch logs the error.
                    integMotMedSegSenior = repIntegMotMedSegSenior.Find(pIntegMotMedSegSenior.id);
                    // A response counts as success when erroExecucao is null, empty, or "OK" in
                    // any letter case; success moves the row to situacaoenvio 2.
                    if (String.IsNullOrEmpty(pRetornoWS.erroExecucao) || pRetornoWS?.erroExecucao.ToUpper() == "OK")
                    {
                        integMotMedSegSenior.situacaoenvio = 2;
                    }
                    else
                    {
                        // On an error response the row moves to 3 only when codFic has a value.
                        // Otherwise it stays at 1 and is sent again on the next pass, even though
                        // its message and XML columns are overwritten now.
                        if (pEnvioWS.codFic != null)
                        {
                            integMotMedSegSenior.situacaoenvio = 3;
                        }
                    }
                  

                    integMotMedSegSenior.mensagemretorno = pRetornoWS.erroExecucao;
                    integMotMedSegSenior.dtenvio = DateTime.Now;
                    integMotMedSegSenior.dtalt = DateTime.Now;
                    integMotMedSegSenior.xmlenvio = strEnvioWSserialized;
                    integMotMedSegSenior.xmlretorno = StrRetornoWSserialized;

                    // Only these six columns are updated, and SaveAll persists them.
                    repIntegMotMedSegSenior.Atualizar(integMotMedSegSenior, "situacaoenvio", "mensagemretorno", "dtenvio", "dtalt", "xmlenvio", "xmlretorno");
                    repIntegMotMedSegSenior.SaveAll();
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoWSSenior", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
        #endregion

        #region integração v-blog



        /// <summary>
        /// Background loop for VBLOG. On each pass the four steps run in order inside one
        /// transaction. An exception that escapes a step skips the remaining steps for that pass
        /// and is logged through plog.
        /// </summary>
        private void ThreadIntegracaoVBLOG(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            try
            {
                while (bNonStop)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());

                        transacao.SetProcedureLog(plog.GravaLog);

                        try
                        {
                            ProcessarIntegracaoVBLOG(transacao, plog);

                            ProcessarIntegracaoVBLOG_CTeCancelado(transacao, plog);

                            ProcessarIntegracaoVBLOG_DownloadNFe(transacao, plog);

                            ProcessarIntegracaoVBLOG_UploadCTe(transacao, plog);


                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ThreadIntegracaoVBLOG", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }

                    // As in the Senior loop, the flag is read only after a pass, so disabling
                    // VBLOG takes effect from the next iteration.
                    if (!ParametroSistema.HabilitarIntegracaoVBLOG)
                        break;

                    if (bNonStop)
                        Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoVBLOG));
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Requests CTe documents from VBLOG and imports each one returned. Every call is recorded
        /// through GravarRetornoVblog.
        /// </summary>
        public void ProcessarIntegracaoVBLOG(Transacao pTransacao, LogIncluir plog)
        {
            // Same environment rule as the Senior integration: only the exact value "producao"
            // selects the production endpoint.
            string strEndpointWebApi = ParametroSistema.AmbienteIntegracaoVBLOG == "producao" ? ParametroSistema.UrlProducaoWSCTeAutorizadoVBLOG : ParametroSistema.UrlHomologWSCTeAutorizadoVBLOG;

            try
            {
                // Both the token and the user are required. Without either, a warning is logged
                // and nothing is requested.
                if (String.IsNullOrEmpty(ParametroSistema.AutenticacaoTokenVBLOG) || String.IsNullOrEmpty(ParametroSistema.AutenticacaoUsuarioVBLOG))
                {
                    string strDescricaoLog = String.Format("Para efetuar a integração com a VBLOG é necessário informar o usuário e token de autenticação.");
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG", strDescricaoLog);
                    return;
                }

                var jsonRequisicao = GerarRequisicaoEnvDocSub(pTransacao, plog, false);

                RetornoWebApiVBLOG retornoWebApiVBLOG = ConsumirWebApiVBLOG(strEndpointWebApi, jsonRequisicao, plog);

                // The raw response is stored before the error flag is checked, so failed calls are
                // recorded too, under the EnvioDocumentoSubcontratacao message type.
                GravarRetornoVblog(pTransacao, plog, (int)TipoMensagemVblog.EnvioDocumentoSubcontratacao, jsonRequisicao, retornoWebApiVBLOG.xmlRetorno);

                if (!retornoWebApiVBLOG.erro)
                {
                    var retorno = retDocSub.Deserialize(retornoWebApiVBLOG.xmlRetorno);

                    if (retorno != null && retorno.Control != null)
                    {
                        // Documents are processed only for return code "001". Any other code is
                        // logged as a warning with its code and description.
                        if (retorno.Control.Cod == "001")
                        {
                            foreach (var seg in retorno.gZip.Seg)
                            {
                                foreach (var grupoDoc in seg.grupoDoc)
                                {
                                    try
                                    {
                                        // Rewrites the namespace of older payloads to the
                                        // portalfiscal CTe namespace by text replacement and
                                        // reloads the node, so the import below reads one
                                        // namespace.
                                        if (grupoDoc.xXMLCTe != null) //v-blog com especificação antiga
                                        {
                                            string xmlCTeOld = grupoDoc.xXMLCTe.InnerXml.Replace("http://www.controleembarque.com.br", "http://www.portalfiscal.inf.br/cte");
                                            grupoDoc.xXMLCTe.LoadXml(xmlCTeOld);
                                        }

                                        // Imports the XML for the group, company and branch set in
                                        // the parameters, with status Aguardando_Importacao, and
                                        // passes along the insurer data and the averbação
                                        // protocol. It returns the access key used below.
                                        string chaveAcesso = IncluirXmlDocumentoEletronico(pTransacao, plog, ParametroSistema.GrupoImportacaoXmlVBLOG, ParametroSistema.EmpresaImportacaoXmlVBLOG, ParametroSistema.FilialImportacaoXmlVBLOG, grupoDoc.xXMLCTe, grupoDoc.NSU, (int)DocumentoRecebido.StatusDocumento.Aguardando_Importacao, seg.xSeg, seg.CNPJSeg, seg.nApol, grupoDoc.ProtAver);

                                        // An empty access key means no tracking row is created for
                                        // this document.
                                        if (!String.IsNullOrEmpty(chaveAcesso))
                                        {
                                            using (xmlintegracaovblogRepositorio repXmlIntegracaoVBLOG = new xmlintegracaovblogRepositorio(pTransacao.getContext()))
                                            {
                                                // Keeps at most one tracking row per access key. A
                                                // document returned again by a later request does
                                                // not add a duplicate row.
                                                var XmlIntegracaoVBLOG = repXmlIntegracaoVBLOG.Get(x => x.chaveacessocte == chaveAcesso).FirstOrDefault();

                                                if (XmlIntegracaoVBLOG == null)
                                                {
                                                    xmlintegracaovblog novoXmlIntegracao = new xmlintegracaovblog();
                                                    novoXmlIntegracao.chaveacessocte = chaveAcesso;
                                                    novoXmlIntegracao.downloadxmlnfe = (int)StatusDownloadXmlIntegracaoVBLOG.Nao_Realizado;
                                                    novoXmlIntegracao.enviarctesubcontratacao = (int)StatusUploadXmlIntegracaoVBLOG.Aguardando_Envio;
                                                    novoXmlIntegracao.dtinc = DateTime.Now;

                                                    repXmlIntegracaoVBLOG.Adicionar(novoXmlIntegracao);
                                                    repXmlIntegracaoVBLOG.SaveAll();
                                                }
                                            }
                                        }

                                        // Advances the stored NSU watermark. Documents without an
                                        // NSU leave it unchanged.
                                        if (!String.IsNullOrEmpty(grupoDoc.NSU))
                                        {
                                            using (gerenciamentoservico_parametroRepositorio repParametro = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                                            {
                                                try
                                                {
                                                    // A missing parameter row or a non-numeric stored
                                                    // value throws here. The inner catch logs the error
                                                    // and the import of this document still stands.
                                                    var parametro = repParametro.Find((int)enuCodigoServico.IDEEService, "UltimaNSUImportadaVBLOG");

                                                    long nSU = Convert.ToInt64(grupoDoc.NSU);
                                                    long nUltimoNSU = Convert.ToInt64(parametro.valorparametro);

                                                    // The watermark only moves forward. With a stored
                                                    // value of 120, a document with NSU 118 changes
                                                    // nothing, while NSU 125 stores "125" and updates
                                                    // the in-memory value.
                                                    if (nSU > nUltimoNSU)
                                                    {
                                                        parametro.valorparametro = grupoDoc.NSU;
                                                        repParametro.Atualizar(parametro, "valorparametro");
                                                        repParametro.SaveAll();

                                                        //Atualiza a variável global para obrigar a atualizar o filtro de consulta na VBLOG
                                                        ParametroSistema.UltimaNSUImportadaVBLOG = grupoDoc.NSU.ToString();
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The CTe text and the NSU go into the log entry, so
                                                    // the document whose watermark update failed can be
                                                    // identified.
                                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG", null, grupoDoc.xXMLCTe?.InnerText, null, null, null, null, null, null, null, null, grupoDoc.NSU, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG", null, grupoDoc.xXMLCTe?.InnerText, null, null, null, null, null, null, null, null, grupoDoc.NSU, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                                        // The break leaves only the loop over this segment's
                                        // documents. The remaining documents in the segment are
                                        // skipped for this pass, and later segments are still
                                        // processed.
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            string strDescricaoLog = String.Format("Código retorno webservice upload CTe: {0}; Mensagem: {1}", retorno.Control.Cod, retorno.Control.xDesc);
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG", strDescricaoLog);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures in building the request, calling the API, storing the response
                // or deserializing it, and ends this step for the current pass.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoIntegracaoVBLOG", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        #endregion
    }
}

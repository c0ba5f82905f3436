/*
 * Fetches transport documents (CT-e) issued for a shipper CNPJ on a given date from a remote SOAP
 * document service and imports the XML they contain. The main method drives the service in four
 * stages: submit a query, poll until the query is accepted, poll for the query's result, then
 * download each compressed file that the result lists. The session id stored on the integration
 * record is shared state: when the service answers 525, BuscarIDSessao authenticates again and
 * persists a new id, and the caller keeps using it. ImportarArquivo_CTe turns each downloaded
 * Base64 zip into a temporary folder, unzips it, and hands every XML file to
 * IncluirXmlDocumentoEletronico. Waits between polls block the calling thread, and failures are
 * logged and not thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Runs one full query-and-download cycle for a shipper CNPJ and a query date, given as a
        /// string and passed to the service unchanged. Every exit on failure is a logged return,
        /// not an exception, so callers cannot tell success from failure through the return value.
        /// The codes it checks are 525 (session must be renewed), 12 (still processing), 11 (query
        /// accepted), 13 (result available) and 14 (download succeeded). The integration record is
        /// updated in memory when a new session is obtained.
        /// </summary>
        private void ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe(string pCnpjEmbarcador, string pDtConsulta, Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, Entidades.Repositorios.filial pFilial, DAL.Contexto.Transacao pTransacao, Services.Maintenance.LogIncluir plog)
        {
            // This try covers the whole cycle, including BuscarIDSessao and ImportarArquivo_CTe,
            // so an exception at any stage ends up in the single catch at the bottom and skips all
            // remaining files.
            try
            {
                // The client is disposed when the using block ends, after every file has been
                // processed, so one connection object serves the query, the polling and all
                // downloads.
                using (WS.Unidocs.ConsultaDownloadCTe.WsConsultaDownloadCTe WsDownLoadCTe = new WS.Unidocs.ConsultaDownloadCTe.WsConsultaDownloadCTe())
                {
                    // The endpoint and timeout come from instance configuration rather than from
                    // the proxy defaults, so the same code can target whichever address the system
                    // parameters hold.
                    WsDownLoadCTe.Url = this.cUrlWebServiceConsultaDownloadCTe;
                    WsDownLoadCTe.Timeout = this.ParametroSistema.TimeOutClientWebService;

                    // The format string has five placeholders and six arguments; the sixth
                    // argument is ignored by string.Format, so only one copy of the attach flag
                    // appears in the text.
                    string strLog = string.Format("Tentativa 1, consumindo método 'consultaDocumento', idsesscaohbsis: {0}, cnpjembarcador: {1}, dtconsulta: {2}, somentedocumentonaoconsultado: {3}, anexarNfe: {4}.", pIntegxmlemitxml.idsessao,
                                                                                                                                                                                                        pCnpjEmbarcador,
                                                                                                                                                                                                        pDtConsulta,
                                                                                                                                                                                                        pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                                                                                                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                                                                                                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe);
                    // Debug entry tagged with the record's group, company, branch and id, so all
                    // log lines for one integration record can be correlated.
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null,
                                                                                                                                                                                                                  null, null, null, null, null, pIntegxmlemitxml.id);

                    // First query attempt with the stored session id. The integer flag
                    // somentedocumentonaoconsultadohbsis is turned into a bool: only the value 1
                    // becomes true, and 0, 2 or any other value becomes false. The same system
                    // parameter, CTeDownLoadXML_AnexarNFe, fills both of the last two arguments.
                    WS.Unidocs.ConsultaDownloadCTe.respostaConsultaDocumento resulConsulta = WsDownLoadCTe.consultaDocumento(pIntegxmlemitxml.idsessao,
                                                                                                                              pCnpjEmbarcador,
                                                                                                                              pDtConsulta,
                                                                                                                              pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                                                                              this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                                                                              this.ParametroSistema.CTeDownLoadXML_AnexarNFe);

                    // Code 525 makes the method renew the session and try the query exactly once
                    // more. If the second answer is 525 again, it is neither 12 nor 11, so it
                    // falls through to the error log and return below.
                    if (resulConsulta.codigo == 525)
                    {
                        //--> Busca IDSessao

                        if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao = BuscarIDSessao(pFilial, pIntegxmlemitxml, pTransacao, plog)))
                        {
                            // BuscarIDSessao's result is stored in pIntegxmlemitxml.idsessao
                            // before the empty check, so the in-memory record already has the new
                            // or the cleared id. A null or empty id means authentication failed or
                            // returned nothing, and the cycle stops here without further logging
                            // in this method.
                            return;
                        }

                        // The log text still says attempt 1 because this call replaces the first
                        // attempt, now made with the renewed session id.
                        strLog = string.Format("Tentativa 1, consumindo método 'consultaDocumento', idsesscaohbsis: {0}, cnpjembarcador: {1}, dtconsulta: {2}, somentedocumentonaoconsultado: {3}, anexarNfe: {4}.", pIntegxmlemitxml.idsessao,
                                                                                                                                                                                                                pCnpjEmbarcador,
                                                                                                                                                                                                                pDtConsulta,
                                                                                                                                                                                                                pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                                                                                                                                                                this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                                                                                                                                                                this.ParametroSistema.CTeDownLoadXML_AnexarNFe);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null,
                                                                                                                                                                   pIntegxmlemitxml.grupo,
                                                                                                                                                                   pIntegxmlemitxml.empresa,
                                                                                                                                                                   pIntegxmlemitxml.filial,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   pIntegxmlemitxml.id);

                        // The retry reuses the same query arguments, and the only change is the
                        // session id just obtained. Its result feeds the same polling and checks
                        // as an answer to the first call would.
                        resulConsulta = WsDownLoadCTe.consultaDocumento(pIntegxmlemitxml.idsessao,
                                                                        pCnpjEmbarcador,
                                                                        pDtConsulta,
                                                                        pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe);
                    }

                    // The wait is built as hours, minutes, seconds from a whole number of seconds.
                    // For example 30 gives 30 seconds, and 90 normalizes to 1 minute 30 seconds.
                    // The same interval is reused by both polling loops below.
                    TimeSpan TimeTentativaNovaResulConsulta = new TimeSpan(0, 0, this.ParametroSistema.TempoNovaTentativaRetornoConsulta);

                    // Code 12 means the query is not ready, so the same query is sent again after
                    // each wait. An answer of 11 or any other code on the first or the renewed
                    // attempt skips this loop entirely.
                    if (resulConsulta.codigo == 12)
                    {
                        // QtdTentativaRetornoConsulta caps the number of extra calls. With 3 extra
                        // calls and a 10-second interval, at most three more requests are made,
                        // numbered 2, 3 and 4 in the log, after about 30 seconds of waiting in
                        // total. A value of 0 or less means no extra call, and a 12 is then
                        // treated as an error below.
                        for (int qtdtent = 0; qtdtent < this.ParametroSistema.QtdTentativaRetornoConsulta; qtdtent++)
                        {
                            // Thread.Sleep blocks the current thread for the whole interval, and
                            // the wait comes before every extra call, including the first one.
                            System.Threading.Thread.Sleep(TimeTentativaNovaResulConsulta);

                            // qtdtent + 2 numbers the log entries so that the first extra call
                            // reads as attempt 2, continuing after the original call.
                            strLog = string.Format("Tentativa {0}, consumindo método 'consultaDocumento', idsesscaohbsis: {1}, cnpjembarcador: {2}, dtconsulta: {3}, somentedocumentonaoconsultado: {4}, anexarNfe: {5}.", (qtdtent + 2), pIntegxmlemitxml.idsessao,
                                                                                                                                                                                                                        pCnpjEmbarcador,
                                                                                                                                                                                                                        pDtConsulta,
                                                                                                                                                                                                                        pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                                                                                                                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                                                                                                                                                                        this.ParametroSistema.CTeDownLoadXML_AnexarNFe);

                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null,
                                                                                                                                                                       pIntegxmlemitxml.grupo,
                                                                                                                                                                       pIntegxmlemitxml.empresa,
                                                                                                                                                                       pIntegxmlemitxml.filial,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       pIntegxmlemitxml.id);

                            // Each extra call replaces resulConsulta, so the checks after the loop
                            // always see the last answer received.
                            resulConsulta = WsDownLoadCTe.consultaDocumento(pIntegxmlemitxml.idsessao,
                                                                            pCnpjEmbarcador,
                                                                            pDtConsulta,
                                                                            pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1,
                                                                            this.ParametroSistema.CTeDownLoadXML_AnexarNFe,
                                                                            this.ParametroSistema.CTeDownLoadXML_AnexarNFe);

                            // The loop ends as soon as the answer is anything other than 12; the
                            // explicit test for 11 is already covered by that condition. If every
                            // extra call still returns 12, the loop runs out and the 12 is
                            // reported as an error below.
                            if (resulConsulta.codigo == 11 || resulConsulta.codigo != 12)
                            {
                                break;
                            }
                            
                        }
                    }

                    // Only 11 counts as an accepted query. Codes 12 (polling exhausted), 525
                    // (renewal did not help) and any unexpected code are all logged at Error level
                    // with the service message, and the method returns.
                    if (resulConsulta.codigo != 11)
                    {
                        // The service's own code and message go into the text so the log shows why
                        // the query was rejected.
                        strLog = string.Format("Ocorreu um erro ao efetuar a consulta, Erro: {0}, Mensagem: {1}.", resulConsulta.codigo, resulConsulta.mensagem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null,
                                                                                                                                                                  pIntegxmlemitxml.grupo,
                                                                                                                                                                  pIntegxmlemitxml.empresa,
                                                                                                                                                                  pIntegxmlemitxml.filial,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  pIntegxmlemitxml.id);
                        // Returning here skips the result and download stages, and nothing is
                        // written to the integration record.
                        return;
                    }

                    // From here on the request code returned with the accepted query identifies
                    // the work; the session id must still be the one that made that query.
                    strLog = string.Format("Tentativa 1, consumindo método 'obterResultadoConsulta', idsesscaohbsis: {0}, codigoRequisicaoConsulta: {1}.",
                                                                                                              pIntegxmlemitxml.idsessao,
                                                                                                              resulConsulta.codigoRequisicaoConsulta);
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                               pIntegxmlemitxml.empresa,
                                                                                                                                                               pIntegxmlemitxml.filial,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               pIntegxmlemitxml.id);
                    // First request for the query result, made once with no wait. Its code and
                    // status decide whether the second polling loop runs.
                    WS.Unidocs.ConsultaDownloadCTe.respostaResultadoConsulta resulResultCsulta = WsDownLoadCTe.obterResultadoConsulta(pIntegxmlemitxml.idsessao, resulConsulta.codigoRequisicaoConsulta);

                    // Polling runs when the result is still being prepared: code 12, or code 13
                    // with status Primeiro or Intermediario, which both mean the processing has
                    // not reached a final state. Any other answer goes straight to the checks
                    // after the loop.
                    if (resulResultCsulta.codigo == 12 || (resulResultCsulta.codigo == 13 && (resulResultCsulta.statusRequisicaoConsulta == (int)Enumeradores.enuAEStatusRequisicaoConsulta.Primeiro ||
                                                                                              resulResultCsulta.statusRequisicaoConsulta == (int)Enumeradores.enuAEStatusRequisicaoConsulta.Intermediario)))
                    {
                        // Same cap and interval as the first loop. Example: with 3 extra calls and
                        // a 10-second interval, a result still at Intermediario after about 30
                        // seconds is then reported as not finished.
                        for (int qtdtent = 0; qtdtent < this.ParametroSistema.QtdTentativaRetornoConsulta; qtdtent++)
                        {
                            // The wait comes before every request, so a result that becomes ready
                            // just after a call is picked up only on the next call.
                            System.Threading.Thread.Sleep(TimeTentativaNovaResulConsulta);

                            // The request code is read from resulConsulta because the result
                            // objects do not carry it, and it stays the same for every poll.
                            strLog = string.Format("Tentativa {0}, consumindo método 'obterResultadoConsulta', idsesscaohbsis: {1}, codigoRequisicaoConsulta: {2}.", (qtdtent + 2), pIntegxmlemitxml.idsessao,
                                                                                                                                                                      resulConsulta.codigoRequisicaoConsulta);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                       pIntegxmlemitxml.empresa,
                                                                                                                                                                       pIntegxmlemitxml.filial,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       null,
                                                                                                                                                                       pIntegxmlemitxml.id);
                            // Each poll overwrites resulResultCsulta, so the checks after the loop
                            // see only the last answer.
                            resulResultCsulta = WsDownLoadCTe.obterResultadoConsulta(pIntegxmlemitxml.idsessao, resulConsulta.codigoRequisicaoConsulta);

                            // The only early exit is code 13 with a status other than Primeiro or
                            // Intermediario. Code 12, or any other code, keeps polling until the
                            // retry count runs out.
                            if (resulResultCsulta.codigo == 13 && (resulResultCsulta.statusRequisicaoConsulta != (int)Enumeradores.enuAEStatusRequisicaoConsulta.Primeiro &&
                                                                   resulResultCsulta.statusRequisicaoConsulta != (int)Enumeradores.enuAEStatusRequisicaoConsulta.Intermediario))
                            {
                                break;
                            }
                        }
                    }

                    // Only code 13 carries a usable result. Anything else, such as 12 after
                    // polling is exhausted, is logged as an error and ends the cycle.
                    if (resulResultCsulta.codigo != 13)
                    {
                        // The text uses the result call's own code and message, not the ones from
                        // the earlier query.
                        strLog = string.Format("Ocorreu um erro ao efetuar a consulta, Erro: {0}, Mensagem: {1}.", resulResultCsulta.codigo, resulResultCsulta.mensagem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null,
                                                                                                                                                                  pIntegxmlemitxml.grupo,
                                                                                                                                                                  pIntegxmlemitxml.empresa,
                                                                                                                                                                  pIntegxmlemitxml.filial,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  pIntegxmlemitxml.id);
                        // Nothing has been downloaded yet, so returning here leaves no temporary
                        // files behind.
                        return;
                    }

                    // Code 13 is already guaranteed here, so only the status is checked. Three
                    // statuses count as finished: Finalizado_Sucesso, Finalizado_Falha and
                    // Finalizado_Parcial. A finished-with-failure result still moves on to the
                    // download stage, so any files it lists are imported.
                    if (resulResultCsulta.codigo == 13 && (resulResultCsulta.statusRequisicaoConsulta != (int)Enumeradores.enuAEStatusRequisicaoConsulta.Finalizado_Sucesso &&
                                                           resulResultCsulta.statusRequisicaoConsulta != (int)Enumeradores.enuAEStatusRequisicaoConsulta.Finalizado_Falha &&
                                                           resulResultCsulta.statusRequisicaoConsulta != (int)Enumeradores.enuAEStatusRequisicaoConsulta.Finalizado_Parcial))
                    {
                        // Logged as a Warning, not an Error, with the status value, because the
                        // query may still complete later and be picked up by a later cycle.
                        strLog = string.Format("Consulta não finalizada, Código: {0}, Mensagem: {1}, StatusRequisicaoConsulta: {2}.", resulResultCsulta.codigo, resulResultCsulta.mensagem, resulResultCsulta.statusRequisicaoConsulta);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                  pIntegxmlemitxml.empresa,
                                                                                                                                                                  pIntegxmlemitxml.filial,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  pIntegxmlemitxml.id);
                        return;
                    }

                    // A null file list means nothing to download and is logged as a Warning. An
                    // empty but non-null list passes this check and the foreach below does
                    // nothing, with no log entry.
                    if (resulResultCsulta.codigoArquivos == null)
                    {
                        // The text uses the result's code and message, which here is 13 with
                        // whatever message the service returned alongside an empty result.
                        strLog = string.Format("Consulta não retornou nenhum resultado, Codigo: {0}, Mensagem: {1}.", resulResultCsulta.codigo, resulResultCsulta.mensagem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                  pIntegxmlemitxml.empresa,
                                                                                                                                                                  pIntegxmlemitxml.filial,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  null,
                                                                                                                                                                  pIntegxmlemitxml.id);
                        return;
                    }

                    // Each listed file is downloaded and imported in turn. A download failure or a
                    // bad download code skips only that file, while an exception from the import
                    // itself is handled inside ImportarArquivo_CTe.
                    foreach (long? CodigoArquivo in resulResultCsulta.codigoArquivos)
                    {
                        // Reading Value on a null entry throws InvalidOperationException. That
                        // exception is caught by the outer catch and stops all remaining files.
                        int codigoArquivoCompactado = (int)CodigoArquivo.Value;

                        // The second value written into this message is the file code, despite the
                        // label in the text.
                        strLog = string.Format("Consumindo método 'realizarDownloadArquivos', idsesscaohbsis: {0}, cnpjembarcador: {1}.", pIntegxmlemitxml.idsessao,
                                                                                                                                           codigoArquivoCompactado);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                   pIntegxmlemitxml.empresa,
                                                                                                                                                                   pIntegxmlemitxml.filial,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   null,
                                                                                                                                                                   pIntegxmlemitxml.id);

                        // Starts as null so that the variable is definitely assigned before the
                        // retry logic. It is non-null past the try only when one of the two calls
                        // returned normally.
                        WS.Unidocs.ConsultaDownloadCTe.respostaDownload arquivo = null;

                        // The download is attempted at most twice. The first failure is logged at
                        // Debug level with the exception, and only a second failure counts as an
                        // error.
                        try
                        {
                            arquivo = WsDownLoadCTe.realizarDownloadArquivos(pIntegxmlemitxml.idsessao, codigoArquivoCompactado);
                        }
                        catch (Exception ex)
                        {
                            // The message mixes a format string with Environment.NewLine, so the
                            // session id and the file code appear on separate lines.
                            strLog = string.Format("Tentativa 1 ocorreu erro. IdSessao: {0} " + Environment.NewLine + " codigoArquivoCompactado {1} ", pIntegxmlemitxml.idsessao,
                                                                                                                                                    codigoArquivoCompactado);
                            // The exception and the Windows event log settings are passed along,
                            // so the first failure is recorded with its details even though it is
                            // only a Debug entry.
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador.realizarDownloadArquivos", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                                        pIntegxmlemitxml.empresa,
                                                                                                                                                                                        pIntegxmlemitxml.filial,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        null,
                                                                                                                                                                                        pIntegxmlemitxml.id,
                                                                                                                                                                                        ex,
                                                                                                                                                                                        EventoWindowsLog,
                                                                                                                                                                                        EventoWindowsFonte);

                            // A fixed 5-second pause, independent of the configured polling
                            // interval, before the single retry of this file.
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
                            // The second attempt uses the same session id and file code as the
                            // first.
                            try
                            {
                                // If this call succeeds, processing continues with the code check
                                // below exactly as if the first attempt had worked.
                                arquivo = WsDownLoadCTe.realizarDownloadArquivos(pIntegxmlemitxml.idsessao, codigoArquivoCompactado);
                            }
                            catch (Exception ex1)
                            {
                                // The Error entry carries the session id and file code so that the
                                // file that failed twice can be identified.
                                strLog = string.Format("IdSessao: {0} " + Environment.NewLine + " codigoArquivoCompactado {1} ", pIntegxmlemitxml.idsessao,
                                                                                                                                 codigoArquivoCompactado);
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador.realizarDownloadArquivos", strLog, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                                                                 pIntegxmlemitxml.empresa,
                                                                                                                                                                                                 pIntegxmlemitxml.filial,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 null,
                                                                                                                                                                                                 pIntegxmlemitxml.id, 
                                                                                                                                                                                                 ex1,
                                                                                                                                                                                                 EventoWindowsLog,
                                                                                                                                                                                                 EventoWindowsFonte);
                                // Skips only this file; the loop moves to the next code and the
                                // cycle keeps running.
                                continue;
                            }
                        }

                        // Code 14 is the only code accepted for a download. Any other code is
                        // logged with the service message and the file is skipped without any
                        // import being attempted.
                        if (arquivo.codigo != 14)
                        {
                            // Carries the download's code and message so the rejected file's cause
                            // is visible in the log.
                            strLog = string.Format("Ocorreu um erro ao efetuar o download, Erro: {0}, Mensagem: {1}.", arquivo.codigo, arquivo.mensagem);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", strLog, null, null,
                                                                                                                                                                      pIntegxmlemitxml.grupo,
                                                                                                                                                                      pIntegxmlemitxml.empresa,
                                                                                                                                                                      pIntegxmlemitxml.filial,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      null,
                                                                                                                                                                      pIntegxmlemitxml.id);

                            // A rejected download does not stop the loop; the remaining file codes
                            // are still requested.
                            continue;
                        }

                        // Runs synchronously, so the next file is downloaded only after this one's
                        // XML has been handed over and its temporary folder cleaned up.
                        this.ImportarArquivo_CTe(pIntegxmlemitxml, arquivo, pTransacao, plog);
                    }

                }
            }
            catch (Exception ex)
            {
                // Catch-all for the cycle. The exception is logged with an empty message text and
                // is not rethrown, so the caller sees a normal return.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe", null, null, null, pIntegxmlemitxml.grupo,
                                                                                                                                                               pIntegxmlemitxml.empresa,
                                                                                                                                                               pIntegxmlemitxml.filial,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               null,
                                                                                                                                                               pIntegxmlemitxml.id,
                                                                                                                                                               ex,
                                                                                                                                                               EventoWindowsLog,
                                                                                                                                                               EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Authenticates again with the branch's CNPJ and the record's stored password, writes the
        /// resulting session id, or an empty string on failure, to the idsessao column of the
        /// stored integration record, and returns it. It has no catch of its own, so a failed Find,
        /// service call or save propagates to the caller's try.
        /// </summary>
        private string BuscarIDSessao(Entidades.Repositorios.filial filial, Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, DAL.Contexto.Transacao pTransacao, Services.Maintenance.LogIncluir plog)
        {
            // This new instance is replaced by the Find result below and serves only as an initial
            // value.
            Entidades.Repositorios.integracaoxmlemitidoterceiro_xml integracaoxmlemitidoterceiro_xml = new Entidades.Repositorios.integracaoxmlemitidoterceiro_xml();
            // The authentication service has its own endpoint, separate from the query and
            // download client, but uses the same timeout parameter.
            using (WS.Unidocs.Autenticacao.WsAutenticacao Wsauten = new WS.Unidocs.Autenticacao.WsAutenticacao())
            {
                Wsauten.Url = this.cUrlWebServiceAutenticacao;
                Wsauten.Timeout = this.ParametroSistema.TimeOutClientWebService;
                // The repository is built on the caller's transaction context, so the session id
                // update belongs to that transaction's unit of work.
                using (DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio _integracaoxmlemitidoterceiro_xmlRepositorio = new DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                {
                    // Reloads the record by id instead of writing through the object that was
                    // passed in, so the update below goes through the repository's own copy. If
                    // Find returns null, the following log call throws and the exception reaches
                    // the caller's catch.
                    integracaoxmlemitidoterceiro_xml = _integracaoxmlemitidoterceiro_xmlRepositorio.Find(pIntegxmlemitxml.id);

                    // The password is written as a fixed mask, so it never reaches the log; only
                    // the branch CNPJ is recorded in clear.
                    string strLog = string.Format("Consumindo método 'autenticar', cnpj: {0}, senha: {1}.", filial.cnpj, "****");
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".BuscarIDSessao", strLog, null, null, integracaoxmlemitidoterceiro_xml.grupo, integracaoxmlemitidoterceiro_xml.empresa,
                                                                                                                                                                              integracaoxmlemitidoterceiro_xml.filial,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              null,
                                                                                                                                                                              integracaoxmlemitidoterceiro_xml.id);


                    // The CNPJ sent is the branch's, not the shipper CNPJ used for the queries,
                    // while the password comes from the integration record passed in.
                    WS.Unidocs.Autenticacao.respostaAutenticacao resulAutenticacao = Wsauten.autenticar(filial.cnpj, pIntegxmlemitxml.senha);
                    // Code 10 is the only accepted answer. Any other code is logged with the
                    // service message and produces an empty session id.
                    if (resulAutenticacao.codigo != 10)
                    {
                        strLog = string.Format("Ocorreu um erro ao tentar autenticar a sessão, Erro: {0}, Mensagem: {1}.", resulAutenticacao.codigo, resulAutenticacao.mensagem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".BuscarIDSessao", strLog, null, null, integracaoxmlemitidoterceiro_xml.grupo, integracaoxmlemitidoterceiro_xml.empresa,
                                                                                                                                                                                   integracaoxmlemitidoterceiro_xml.filial,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   null,
                                                                                                                                                                                   integracaoxmlemitidoterceiro_xml.id);
                        // An empty id is still saved, which clears the stored session, and it also
                        // makes the caller stop because it treats null or empty as failure.
                        integracaoxmlemitidoterceiro_xml.idsessao = "";
                    }
                    else
                    {
                        // The id is taken as returned. If the service returns null or an empty
                        // string alongside code 10, the caller still treats it as a failure and
                        // stops.
                        integracaoxmlemitidoterceiro_xml.idsessao = resulAutenticacao.idSessao;
                    }

                    // Only the idsessao column is named for update, so other fields of the
                    // reloaded record are not meant to be written by this call.
                    _integracaoxmlemitidoterceiro_xmlRepositorio.Atualizar(integracaoxmlemitidoterceiro_xml, new string[] { "idsessao" });
                    // The change is saved right away, so a session obtained here is kept even if
                    // the later query, polling or download stages fail.
                    _integracaoxmlemitidoterceiro_xmlRepositorio.SaveAll();
                }
            }
            // Returns the value from the reloaded record; the caller stores it in its own copy,
            // which keeps both objects in step.
            return integracaoxmlemitidoterceiro_xml.idsessao;
        }


        /// <summary>
        /// Handles one downloaded file: only compressed-file statuses 3 and 4 are processed, and
        /// any other status is logged as a Warning. Each processed file gets its own temporary
        /// folder, which is emptied and removed in the finally block whether or not the import
        /// succeeds.
        /// </summary>
        private void ImportarArquivo_CTe(Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, WS.Unidocs.ConsultaDownloadCTe.respostaDownload arquivo, DAL.Contexto.Transacao pTransacao, Services.Maintenance.LogIncluir plog)
        {
            // The Brazilian Portuguese culture is used only to format the timestamp in the folder
            // name. Since the pattern is all digits, the result does not depend on that culture.
            CultureInfo culture = new CultureInfo("pt-BR");
            // Statuses 3 and 4 are the two values treated as having content ready to import; any
            // other value goes to the else branch and nothing is decoded.
            if (arquivo.statusArquivoCompactado == 3 || arquivo.statusArquivoCompactado == 4)
            {
                // Fixed file name for the archive. It lives in the same folder as the extracted
                // files, and the *.xml filter below leaves it out of the import.
                string nomeArquivageZip = "Arquivo.zip";
                // The folder is named after the record id and the current time to the second, e.g.
                // TEMP/57_ followed by 14 digits. Two files of the same record processed within
                // the same second would share a folder, which is why an existing zip is deleted
                // before writing.
                string locTemp = AppDomain.CurrentDomain.BaseDirectory + "TEMP/" + pIntegxmlemitxml.id
                                + "_" + DateTime.Now.ToString("yyyyMMddHHmmss", culture);
                // Any failure from decoding to importing is logged once by the catch below, and
                // the remaining XML files of this archive are not processed.
                try
                {
                    // Convert.FromBase64String throws FormatException on text that is not valid
                    // Base64, and ArgumentNullException on a null string. Both are caught by the
                    // catch below.
                    byte[] ConverterArquivo = Convert.FromBase64String(arquivo.conteudoArquivo);

                    // Creates the folder before anything is written into it; the write below needs
                    // the directory to exist.
                    Util.Arquivo.CreateFolder(locTemp);
                    // Removes a zip left from an earlier run in the same folder so the new bytes
                    // are not mixed with old content.
                    Util.Arquivo.ExcluirArquivo(Path.Combine(locTemp, nomeArquivageZip));
                    // File.WriteAllBytes creates or overwrites the file with exactly the decoded
                    // bytes.
                    File.WriteAllBytes(Path.Combine(locTemp, nomeArquivageZip), ConverterArquivo);
                    // Extracts into the same folder as the zip, so the XML files sit next to
                    // Arquivo.zip, and both are removed by the cleanup in finally.
                    Util.Arquivo.DescompactarZip(Path.Combine(locTemp, nomeArquivageZip), locTemp);

                    // Directory.GetFiles with a pattern only searches the top level, so XML files
                    // inside subfolders of the archive are not imported. The order of the files is
                    // not guaranteed.
                    foreach (var pathArquivoXml in Directory.GetFiles(locTemp, "*.xml"))
                    {
                        // A fresh document for each file, so no nodes carry over between XML
                        // files.
                        XmlDocument arquivoXML = new XmlDocument();

                        // Load throws XmlException on malformed content, which aborts this loop
                        // and sends control to the catch, skipping the remaining files of the
                        // archive.
                        arquivoXML.Load(pathArquivoXml);

                        // Every document is imported under the record's group, company and branch
                        // with the Embarcador origin, and the file path is passed along with the
                        // parsed XML. The trailing nulls fill the optional fields this caller does
                        // not supply.
                        this.IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegxmlemitxml.grupo,
                                                                           pIntegxmlemitxml.empresa,
                                                                           pIntegxmlemitxml.filial,
                                                                           arquivoXML,
                                                                           pathArquivoXml,
                                                                           (int)Enumeradores.enuAEOrigem.Embarcador, null, null, null, null, null);
                    }

                }
                catch (Exception ex2)
                {
                    // Logged with the exception and the Windows event settings but no message
                    // text. Nothing is rethrown, so the caller moves on to the next file code.
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarArquivo_CTe", null, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id,
                                                                       ex2, EventoWindowsLog, EventoWindowsFonte);
                }
                finally
                {
                    // Cleanup has its own try so that a failure to delete files is logged and does
                    // not replace or hide an exception already handled above.
                    try
                    {
                        // The folder may not exist if the failure happened before CreateFolder,
                        // for example on invalid Base64.
                        if (Directory.Exists(locTemp))
                        {
                            // The *.*' pattern removes the zip and the extracted files at the top
                            // level of the folder.
                            foreach (var file in Directory.GetFiles(locTemp, "*.*"))
                            {
                                Util.Arquivo.ExcluirArquivo(file);
                            }
                            // Directory.Delete without the recursive flag only removes an empty
                            // directory. If the archive created subfolders, it throws IOException,
                            // which is logged below, and the folder stays on disk.
                            Directory.Delete(locTemp);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A cleanup failure is logged as an Error with the exception; the import
                        // result of this file is not affected.
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ImportarArquivo", null, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id,
                                                                           ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            else
            {
                // Logged as a Warning with the compressed-file status so that a later cycle can
                // pick the file up once it is ready; nothing is written to disk in this case.
                string strLog = string.Format("Arquivo não está disponível para download, StatusArquivoCompactado: {0}.", arquivo.statusArquivoCompactado);
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ImportarArquivo", strLog, strLog, null, null, pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial,
                                                                                                                                                                                null,
                                                                                                                                                                                null,
                                                                                                                                                                                null,
                                                                                                                                                                                null,
                                                                                                                                                                                null,
                                                                                                                                                                                null,
                                                                                                                                                                                pIntegxmlemitxml.id);
            }
        }
    }
}

/*
 * Queries a web service for the MDFe documents of one shipper CNPJ on one date and imports each
 * downloaded file. It runs in three stages: consultaDocumento submits the query,
 * obterResultadoConsulta polls for its result, and realizarDownloadArquivos fetches each returned
 * file code, whose response goes to ImportarArquivo_MDFe. Every call reuses the session id stored
 * in pIntegxmlemitxml.idsessao, which BuscarIDSessao can replace partway through. Retries wait
 * TempoNovaTentativaRetornoConsulta seconds between attempts, up to QtdTentativaRetornoConsulta
 * extra attempts. Failure paths log and return or skip, and never rethrow to the caller.
 */
#region Usings


using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe;
using System;
using System.Diagnostics;

#endregion

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Returns nothing, so the caller sees the outcome only through the log entries and the
        /// side effects of ImportarArquivo_MDFe. pIntegxmlemitxml must be non-null, because its
        /// fields are read on every log call, including inside the outer catch.
        /// </summary>
        private void ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe(string pCnpjEmbarcador, string pDtConsulta, integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, filial pFilial, Transacao pTransacao, LogIncluir plog)
        {
            // Any exception not handled below, including one from creating or disposing the
            // client, is caught at the end and logged at Error with the Windows event log class
            // and source. The caller never receives it.
            try
            {
                // The using block disposes the client after all three stages, including on every
                // early return inside it.
                using (WsConsultaDownloadMDFe lWsConsultaDownloadMDFe = new WsConsultaDownloadMDFe())
                {
                    // URL and timeout must be set before the first call. The timeout applies to
                    // each web-service call separately, not to the whole method.
                    lWsConsultaDownloadMDFe.Url = cUrlWebServiceConsultaDownloadMDFe;
                    lWsConsultaDownloadMDFe.Timeout = ParametroSistema.TimeOutClientWebService;

                    // The same infoLog variable is reassigned before each log call throughout the
                    // method.
                    string infoLog = $"Tentativa 1, consumindo método 'consultaDocumento', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, cnpjembarcador: {pCnpjEmbarcador}, dtconsulta: {pDtConsulta}, somentedocumentonaoconsultado: {pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1}, anexarNfe: {ParametroSistema.CTeDownLoadXML_AnexarNFe}.";
                    plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);

                    // The integer flag becomes a boolean by comparing it with 1, so any other
                    // stored value (0, 2, and so on) sends false.
                    var lrespostaConsultarDocumento = lWsConsultaDownloadMDFe.consultaDocumento(pIntegxmlemitxml.idsessao, pCnpjEmbarcador, pDtConsulta, pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1, ParametroSistema.MDFeDownLoadXML_AnexarNFe, ParametroSistema.MDFeDownLoadXML_AnexarNFe);

                    // Code 525 is handled once, before the retry loop. A new session is requested
                    // and written back onto pIntegxmlemitxml, so every later call uses it and the
                    // caller's object keeps it. If no session comes back, the method returns with
                    // no further log here.
                    if (lrespostaConsultarDocumento.codigo == 525)
                    {
                        pIntegxmlemitxml.idsessao = BuscarIDSessao(pFilial, pIntegxmlemitxml, pTransacao, plog);
                        if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao))
                            return;

                        infoLog = $"Tentativa 1, consumindo método 'consultaDocumento', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, cnpjembarcador: {pCnpjEmbarcador}, dtconsulta: {pDtConsulta}, somentedocumentonaoconsultado: {pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1}, anexarNfe: {ParametroSistema.CTeDownLoadXML_AnexarNFe}.";
                        plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                        // This is a single repeat. If it returns 525 again, the response falls
                        // through to the checks below and ends in the error branch, unless it is
                        // 12.
                        lrespostaConsultarDocumento = lWsConsultaDownloadMDFe.consultaDocumento(pIntegxmlemitxml.idsessao, pCnpjEmbarcador, pDtConsulta, pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1, ParametroSistema.MDFeDownLoadXML_AnexarNFe, ParametroSistema.MDFeDownLoadXML_AnexarNFe);
                    }

                    // The constructor takes hours, minutes and seconds, so a parameter of 10 gives
                    // a 10-second pause. It is built once and used by both polling loops.
                    TimeSpan lintervaloEntreNovaTentativa = new TimeSpan(0, 0, ParametroSistema.TempoNovaTentativaRetornoConsulta);

                    // Code 12 starts polling. Each pass sleeps first and then calls, so with
                    // QtdTentativaRetornoConsulta = 3 there are at most 4 calls, logged as
                    // attempts 1 to 4, with up to 3 pauses. A count of 0 or less makes no extra
                    // calls.
                    if (lrespostaConsultarDocumento.codigo == 12)
                    {
                        for (int i = 0; i < ParametroSistema.QtdTentativaRetornoConsulta; i++)
                        {
                            System.Threading.Thread.Sleep(lintervaloEntreNovaTentativa);
                            infoLog = $"Tentativa {i + 2}, consumindo método 'consultaDocumento', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, cnpjembarcador: {pCnpjEmbarcador}, dtconsulta: {pDtConsulta}, somentedocumentonaoconsultado: {pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1}, anexarNfe: {ParametroSistema.CTeDownLoadXML_AnexarNFe}.";
                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);

                            lrespostaConsultarDocumento = lWsConsultaDownloadMDFe.consultaDocumento(pIntegxmlemitxml.idsessao, pCnpjEmbarcador, pDtConsulta, pIntegxmlemitxml.somentedocumentonaoconsultadohbsis == 1, ParametroSistema.MDFeDownLoadXML_AnexarNFe, ParametroSistema.MDFeDownLoadXML_AnexarNFe);

                            // The loop stops as soon as the code is no longer 12. The final code
                            // is then judged by the check that follows.
                            if (lrespostaConsultarDocumento.codigo != 12 || lrespostaConsultarDocumento.codigo == 11)
                                break;
                        }
                    }

                    // Only code 11 lets the flow continue. Anything else, including a 12 still
                    // present after all retries, is logged at Error and ends the method.
                    if (lrespostaConsultarDocumento.codigo != 11)
                    {
                        infoLog = $"Ocorreu um erro ao efetuar a consulta, Erro: {lrespostaConsultarDocumento.codigo}, Mensagem: {lrespostaConsultarDocumento.mensagem}.";
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                        return;
                    }

                    // The codigoRequisicaoConsulta from the accepted query response links every
                    // result poll to that specific query.
                    infoLog = $"Tentativa 1, consumindo método 'obterResultadoConsulta', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, codigoRequisicaoConsulta: {lrespostaConsultarDocumento.codigoRequisicaoConsulta}.";
                    plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);

                    var lrespostaDownload = lWsConsultaDownloadMDFe.obterResultadoConsulta(pIntegxmlemitxml.idsessao, lrespostaConsultarDocumento.codigoRequisicaoConsulta);

                    // Polling continues while the code is 12, or while the code is 13 and the
                    // status is 1 or 2.
                    if (lrespostaDownload.codigo == 12 || (lrespostaDownload.codigo == 13 && (lrespostaDownload.statusRequisicaoConsulta == 1 || lrespostaDownload.statusRequisicaoConsulta == 2)))
                    {
                        for (int i = 0; i < ParametroSistema.QtdTentativaRetornoConsulta; i++)
                        {
                            System.Threading.Thread.Sleep(lintervaloEntreNovaTentativa);
                            infoLog = $"Tentativa {i + 2}, consumindo método 'obterResultadoConsulta', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, codigoRequisicaoConsulta: {lrespostaConsultarDocumento.codigoRequisicaoConsulta}.";
                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);

                            lrespostaDownload = lWsConsultaDownloadMDFe.obterResultadoConsulta(pIntegxmlemitxml.idsessao, lrespostaConsultarDocumento.codigoRequisicaoConsulta);

                            // The loop ends early only on code 13 with a status other than 1 or 2.
                            // Any code that is neither 12 nor 13 does not break, so polling runs
                            // until the attempts are used up.
                            if (lrespostaDownload.codigo == 13 && lrespostaDownload.statusRequisicaoConsulta != 1 && lrespostaDownload.statusRequisicaoConsulta != 2)
                                break;
                        }
                    }

                    // Any code other than 13 at this point, whether returned directly or left
                    // after the retries, is logged at Error and ends the method.
                    if (lrespostaDownload.codigo != 13)
                    {
                        infoLog = $"Ocorreu um erro ao efetuar a consulta, Erro: {lrespostaDownload.codigo}, Mensagem: {lrespostaDownload.mensagem}.";
                        plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                        return;
                    }

                    // Here the code is 13, so this checks only the status. Statuses 3, 4 and 5 are
                    // treated as finished. A status still at 1 or 2 after the retries, or any
                    // other value, is logged as a Warning and ends the method.
                    if (lrespostaDownload.codigo == 13 && lrespostaDownload.statusRequisicaoConsulta != 3 && lrespostaDownload.statusRequisicaoConsulta != 4 && lrespostaDownload.statusRequisicaoConsulta != 5)
                    {
                        infoLog = $"Consulta não finalizada, Código: {lrespostaDownload.codigo}, Mensagem: {lrespostaDownload.mensagem}, StatusRequisicaoConsulta: {lrespostaDownload.statusRequisicaoConsulta}.";
                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                        return;
                    }
                    // A null list is logged as "no result". An empty but non-null list skips the
                    // loop silently.
                    if (lrespostaDownload.codigoArquivos == null)
                    {
                        infoLog = $"Consulta não retornou nenhum resultado, Codigo: {lrespostaDownload.codigo}, Mensagem: {lrespostaDownload.mensagem}.";
                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                        return;
                    }
                    // Each file code is handled on its own. A failed download or a non-success
                    // code only skips that file, and the loop moves on to the next.
                    foreach (var item in lrespostaDownload.codigoArquivos)
                    {
                        // The entry's Value is the file code passed to the download call and
                        // written to the log.
                        int codigoArquivoCompactado = (int)item.Value;

                        infoLog = $"Consumindo método 'realizarDownloadArquivos', idsesscaohbsis: {pIntegxmlemitxml.idsessao}, cnpjembarcador: {codigoArquivoCompactado}.";
                        plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);

                        respostaDownload lrespostaDownload2 = null;
                        // The download gets one retry after a fixed 5-second pause, not the
                        // configured interval. The first failure is logged at Debug and the second
                        // at Error, after which continue skips to the next file.
                        try
                        {
                            lrespostaDownload2 = lWsConsultaDownloadMDFe.realizarDownloadArquivos(pIntegxmlemitxml.idsessao, codigoArquivoCompactado);
                        }
                        catch (Exception ex)
                        {
                            infoLog = $"Tentativa 1 ocorreu erro. IdSessao: {pIntegxmlemitxml.idsessao} " + Environment.NewLine + $" codigoArquivoCompactado {codigoArquivoCompactado} ";
                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador.realizarDownloadArquivos", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id, exception: ex, LogActionClass: EventoWindowsLog, LogActionSource: EventoWindowsFonte);
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 5));
                            try
                            {
                                lrespostaDownload2 = lWsConsultaDownloadMDFe.realizarDownloadArquivos(pIntegxmlemitxml.idsessao, codigoArquivoCompactado);
                            }
                            catch (Exception ex2)
                            {
                                infoLog = $"IdSessao: {pIntegxmlemitxml.idsessao} " + Environment.NewLine + $" codigoArquivoCompactado {codigoArquivoCompactado} ";
                                plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador.realizarDownloadArquivos", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id, exception: ex2, LogActionClass: EventoWindowsLog, LogActionSource: EventoWindowsFonte);
                                continue;
                            }
                        }

                        // Code 14 is the only download result that gets imported. Other codes are
                        // logged with the service message and the file is skipped.
                        if (lrespostaDownload2.codigo != 14)
                        {
                            infoLog = $"Ocorreu um erro ao efetuar o download, Erro: {lrespostaDownload2.codigo}, Mensagem: {lrespostaDownload2.mensagem}.";
                            plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", infoLog, idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id);
                            continue;
                        }

                        // The import receives the same transaction and logger, so its work is
                        // grouped with this run under the same integration record.
                        ImportarArquivo_MDFe(pIntegxmlemitxml, lrespostaDownload2, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // This entry has no message text; only the exception and the integration
                // identifiers are recorded.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe", idGrupoEmpresa: pIntegxmlemitxml.grupo, idEmpresa: pIntegxmlemitxml.empresa, idFilial: pIntegxmlemitxml.filial, idIntegracaoxmlemitidoterceiro: pIntegxmlemitxml.id, exception: ex, LogActionClass: EventoWindowsLog, LogActionSource: EventoWindowsFonte);
            }
        }
    }
}

/*
 * Downloads the XML of electronic documents queued in the xmldownload table and records each row's
 * outcome in its situacao column. Rows with situacao 1 are read through the transaction's context
 * and grouped by grupo and empresa, so each company's configuration is looked up once. Each row
 * first goes through the DownloadNFeDistribuicaoDFe web service call. Rows not settled by that
 * call get a second attempt through ConsultaSimNFeCompleta, but only when the company
 * configuration has a non-empty chaveacessosim. Success is judged by whether an
 * xmldocumentoeletronico row with the same chaveacesso exists afterwards, and each outcome is
 * logged through plog.
 */
using DrateVio.Helpers;
using Newtonsoft.Json;
using Repositorio.DAL;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs one pass over the pending queue. Per-row outcomes: 2 when the stored document is
        /// found, 3 on a service error or a failed fallback, and unchanged 1 when the first call
        /// succeeded but nothing was stored and no fallback applies. Rows left at 1 match the
        /// filter again on the next call.
        /// </summary>
        public void ExecutarDownloadXML(Repositorio.DAL.Contexto.Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            // Decides whether the fallback ConsultaSimNFeCompleta call runs for the current row.
            // It is set by the first call's outcome and reset before each row.
            bool xExecutar = false;
            // Holds the message for the current row. It is reused across branches, so a branch
            // that builds no new text still sees the previous one.
            string xExecutarMSG = "";

            // The queue's repository lives for the whole method and is disposed in the finally
            // block. Every status change below goes through it.
            Repositorio.DAL.Repositorios.xmldownloadRepositorio xmldownloadRepositorio = new Repositorio.DAL.Repositorios.xmldownloadRepositorio(pTransacao.getContext());


            // Both service proxies share the cUrlWebService prefix and differ only in the .asmx
            // path appended to it.
            global::Services.WS.SimConsulta.SimConsulta simConsulta = new global::Services.WS.SimConsulta.SimConsulta();
            simConsulta.Url = cUrlWebService + "DrateVio/EDIWS/SimConsulta.asmx"; 

            // The drateVioVirtual2 URL is the one written to the log when a row throws.
            Repositorio.Services.WS.Drateviovirtual2.DrateVioVirtual2 drateVioVirtual2 = new Repositorio.Services.WS.Drateviovirtual2.DrateVioVirtual2();
            drateVioVirtual2.Url = cUrlWebService + "DrateVio/EDIWS/DrateVioVirtual2.asmx";
            
            try
            {
                // Declared outside the group loop but reassigned for every group. FirstOrDefault
                // yields null when no configuration exists, so one company's settings never carry
                // over to the next.
                dratevioi_empresa_configuracao xEmpresaConfiguracao = null;
                // Only situacao 1 rows are pending. Ordering by filial fixes the order in which
                // groups are met, because GroupBy keeps keys in order of first appearance.
                List<xmldownload> xmldownloadList = xmldownloadRepositorio.Get(x => x.situacao == 1)
                                                                            .OrderBy(x => x.filial)
                                                                            .ToList();

                // An empty queue skips all work, but the finally block still disposes the proxies
                // and the repository.
                if (xmldownloadList.Count() > 0)
                {
                    // Example: rows (g1,e1,f2), (g1,e2,f1) and (g1,e1,f3) sort to f1, f2, f3. That
                    // gives group (g1,e2) with one row, then group (g1,e1) with the f2 and f3
                    // rows, so the configuration is queried twice, not three times.
                    var xxx = xmldownloadList.GroupBy(x => new { x.grupo, x.empresa })
                                                .Select(y => new
                                                {
                                                    Grupo = y.Key.grupo,
                                                    Empresa = y.Key.empresa,
                                                    listDoc = y
                                                });

                    foreach (var XMLdownloadGE in xxx)
                    {
                        // A short-lived repository on the same transaction context, disposed as
                        // soon as the configuration row is read.
                        using (var dratevioi_empresa_configuracaoRepositorio = new Repositorio.DAL.Repositorios.dratevioi_empresa_configuracaoRepositorio(pTransacao.getContext()))
                        {
                            xEmpresaConfiguracao = dratevioi_empresa_configuracaoRepositorio.Get(x => x.grupo == XMLdownloadGE.Grupo
                                                                                                        && x.empresa == XMLdownloadGE.Empresa)
                                                                                                        .FirstOrDefault();
                         }

                        // Each row runs inside its own try, so an exception on one document is
                        // logged and the loop moves on to the next document.
                        foreach (xmldownload XMLdownload in XMLdownloadGE.listDoc)
                        {
                            xExecutar = false;
                            try
                            {
                                // First attempt, keyed by grupo, empresa, filial and chaveacesso.
                                // Its result only says whether the call succeeded; whether the XML
                                // was stored is checked afterwards in xmldocumentoeletronico.
                                Repositorio.Services.WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples retornoDandFeDistribuicaoDFe = drateVioVirtual2.DownloadNFeDistribuicaoDFe(XMLdownload.grupo,
                                                                                                                                                                              XMLdownload.empresa,
                                                                                                                                                                              XMLdownload.filial,
                                                                                                                                                                              XMLdownload.chaveacesso);
                                // A false CodigoRetorno marks the row as a download error but
                                // still sets xExecutar. A configured fallback can therefore later
                                // move the row from 3 to 2.
                                if (!retornoDandFeDistribuicaoDFe.CodigoRetorno)
                                {
                                    xExecutarMSG = "Erro (Retorno do EDIWS método \"DownloadNFeDistribuicaoDFe\" paramêtros(" + XMLdownload.grupo + "," 
                                                                                                                              + XMLdownload.empresa + ","
                                                                                                                              + XMLdownload.filial + ","
                                                                                                                              + XMLdownload.chaveacesso + ")): "
                                                 + retornoDandFeDistribuicaoDFe.DescricaoRetorno;

                                    // The access key is passed as the log's last argument, so
                                    // every entry for a document can be traced by its chaveacesso.
                                    plog.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarDownloadXML", xExecutarMSG, null, null, XMLdownload.grupo, XMLdownload.empresa, XMLdownload.filial, null, null, null, null, null, null, XMLdownload.chaveacesso);

                                    // This is the same object taken from the list, not a copy. The
                                    // changes apply to the tracked row itself.
                                    xmldownload rXMLdownloadAtualizar = XMLdownload;

                                    rXMLdownloadAtualizar.situacao = 3; //Erro de download
                                    rXMLdownloadAtualizar.mensagem = xExecutarMSG;
                                    rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                    // The names passed after the entity list the properties this
                                    // update is meant to write. The same pattern is used for every
                                    // status change below.
                                    xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "situacao", 
                                                                                            "mensagem",
                                                                                            "dtalt");
                                    // Saved right after each row's update rather than once after
                                    // the loop.
                                    xmldownloadRepositorio.SaveAll();

                                    // Lets the fallback try to recover a row that the first
                                    // service reported as failed.
                                    xExecutar = true;
                                }
                                else
                                {
                                    // A successful call is logged at Debug level only. The row's
                                    // fate depends on the lookup that follows.
                                    xExecutarMSG = "Efetuada consulta com sucesso, método \"DownloadNFeDistribuicaoDFe\" paramêtros(" + XMLdownload.grupo + "," 
                                                                                                                                       + XMLdownload.empresa + ","
                                                                                                                                       + XMLdownload.filial + ","
                                                                                                                                       + XMLdownload.chaveacesso + ")): "
                                                 + retornoDandFeDistribuicaoDFe.DescricaoRetorno;

                                    plog.GravarLog(enuTipoLog.Debug, ToString() + ".ExecutarDownloadXML", xExecutarMSG, null, null, XMLdownload.grupo, XMLdownload.empresa, XMLdownload.filial, null, null, null, null, null, null, XMLdownload.chaveacesso);

                                    using (var xmldocumentoeletronicoRepositorio = new Repositorio.DAL.Repositorios.xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                                    {
                                        // Finding a stored document with this chaveacesso is what
                                        // counts as a completed download, and it is the only path
                                        // that settles a row without the fallback.
                                        if (xmldocumentoeletronicoRepositorio.Get(x => x.chaveacesso == XMLdownload.chaveacesso)
                                                                                      .FirstOrDefault() != null)
                                        {
                                            xmldownload rXMLdownloadAtualizar = XMLdownload;

                                            // The success status. The row is no longer selected on
                                            // later runs, and xExecutar stays false, so no
                                            // fallback call is made.
                                            rXMLdownloadAtualizar.situacao = 2;
                                            rXMLdownloadAtualizar.mensagem = xExecutarMSG;
                                            rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                            xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "situacao",
                                                                                                    "mensagem",
                                                                                                    "dtalt");
                                            xmldownloadRepositorio.SaveAll();
                                        }
                                        else
                                        {
                                            // The call succeeded but no document is stored: only
                                            // mensagem and dtalt change, and situacao stays 1.
                                            // Without a usable fallback, the row is picked up
                                            // again on the next run.
                                            xmldownload rXMLdownloadAtualizar = XMLdownload;

                                            rXMLdownloadAtualizar.mensagem = xExecutarMSG;
                                            rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                            xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "mensagem",
                                                                                                    "dtalt");
                                            xmldownloadRepositorio.SaveAll();

                                            // Requests the fallback for a row that reported
                                            // success but produced no stored document.
                                            xExecutar = true; 
                                        }
                                    }
                                }

                                // The fallback needs all three conditions: a row not settled
                                // above, a configuration row for the group, and a non-empty
                                // chaveacessosim. Missing configuration leaves the row as the
                                // first call left it.
                                if (xExecutar && xEmpresaConfiguracao != null && !String.IsNullOrEmpty(xEmpresaConfiguracao.chaveacessosim))
                                {
                                    // The last argument, false, is passed as is for every row.
                                    global::Services.WS.SimConsulta.RetornoWSSimConsulta retornoWSSimConsulta = simConsulta.ConsultaSimNFeCompleta(XMLdownload.grupo,
                                                                                                                                                      XMLdownload.empresa,
                                                                                                                                                      XMLdownload.filial,
                                                                                                                                                      XMLdownload.chaveacesso,
                                                                                                                                                      false);


                                    // An erro flag sets status 3 even if the first call had
                                    // succeeded. The service's mensagem text goes into both the
                                    // log and the row.
                                    if (retornoWSSimConsulta.erro)
                                    {
                                        xExecutarMSG = "Efetuada consulta mas não foi possível efetuar o download, método \"ConsultaSimNFeCompleta\" paramêtros(" + XMLdownload.grupo + "," 
                                                                                                                                                                  + XMLdownload.empresa + ","
                                                                                                                                                                  + XMLdownload.filial + ","
                                                                                                                                                                  + XMLdownload.chaveacesso + "): "
                                                     + retornoWSSimConsulta.mensagem;
                                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ExecutarDownloadXML", xExecutarMSG, null, null, XMLdownload.grupo, XMLdownload.empresa, XMLdownload.filial, null, null, null, null, null, null, XMLdownload.chaveacesso);

                                        xmldownload rXMLdownloadAtualizar = XMLdownload;

                                        rXMLdownloadAtualizar.situacao = 3; //Erro de download
                                        rXMLdownloadAtualizar.mensagem = xExecutarMSG;
                                        rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                        xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "situacao",
                                                                                                "mensagem",
                                                                                                "dtalt");
                                        xmldownloadRepositorio.SaveAll();
                                    }
                                    else
                                    {
                                        // This repository is built from plog.GravaLog rather than
                                        // from the transaction's context used in the earlier
                                        // lookup.
                                        using (var xmldocumentoeletronicoRepositorio = new Repositorio.DAL.Repositorios.xmldocumentoeletronicoRepositorio(plog.GravaLog))
                                        {
                                            // As with the first call, the fallback counts only if
                                            // a document with this chaveacesso can now be found.
                                            if (xmldocumentoeletronicoRepositorio.Get(x => x.chaveacesso == XMLdownload.chaveacesso)
                                                                                          .FirstOrDefault() != null)
                                            {
                                                xExecutarMSG = "Efetuada consulta com sucesso, método \"ConsultaSimNFeCompleta\" paramêtros(" + XMLdownload.grupo + "," 
                                                                                                                                               + XMLdownload.empresa + ","
                                                                                                                                               + XMLdownload.filial + ","
                                                                                                                                               + XMLdownload.chaveacesso + "): ";

                                                plog.GravarLog(enuTipoLog.Debug, ToString() + ".ExecutarDownloadXML", xExecutarMSG, null, null, XMLdownload.grupo, XMLdownload.empresa, XMLdownload.filial, null, null, null, null, null, null, XMLdownload.chaveacesso);

                                                xmldownload rXMLdownloadAtualizar = XMLdownload;

                                                // Only situacao and dtalt are written here. The
                                                // row's stored mensagem keeps the text saved earlier
                                                // by the first call, even though a new message was
                                                // built and logged.
                                                rXMLdownloadAtualizar.situacao = 2;
                                                rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                                xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "situacao",
                                                                                                        "dtalt");
                                                xmldownloadRepositorio.SaveAll();
                                            }
                                            else
                                            {
                                                // The fallback call reported no error, but no
                                                // document is stored, so the row is treated as a
                                                // failed download.
                                                xExecutarMSG = "Efetuada consulta mas não foi possível efetuar o download, método \"ConsultaSimNFeCompleta\" paramêtros(" + XMLdownload.grupo + "," 
                                                                                                                                                                          + XMLdownload.empresa + ","
                                                                                                                                                                          + XMLdownload.filial + ","
                                                                                                                                                                          + XMLdownload.chaveacesso + "): ";

                                                plog.GravarLog(enuTipoLog.Warning, ToString() + ".ExecutarDownloadXML", xExecutarMSG, null, null, XMLdownload.grupo, XMLdownload.empresa, XMLdownload.filial, null, null, null, null, null, null, XMLdownload.chaveacesso);

                                                xmldownload rXMLdownloadAtualizar = XMLdownload;

                                                // Status 3 is final for the queue, because only
                                                // situacao 1 rows are selected on later runs.
                                                rXMLdownloadAtualizar.situacao = 3; //Erro de download
                                                rXMLdownloadAtualizar.mensagem = xExecutarMSG;
                                                rXMLdownloadAtualizar.dtalt = DateTime.Now;
                                                xmldownloadRepositorio.Atualizar(rXMLdownloadAtualizar, "situacao",
                                                                                                        "mensagem",
                                                                                                        "dtalt");
                                                xmldownloadRepositorio.SaveAll();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // The per-row log carries only the service URL and the exception,
                                // not the row's keys. The row keeps whatever state was saved
                                // before the throw: status 1 if the first call threw, so it is
                                // retried on the next run.
                                xExecutarMSG = "Url WebService: " + drateVioVirtual2.Url + ",";

                                // The trailing EventoWindowsLog and EventoWindowsFonte arguments
                                // go along with the exception, as in the outer catch.
                                plog.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarDownloadXML", xExecutarMSG, 
                                    null, null, null, null, null, null, null, null, null, null, null, null, null, e,
                                    EventoWindowsLog,
                                    EventoWindowsFonte);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-row try, such as the queue query or the
                // configuration lookup. These end the whole pass, leaving any remaining rows for a
                // later run.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarDownloadXML", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
            finally
            {
                // Runs on every exit path, including an empty queue and a failed query, so both
                // proxies and the queue repository are always disposed.
                simConsulta.Dispose();
                drateVioVirtual2.Dispose();
                xmldownloadRepositorio.Dispose();
            }
        }
    }
}

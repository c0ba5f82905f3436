/*
 * Imports electronic transport documents (MDFe in one method, CTe in the other) for one
 * integration record by querying a web service for one or more calendar days. Each method picks
 * production or homologation URLs from ParametroSistema and looks up the record's branch. It
 * builds the list of dates to query and makes sure the record carries a session id. Then it hands
 * each date to the matching ZALVETRA import routine. Afterwards, its finally block moves a pending
 * "specific date" forward by one day or switches that mode off, and it persists only those two
 * columns.
 */
#region Libraries

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Authentication;
using System.Web;
using System.Web.Services;
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System.Web.Services.Description;
using Repositorio.Util;
using DrateVio.Helpers;
using Repositorio.Entidades;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe;
using Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe;

#endregion

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {

        #region Métodos Privados

        /// <summary>
        /// Runs one MDFe import pass for the given record inside the caller's transaction. Errors
        /// are logged through plog and never rethrown, so the caller cannot tell a failed pass from
        /// a successful one. The record passed in is also mutated: it receives a session id when it
        /// had none. Only a pass that reaches the end of the try block lets the finally block
        /// advance the specific-date setting.
        /// </summary>
        private void ProcessarImportacaoHBSIS_MDFe(Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, Transacao pTransacao, LogIncluir plog)
        {
            // Becomes true only after every date has been processed. An early return (missing
            // specific date, no session id) or an exception leaves it false, so the specific date
            // is kept and retried on the next pass.
            bool bImportacaoConcluida = false;
            
            List<string> cDatasConsulta = new List<string>();            
            string cMensagem = "";

            try
            {
               // Only the value 1 selects the URLs named Producao; any other value, including
               // unexpected ones, falls to the homologation URLs. These are class-level fields, so
               // they stay set on this instance after the method returns.
               if (pIntegxmlemitxml.ambienteemissao == 1)
                {
                    cUrlWebServiceAutenticacao = ParametroSistema.UrlProducaoWSUnidocsAutenticacao;
                    cUrlWebServiceConsultaDownloadMDFe = ParametroSistema.UrlProducaoWSUnidocsConsultaDownloadMDFe;
                }
                else
                {
                    cUrlWebServiceAutenticacao = ParametroSistema.UrlHomologWSUnidocsAutenticacao;
                    cUrlWebServiceConsultaDownloadMDFe = ParametroSistema.UrlHomologWSUnidocsConsultaDownloadMDFe;
                }

                using (Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe.WsConsultaDownloadMDFe wsDownload = new Repositorio.Services.WS.Unidocs.ConsultaDownloadMDFe.WsConsultaDownloadMDFe())
                {
                    wsDownload.Url = cUrlWebServiceConsultaDownloadMDFe;
                    wsDownload.Timeout = ParametroSistema.TimeOutClientWebService;
                    filial oFilialE = null;

                    // The branch is read through the same transaction context, and the repository
                    // is disposed before any web-service work starts.
                    using (filialRepositorio oFilialRepositorio = new filialRepositorio(pTransacao.getContext()))
                    {
                        oFilialE = oFilialRepositorio.Find(pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial);
                    }

                    // The pt-BR culture is only used to render dates; the "yyyy-MM-dd" pattern
                    // yields the same digits under any culture.
                    var ptBR_Culture = new System.Globalization.CultureInfo("pt-BR");                    

                    // Three ways to pick dates: a stored specific date, today plus possibly
                    // yesterday, or a single day chosen by a 02:00 cutoff.
                    if (pIntegxmlemitxml.consultardataespecifica == 1)
                    {
                        // With specific-date mode on but no date stored, the pass stops after a
                        // warning. Because the flag is still false, the finally block leaves the
                        // record unchanged.
                        if (pIntegxmlemitxml.dtdataespecifica == null)
                        {
                            cMensagem = string.Format("Data específica para importação não definida.");
                            plog.GravarLog(enuTipoLog.aviso, ToString() + ".ImportarDocumentoEletronicoEmitidoHBSIS", cMensagem, null, null,
                            pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);
                            return;
                        }

                        // Exactly one date is queried in this mode, whatever the current time.
                        cDatasConsulta.Add(pIntegxmlemitxml.dtdataespecifica.Value.ToString("yyyy-MM-dd", ptBR_Culture));
                    }
                    else if(ParametroSistema.IntegracaoWS_BuscarDocumentoDiaAnterior)
                    {
                        DateTime dTime;
                        DateTime dToday = DateTime.Now;
                        // Builds today's 11:59 AM cutoff by parsing text with the thread's current
                        // culture. If parsing fails, dTime keeps DateTime.MinValue and only today
                        // is queried.
                        DateTime.TryParse(DateTime.Now.ToString("dd/MM/yyyy", ptBR_Culture) +" 11:59 AM", out dTime);
                        cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));

                        // Example: at 09:30 the cutoff (11:59) is still ahead, so both today and
                        // yesterday are queried. At 14:00 only today is queried. Today is always
                        // added first.
                        if (dTime >= dToday)
                        {
                            dToday = dToday.AddDays(-1);
                            cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));
                        }                        
                    }
                    else
                    {
                        DateTime dTime;
                        DateTime dToday = DateTime.Now;
                        // Same cutoff idea at 02:00, but only one date is produced. At 01:15 the
                        // previous day is queried; at 03:00 the current day is queried.
                        DateTime.TryParse(DateTime.Now.ToString("dd/MM/yyyy", ptBR_Culture) + " 02:00 AM", out dTime);
                        
                        if (dTime >= dToday)
                        {
                            dToday = dToday.AddDays(-1);                            
                        }
                        cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));
                    }

                    // Dates are imported in list order. In the two-date case, today is imported
                    // before yesterday.
                    foreach (string item in cDatasConsulta)
                    { 
                        if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao))
                        {
                            // A session id is requested only when the record has none. It is
                            // stored on the record, so later dates in this loop and later calls
                            // reuse it. If the request still yields null or empty, the pass ends
                            // and the flag stays false.
                            pIntegxmlemitxml.idsessao = BuscarIDSessao(oFilialE, pIntegxmlemitxml, pTransacao, plog);

                             if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao))
                                return;                           
                        }                            
                        
                        // The first argument is passed as an empty string. The date goes in as a
                        // "yyyy-MM-dd" string.
                        ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_MDFe("", item, pIntegxmlemitxml, oFilialE, pTransacao, plog);                        
                    }
                }
                // Reached only when every date was handed to the import call without an exception
                // escaping.
                bImportacaoConcluida = true;
                return;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the record's group, company, branch and id, plus the
                // Windows event log and source settings, and then swallowed.
                plog.GravarLog(
                   enuTipoLog.erro,
                  ToString() + ".ProcessarImportacaoHBSIS_MDFe",
                  null,
                  null,
                  null,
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
                  pIntegxmlemitxml.id,
                  ex,
                  ConsultarImportarDocumento.EventoWindowsLog,
                  ConsultarImportarDocumento.EventoWindowsFonte);
            }
            finally
            {
                // Runs after success and also after early returns or a logged exception. The flag
                // check limits the date bookkeeping to fully completed passes in specific-date
                // mode.
                if (pIntegxmlemitxml.consultardataespecifica == 1 && bImportacaoConcluida)
                {
                    using (Repositorio.DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio pRepositorio = new Repositorio.DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                    {
                        Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pEntidadeAtualizar = null;
                        // The record is reloaded by id rather than taken from the parameter. The
                        // update then works on the stored row, and only the two named columns are
                        // sent.
                        pEntidadeAtualizar = pRepositorio.Find(pIntegxmlemitxml.id);

                        if (pEntidadeAtualizar != null && pEntidadeAtualizar.dtdataespecifica != null)
                        {
                            // Moves through past days one per successful pass. Example: a date
                            // three days before today becomes two days before after this pass.
                            // Later passes move it on until it reaches today, and the pass for
                            // today turns the mode off.
                            if (pEntidadeAtualizar.dtdataespecifica < DateTime.Today)
                            {
                                cMensagem = string.Format("Data específica incrementada: {0}.", pEntidadeAtualizar.dtdataespecifica.Value.AddDays(1).ToString("dd/MM/yyyy"));
                                plog.GravarLog(enuTipoLog.informacao, ToString() + ".ProcessarImportacaoHBSIS", cMensagem, null, null,
                                pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);

                                pEntidadeAtualizar.dtdataespecifica = pEntidadeAtualizar.dtdataespecifica.Value.AddDays(1);

                            }
                            else
                            {
                                cMensagem = string.Format("Data específica desmarcada.");
                                plog.GravarLog(enuTipoLog.informacao, ToString() + ".ProcessarImportacaoHBSIS", cMensagem, null, null,
                                pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);

                                // Any value other than 1 keeps the next pass out of specific-date
                                // mode. Clearing the date here keeps the mode and date consistent.
                                pEntidadeAtualizar.consultardataespecifica = 2;
                                pEntidadeAtualizar.dtdataespecifica = null;
                            }

                            // Only consultardataespecifica and dtdataespecifica are marked for
                            // update. SaveAll then writes them through the transaction's context.
                            pRepositorio.Atualizar(pEntidadeAtualizar, nameof(pEntidadeAtualizar.consultardataespecifica), nameof(pEntidadeAtualizar.dtdataespecifica));
                            pRepositorio.SaveAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the MDFe method above, but it uses the CTe download URL field and the CTe
        /// import routine. Errors are logged under this method's name and, as above, never
        /// rethrown.
        /// </summary>
        private void ProcessarImportacaoHBSIS_CTe(Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegxmlemitxml, Transacao pTransacao, LogIncluir plog)
        {
            bool bImportacaoConcluida = false;
            List<string> cDatasConsulta = new List<string>();            
            string cMensagem = "";

            try
            {
                // Sets the shared authentication URL and the CTe-specific download URL on the
                // instance. The selection is the same as for MDFe: only the value 1 picks the
                // Producao URLs.
                if (pIntegxmlemitxml.ambienteemissao == 1)
                {
                    cUrlWebServiceAutenticacao = ParametroSistema.UrlProducaoWSUnidocsAutenticacao;
                    cUrlWebServiceConsultaDownloadCTe = ParametroSistema.UrlProducaoWSUnidocsConsultaDownloadCTe;
                }
                else
                {
                    cUrlWebServiceAutenticacao = ParametroSistema.UrlHomologWSUnidocsAutenticacao;
                    cUrlWebServiceConsultaDownloadCTe = ParametroSistema.UrlHomologWSUnidocsConsultaDownloadCTe;
                }

                using (Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe.WsConsultaDownloadCTe wsDownload = new Repositorio.Services.WS.Unidocs.ConsultaDownloadCTe.WsConsultaDownloadCTe())
                {
                    wsDownload.Url = cUrlWebServiceConsultaDownloadCTe;
                    wsDownload.Timeout = ParametroSistema.TimeOutClientWebService;
                    filial oFilialE = null;

                    using (filialRepositorio oFilialRepositorio = new filialRepositorio(pTransacao.getContext()))
                    {
                        oFilialE = oFilialRepositorio.Find(pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial);
                    }

                    var ptBR_Culture = new System.Globalization.CultureInfo("pt-BR");
                    
                    // A specific date set on the record takes priority over both time-of-day rules
                    // below.
                    if (pIntegxmlemitxml.consultardataespecifica == 1)
                    {
                        if (pIntegxmlemitxml.dtdataespecifica == null)
                        {
                            cMensagem = string.Format("Data específica para importação não definida.");
                            plog.GravarLog(enuTipoLog.aviso, ToString() + ".ImportarDocumentoEletronicoEmitidoHBSIS", cMensagem, null, null,
                            pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);
                            return;
                        }
                        cDatasConsulta.Add(pIntegxmlemitxml.dtdataespecifica.Value.ToString("yyyy-MM-dd", ptBR_Culture));
                    }
                    else if (ParametroSistema.IntegracaoWS_BuscarDocumentoDiaAnterior)
                    {
                        DateTime dTime;
                        DateTime dToday = DateTime.Now;
                        // With the 11:59 AM cutoff, a pass before noon also covers yesterday, and
                        // from noon on it covers only today.
                        DateTime.TryParse(DateTime.Now.ToString("dd/MM/yyyy", ptBR_Culture) + " 11:59 AM", out dTime);
                        cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));

                        if (dTime >= dToday)
                        {
                            dToday = dToday.AddDays(-1);
                            cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));
                        }
                    }
                    else
                    {
                        DateTime dTime;
                        DateTime dToday = DateTime.Now;
                        // With the 02:00 cutoff, a single date is chosen: yesterday before 02:00,
                        // today afterwards.
                        DateTime.TryParse(DateTime.Now.ToString("dd/MM/yyyy", ptBR_Culture) + " 02:00 AM", out dTime);

                        if (dTime >= dToday)
                        {
                            dToday = dToday.AddDays(-1);
                        }
                        cDatasConsulta.Add(dToday.ToString("yyyy-MM-dd", ptBR_Culture));
                    }

                    foreach (string item in cDatasConsulta)
                    {
                        if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao))
                        {
                            // As in the MDFe method, the session id is fetched once and kept on
                            // the record. A failed fetch ends the pass without touching the
                            // specific-date setting.
                            pIntegxmlemitxml.idsessao = BuscarIDSessao(oFilialE, pIntegxmlemitxml, pTransacao, plog);

                            if (string.IsNullOrEmpty(pIntegxmlemitxml.idsessao))
                                return;
                        }

                        ImportarDocumentoEletronicoEmitidoZALVETRA_Embarcador_CTe("", item, pIntegxmlemitxml, oFilialE, pTransacao, plog);
                    }
                }
                // Setting the flag here is what allows the finally block to advance or clear the
                // specific date.
                bImportacaoConcluida = true;
                return;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so control moves straight to the finally
                // block with the flag still false.
                plog.GravarLog(
                   enuTipoLog.erro,
                  ToString() + ".ProcessarImportacaoHBSIS_CTe",
                  null,
                  null,
                  null,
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
                  pIntegxmlemitxml.id,
                  ex,
                  ConsultarImportarDocumento.EventoWindowsLog,
                  ConsultarImportarDocumento.EventoWindowsFonte);
            }
            finally
            {
                // Bookkeeping applies only in specific-date mode and only after a complete pass.
                if (pIntegxmlemitxml.consultardataespecifica == 1 && bImportacaoConcluida)
                {
                    using (Repositorio.DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio pRepositorio = new Repositorio.DAL.Repositorios.integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                    {
                        Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pEntidadeAtualizar = null;
                        pEntidadeAtualizar = pRepositorio.Find(pIntegxmlemitxml.id);

                        if (pEntidadeAtualizar != null && pEntidadeAtualizar.dtdataespecifica != null)
                        {
                            // The comparison is against DateTime.Today, which has no time part. A
                            // stored date with a time later on today's date is therefore not less
                            // than today, and the mode is switched off.
                            if (pEntidadeAtualizar.dtdataespecifica < DateTime.Today)
                            {
                                cMensagem = string.Format("Data específica incrementada: {0}.", pEntidadeAtualizar.dtdataespecifica.Value.AddDays(1).ToString("dd/MM/yyyy"));
                                plog.GravarLog(enuTipoLog.informacao, ToString() + ".ProcessarImportacaoHBSIS", cMensagem, null, null,
                                pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);

                                pEntidadeAtualizar.dtdataespecifica = pEntidadeAtualizar.dtdataespecifica.Value.AddDays(1);
                            }
                            else
                            {
                                cMensagem = string.Format("Data específica desmarcada.");
                                plog.GravarLog(enuTipoLog.informacao, ToString() + ".ProcessarImportacaoHBSIS", cMensagem, null, null,
                                pIntegxmlemitxml.grupo, pIntegxmlemitxml.empresa, pIntegxmlemitxml.filial, null, null, null, null, null, null, null, pIntegxmlemitxml.id);

                                pEntidadeAtualizar.consultardataespecifica = 2;
                                pEntidadeAtualizar.dtdataespecifica = null;
                            }

                            // Both columns are written even when only the date changed, which
                            // keeps the stored pair in step.
                            pRepositorio.Atualizar(pEntidadeAtualizar, nameof(pEntidadeAtualizar.consultardataespecifica), nameof(pEntidadeAtualizar.dtdataespecifica));
                            pRepositorio.SaveAll();
                        }
                    }
                }
            }
        }

        #endregion

    }
}

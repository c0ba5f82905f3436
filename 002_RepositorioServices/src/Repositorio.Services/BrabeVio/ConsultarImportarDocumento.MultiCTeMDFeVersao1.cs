/*
 * Imports MDFe documents from a MultiCTe web service and runs a background loop for the CYVELOR
 * integration. The MDFe import picks the production or homologation URL, queries protocol numbers
 * for a single day, fetches their XML in batches of ten and stores emission and cancellation
 * documents through IncluirXmlDocumentoEletronico. When the record is set to query a specific date
 * and the protocol query succeeds, that date moves forward one day after each run until it reaches
 * today, and then the option is turned off. The CYVELOR loop opens a new transaction and log for
 * each cycle, imports orders and then generates collections. It sleeps between cycles until
 * bNonStop turns false or the integration is disabled.
 */
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.MultiCTe.CTe.Versao1;
using Services.WS.MultiCTe.MDFe.Versao1;
using Services.WS.MultiCTe.NFCom.Versao1;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        #region multicte
        /// <summary>
        /// Imports the MDFe XML of one integration record for one day, using the given transaction
        /// and log; errors are logged and never rethrown to the caller.
        /// </summary>
        private void ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao1(Repositorio.Entidades.Repositorios.integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml, Transacao pTransacao, LogIncluir plog)
        {
            String sMensagem = "";
            // Only true once the protocol list has been read successfully; the finally block uses
            // it to decide whether to advance the specific date.
            Boolean bProcessado = false;
            try
            {
                String WsTransmisao;

                // Any environment other than production uses the homologation URL.
                if (pIntegXmlEmitxml.ambienteemissao == (Int32)enuAmbiente.Producao) //PRODUÇÃO
                    WsTransmisao = pIntegXmlEmitxml.urlwebserviceproducao;
                else
                    WsTransmisao = pIntegXmlEmitxml.urlwebservicehomologacao;

                // The using block disposes the service client after all batches are processed.
                using (var ws = new global::Services.WS.MultiCTe.MDFe.Versao1.MDFe())
                {
                    // Removes a trailing "/definitions?singlewsdl" (in any letter case) from the
                    // stored URL, so an address that points to the WSDL is used as the service
                    // endpoint.
                    ws.Url = System.Text.RegularExpressions.Regex.Replace(WsTransmisao, "([/]definitions[?]singlewsdl)", "", RegexOptions.IgnoreCase);
                    ws.Timeout = ParametroSistema.TimeOutClientWebService;

                    var dtConsulta = "";
                    // pt-BR culture together with the "dd/MM/yyyy" pattern gives the day-first
                    // date text sent to the service.
                    var culture = (CultureInfo)CultureInfo.CreateSpecificCulture("pt-BR");
                    // In specific-date mode a missing date stops the import before any service
                    // call, and the record is left unchanged.
                    if (Convert.ToInt32(pIntegXmlEmitxml.consultardataespecifica) == (Int32)enuMensagemConfirmacao.Sim)
                    {
                        if (!pIntegXmlEmitxml.dtdataespecifica.HasValue)
                        {
                            sMensagem = String.Format("Data específica para importação não definida.");
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", sMensagem, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id));
                            return;
                        }
                        else
                            dtConsulta = pIntegXmlEmitxml.dtdataespecifica.Value.ToString("dd/MM/yyyy", culture);
                    }
                    else
                        dtConsulta = DateTime.Now.ToString("dd/MM/yyyy", culture);

                    Repositorio.Entidades.Repositorios.filial oFilial = null;
                    // The branch's cnpj and the record's senha are the credentials for both
                    // service calls.
                    using (var oFilialRepositorio = new Repositorio.DAL.Repositorios.filialRepositorio(pTransacao.getContext()))
                        oFilial = oFilialRepositorio.Find(pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial);

                    global::Services.WS.MultiCTe.MDFe.Versao1.RetornoOfArrayOfintuHEDJ7Dj retProtocolos = null;
                    try
                    {
                        // A thrown exception here, such as a timeout, logs the URL that was used
                        // and returns with bProcessado still false, so the specific date is not
                        // advanced.
                        retProtocolos = ws.ObterProtocolos(oFilial.cnpj, pIntegXmlEmitxml.senha, dtConsulta, dtConsulta, null);
                    }
                    catch (Exception ex2)
                    {
                        sMensagem = String.Format("Url WebService: {0},",
                            ws.Url);
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe.AcessoWebService", sMensagem, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id), ex2, EventoWindowsLog, EventoWindowsFonte);
                        return;
                    }

                    // A reply with Status false is logged with the service message and ends the
                    // run without advancing the date.
                    if (!retProtocolos.Status)
                    {
                        sMensagem = String.Format("Ocorreu um erro ao ObterProtocolos, Status: {0}, Mensagem: {1}.",
                                    retProtocolos.Status, retProtocolos.Mensagem);
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", sMensagem, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id));
                        return;
                    }
                    // From here on the date may advance even if some items fail later; only a
                    // failed ObterXML batch or an outer exception clears this flag.
                    bProcessado = true;
                    //Grupo as chaves em 10
                    var arrProtocolosTratados = new List<System.Collections.Generic.List<Int32>>();
                    var arrProtocolosXML = new List<Int32>();
                    foreach (var item in retProtocolos.Objeto)
                    {
                        arrProtocolosXML.Add(item);
                        // Once a batch reaches ten it is stored and a new list is started, so no
                        // batch holds more than ten protocols.
                        if (arrProtocolosXML.Count() == 10)
                        {
                            arrProtocolosTratados.Add(arrProtocolosXML);
                            arrProtocolosXML = new List<int>();
                        }
                    }
                    // Stores the last, incomplete batch; nothing is added when the count is an
                    // exact multiple of ten.
                    if (arrProtocolosXML.Count() > 0)
                        arrProtocolosTratados.Add(arrProtocolosXML);

                    foreach (var arrProtocolo in arrProtocolosTratados)
                    {
                        var retXML = ws.ObterXML(oFilial.cnpj, pIntegXmlEmitxml.senha, arrProtocolo.ToArray());
                        // A failed batch is logged and clears bProcessado, but the loop moves on
                        // and still requests the remaining batches.
                        if (!retXML.Status)
                        {
                            sMensagem = String.Format("Ocorreu um erro ao ObterXML, Status: {0}, Mensagem: {1}.",
                                            retXML.Status, retXML.Mensagem);
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", sMensagem, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id));
                            bProcessado = false;
                        }
                        else
                        {
                            foreach (var item in retXML.Objeto)
                            {
                                // Each item has its own catch, so one bad XML does not stop the
                                // other items in the batch.
                                try
                                {
                                    //Processa Evento
                                    if (item.TipoXML == global::Services.WS.MultiCTe.MDFe.Versao1.TipoXML.Emissao)
                                    {
                                        try
                                        {
                                            var xmlDoc = new XmlDocument();
                                            // LoadXml throws on malformed text, and the inner
                                            // catch logs the error and goes on to the next item.
                                            xmlDoc.LoadXml(item.XML);
                                            IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo,
                                                                                pIntegXmlEmitxml.empresa,
                                                                                pIntegXmlEmitxml.filial,
                                                                                xmlDoc,
                                                                                item.Chave,
                                                                                11, null, null, null, null, null);
                                        }
                                        catch (Exception ex)
                                        {
                                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe.Emissao", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id), ex, EventoWindowsLog, EventoWindowsFonte);
                                        }
                                    }
                                    if (item.TipoXML == global::Services.WS.MultiCTe.MDFe.Versao1.TipoXML.Cancelamento)
                                    {
                                        try
                                        {
                                            var xmlDoc = new XmlDocument();
                                            xmlDoc.LoadXml(item.XML);
                                            IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo,
                                                                                pIntegXmlEmitxml.empresa,
                                                                                pIntegXmlEmitxml.filial,
                                                                                xmlDoc,
                                                                                item.Chave,
                                                                                11, null, null, null, null, null);
                                        }
                                        catch (Exception ex)
                                        {
                                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe.Cancelamento", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id), ex, EventoWindowsLog, EventoWindowsFonte);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id), ex, EventoWindowsLog, EventoWindowsFonte);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception anywhere above keeps the specific date from advancing.
                bProcessado = false;
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(pIntegXmlEmitxml.id), ex, EventoWindowsLog, EventoWindowsFonte);
            }
            finally
            {
                // The finally block also runs after the early returns, but those happen while
                // bProcessado is still false, so only a run whose protocol query succeeded reaches
                // the update.
                if (bProcessado && pIntegXmlEmitxml.consultardataespecifica == (Int32)enuMensagemConfirmacao.Sim)
                {
                    using (var oIntegXmlEmitxmlRepositorio = new integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                    {
                        // Reads the record again by id so that the update is applied to the
                        // current stored row.
                        var iIntegXmlEmitxml = oIntegXmlEmitxmlRepositorio.Find(pIntegXmlEmitxml.id);
                        if (iIntegXmlEmitxml != null)
                        {
                            if (iIntegXmlEmitxml.dtdataespecifica.HasValue)
                            {
                                // Example: a date two days back becomes yesterday after one run,
                                // then today after the next; the run for today then turns the
                                // option off.
                                if (iIntegXmlEmitxml.dtdataespecifica < DateTime.Today)
                                {
                                    sMensagem = String.Format("Data específica incrementada: {0}.", iIntegXmlEmitxml.dtdataespecifica.Value.AddDays(+1).ToString("dd/MM/yyyy"));
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", sMensagem, null, null, iIntegXmlEmitxml.grupo, iIntegXmlEmitxml.empresa, iIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(iIntegXmlEmitxml.id));

                                    iIntegXmlEmitxml.dtdataespecifica = iIntegXmlEmitxml.dtdataespecifica.Value.AddDays(+1);
                                }
                                else
                                {
                                    sMensagem = String.Format("Data específica desmarcada.");
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe", sMensagem, null, null, iIntegXmlEmitxml.grupo, iIntegXmlEmitxml.empresa, iIntegXmlEmitxml.filial, null, null, null, null, null, null, null, Convert.ToInt64(iIntegXmlEmitxml.id));

                                    // Once the specific date has caught up with today, later runs
                                    // fall back to querying the current date.
                                    iIntegXmlEmitxml.consultardataespecifica = (Int32)enuMensagemConfirmacao.Nao;
                                    iIntegXmlEmitxml.dtdataespecifica = null;
                                }
                                // Only the two date-mode columns are marked for update, and
                                // SaveAll then saves them.
                                oIntegXmlEmitxmlRepositorio.Atualizar(iIntegXmlEmitxml, "consultardataespecifica", "dtdataespecifica");
                                oIntegXmlEmitxmlRepositorio.SaveAll();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region CYVELOR
        /// <summary>
        /// Thread body that repeats the CYVELOR order import and collection generation until it is
        /// stopped.
        /// </summary>
        private void ThreadIntegracaoCYVELOR()
        {
            try
            {
                // bNonStop is checked before each cycle; clearing it ends the loop after the
                // current cycle.
                while (bNonStop)
                {
                    // Each cycle gets a new transaction, which is disposed before the thread
                    // sleeps.
                    using (var mTrans = new Transacao())
                    {
                        // The log writes through the context of this cycle's transaction.
                        var plog = new LogIncluir(enuCodigoServico.IDEEService, EventoWindowsLog, EventoWindowsFonte, mTrans.getContext());
                        // Sends the transaction's procedure log messages to this cycle's log.
                        mTrans.SetProcedureLog(new System.Action<string>(plog.GravaLog));
                        try
                        {
                            // Order import runs first; if it throws, collection generation is
                            // skipped for that cycle.
                            ProcessarIntegracaoCYVELOR_ImportarPedido(mTrans, plog);
                            ProcessarIntegracaoCYVELOR_GerarColeta(mTrans, plog);
                        }
                        catch (Exception ex)
                        {
                            // The error is logged and the loop continues, so a failing cycle does
                            // not end the thread.
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ThreadIntegracaoCYVELOR", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }

                    // The setting is read again on every cycle, so turning the integration off
                    // stops the thread after the current cycle.
                    if (!ParametroSistema.HabilitarIntegracaoCYVELOR)
                        break;

                    // bNonStop is checked again so that the thread does not sleep when a stop was
                    // requested during the cycle.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoCYVELOR));
                }
            }
            catch (Exception ex)
            {
                // Only errors outside the per-cycle catch reach this point; they go to the Windows
                // event log and the thread ends.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        #endregion          
    }
}

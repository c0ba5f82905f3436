/*
 * Fetches documents from a SOAP web service one day at a time, in pages of 50, and passes each
 * returned XML to IncluirXmlDocumentoEletronico. The MDF-e entry method takes the URL and token
 * from the integration record, chooses the day to query and calls ProcessaChamadaWs_MDFe.
 * ProcessaChamadaWs does the same paging for the CT-e search. Each paging method calls a static
 * Get method, which builds the envelope, posts it through CreateWebRequest and
 * InsertSoapEnvelopeIntoWebRequest, waits with a timeout and deserializes the reply. Failures are
 * written through the LogIncluir passed down, so one bad document does not stop the rest of its
 * page.
 */
using System;
using System.Windows.Forms;
using Repositorio.Services.Maintenance;
using System.Management;
using static Repositorio.Services.Maintenance.Enums;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Maintenance;
using Repositorio.Entidades.Repositorios.Base;
using System.IO;
using System.Xml.Serialization;
using System.Net.Mail;
using HtmlAgilityPack;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Util;
using Repositorio.Entidades;
using Microsoft.IdentityModel.Tokens;
using System.Xml;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using Repositorio.Entidades.BrabeVio.MULTICTE;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// Imports one page of the CT-e period search for a single day, starting at record
        /// qtdInicialPaginacao, then recurses for the next page. Returns false when the call throws
        /// or the reply's Status is false, and true once the last page is done. A recursive call's
        /// result is returned as is, so a failure on a later page yields false even though earlier
        /// pages were already imported.
        /// </summary>
        private bool ProcessaChamadaWs(
            integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml,
            Transacao pTransacao,
            LogIncluir plog,
            string pUrlWebService,
            int pTimeOutWs,
            string pDataConsula,
            string pToken,
            filial pFilial, int qtdInicialPaginacao = 0)
        {
            string vMensagemRetornoLog = "";
            Entidades.BrabeVio.MULTICTE.Envelope retornoRequisicao = null;
            try
            {
                // The same date is passed as both start and end of the period, and the page size
                // is left at the default limit of 50.
                retornoRequisicao = GetBuscarCTesPorPeriodo(pUrlWebService, pToken, pDataConsula, pDataConsula, qtdInicialPaginacao, pTimeOutWs);
            }
            catch (Exception ex)
            {
                // Any exception from the request ends this page and all later pages with false
                // after the URL is logged. This includes the WebException raised after a timeout
                // aborts the request.
                vMensagemRetornoLog = String.Format("Url WebService: {0},", pUrlWebService);
                plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.AcessoWebService"), vMensagemRetornoLog, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                return false;
            }

            // A reply that arrives but reports Status false is treated as a failure, and its
            // Mensagem text goes into the log.
            if (!retornoRequisicao.Body.BuscarCTesPorPeriodoResponse.BuscarCTesPorPeriodoResult.Status)
            {
                vMensagemRetornoLog = string.Format("Ocorreu um erro ao BuscarCTesPorPeriodo, Status: {0}, Mensagem: {1}.",
                                                retornoRequisicao.Body.BuscarCTesPorPeriodoResponse.BuscarCTesPorPeriodoResult.Status,
                                                retornoRequisicao.Body.BuscarCTesPorPeriodoResponse.BuscarCTesPorPeriodoResult.Mensagem);
                plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe"), vMensagemRetornoLog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id, null);
                return false;
            }

            // Each item is handled in its own try block, so an error on one document is logged and
            // the loop moves on to the next.
            foreach (var ctes in retornoRequisicao.Body.BuscarCTesPorPeriodoResponse.BuscarCTesPorPeriodoResult.Objeto.Itens)
            {
                try
                {
                    // The situation is compared in upper case, so any casing of the word matches.
                    // Items in any other situation are skipped without a log entry.
                    if (ctes.SituacaoCTeSefaz.ToUpper() == "AUTORIZADA")
                    {
                        //<--------------------------------Incluir CTe Emissao.- INICIO
                        try
                        {
                            XmlDocument xmldoc = new XmlDocument();
                            // LoadXml throws on malformed XML text. The catch below logs it under
                            // the Emissao name and only this item is lost.
                            xmldoc.LoadXml(ctes.XML);
                            this.IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, xmldoc, ctes.Chave, (int)enuTipoDocumentoEletronico.ConhecimentoTransporteEletronicoOutro);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.Emissao"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                        }
                        //<--------------------------------Incluir CTe Emissao.- FIM
                    }

                    // Cancelled documents take the same path as authorized ones, with the same key
                    // and document type. Only the log name differs when the import fails.
                    if (ctes.SituacaoCTeSefaz.ToUpper() == "CANCELADA")
                    {
                        try
                        {
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.LoadXml(ctes.XML);
                            this.IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, xmldoc, ctes.Chave, (int)enuTipoDocumentoEletronico.ConhecimentoTransporteEletronicoOutro);
                        }
                        catch (Exception ex)
                        {
                            plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.Cancelamento"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                        }
                    }

                }
                catch (Exception ex)
                {
                    //<--------------------LOG ERRO AO INCLUIR DOCUMENTO.- INI
                    plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                    //<--------------------LOG ERRO AO INCLUIR DOCUMENTO.- FIM

                }

            }

            // The offset moves by 50, the default limit sent in the envelope; if that limit
            // changes, this step must change with it or pages overlap or are skipped. Example:
            // with 120 records, calls run at offsets 0, 50 and 100, and at 150 the test 120 > 150
            // fails, so recursion stops.
            var qtdInicialPaginacaoAtual = qtdInicialPaginacao + 50;
            if (retornoRequisicao.Body.BuscarCTesPorPeriodoResponse.BuscarCTesPorPeriodoResult.Objeto.NumeroTotalDeRegistro > (qtdInicialPaginacaoAtual))
            {
                // The recursive call passes every argument unchanged except the new offset.
                return ProcessaChamadaWs(pIntegXmlEmitxml, pTransacao, plog, pUrlWebService, pTimeOutWs, pDataConsula, pToken, pFilial, qtdInicialPaginacaoAtual);

            }
            return true;
        }

        /// <summary>
        /// Sends one BuscarCTesPorPeriodo SOAP request and returns the deserialized Envelope. For
        /// the caller the call is synchronous: BeginGetResponse starts it and WaitOne blocks for up
        /// to pTimeOut milliseconds. Exceptions from the network, the wait or deserialization are
        /// not caught here and reach the caller.
        /// </summary>
        public static Repositorio.Entidades.BrabeVio.MULTICTE.Envelope
            GetBuscarCTesPorPeriodo(string pUrl, string pToken, string pDataInicial, string pDataFinal, int pInicioPaginacao, int pTimeOut, int pLimitePaginacao = 50)
        {
            string yourUri = pUrl;
            // Sent as the SOAPAction header alongside the envelope whose body names the
            // BuscarCTesPorPeriodo operation.
            string soapAction = "http://tempuri.org/ICTe/BuscarCTesPorPeriodo";
            XmlDocument soapEnvelopeDocument = CreateSoapEnvelope(pToken, pDataInicial, pDataFinal, pInicioPaginacao, pLimitePaginacao);
            HttpWebRequest webRequest = CreateWebRequest(yourUri, soapAction);
            // The body must be written before BeginGetResponse, because HttpWebRequest does not
            // allow the request stream to be opened once the response has been requested.
            InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDocument, webRequest);

            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);
            // If the wait runs out, the request is aborted, and EndGetResponse then throws a
            // WebException instead of returning a response.
            if (!asyncResult.AsyncWaitHandle.WaitOne(pTimeOut))
                webRequest.Abort();
            string soapResult;
            using (var webResponse = webRequest.EndGetResponse(asyncResult))
            {
                using (var rd = new StreamReader(webResponse.GetResponseStream()))
                {
                    soapResult = rd.ReadToEnd();
                }
                // The whole reply is read into a string first. A reply whose shape does not match
                // the Envelope type makes Deserialize throw InvalidOperationException.
                XmlSerializer deserializer = new XmlSerializer(typeof(Repositorio.Entidades.BrabeVio.MULTICTE.Envelope));
                System.IO.StringReader reader = null;
                reader = new System.IO.StringReader(soapResult);
                return (Repositorio.Entidades.BrabeVio.MULTICTE.Envelope)deserializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Builds a POST with the SOAPAction header and an XML content type, as SOAP 1.1 uses. The
        /// body is written later by InsertSoapEnvelopeIntoWebRequest.
        /// </summary>
        private static HttpWebRequest CreateWebRequest(string url, string action)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Headers.Add("SOAPAction", action);
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";
            return webRequest;
        }

        /// <summary>
        /// Builds the request envelope by formatting the parameters into a fixed template and
        /// parsing the result. The token goes into the header, and the dates, start offset and
        /// limit go into the body; the return type is fixed to XML and the two last fields are sent
        /// as nil. Values are inserted as raw text, so a token containing &lt; or &amp; makes
        /// LoadXml throw. Example: start 50 with limit 50 asks for records from offset 50.
        /// </summary>
        private static XmlDocument CreateSoapEnvelope(string pToken, string pDataInicial, string pDataFinal, int pInicioPaginacao, int pLimitePaginacao = 50)
        {
            XmlDocument soapEnvelopeDocument = new XmlDocument();
            soapEnvelopeDocument.LoadXml(string.Format(
                @"<soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:xsi=""http://www.w3.org/1999/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/1999/XMLSchema"">
                                                            <soap:Header>
                                                                <Token xmlns=""Token"">{0}</Token>
                                                            </soap:Header>
                                                            <soap:Body>
                                                                <BuscarCTesPorPeriodo xmlns=""http://tempuri.org/"">
                                                                    <dataInicial>{1}</dataInicial>
                                                                    <dataFinal>{2}</dataFinal>
                                                                    <tipoDocumentoRetorno>XML</tipoDocumentoRetorno>
                                                                    <inicio>{3}</inicio>
                                                                    <limite>{4}</limite>
                                                                    <codigoTipoOperacao xsi:nil=""true"" />
                                                                    <situacao xsi:nil=""true"" />
                                                                </BuscarCTesPorPeriodo>
                                                            </soap:Body>
                                                        </soap:Envelope>",
                pToken,
                pDataInicial,
                pDataFinal,
                pInicioPaginacao,
                pLimitePaginacao));

            return soapEnvelopeDocument;
        }

        /// <summary>
        /// Writes the envelope as the request body. Disposing the stream completes the body before
        /// the response is requested.
        /// </summary>
        private static void InsertSoapEnvelopeIntoWebRequest(XmlDocument soapEnvelopeXml, HttpWebRequest webRequest)
        {
            using (Stream stream = webRequest.GetRequestStream())
            {
                soapEnvelopeXml.Save(stream);
            }
        }

        /// <summary>
        /// Runs one MDF-e import for an integration record. It uses the production URL when
        /// ambienteemissao is 1 and the homologation URL otherwise, checks that the URL and the
        /// token held in senha are set, chooses the day and hands off to ProcessaChamadaWs_MDFe.
        /// Errors are logged rather than thrown. The finally block advances or clears the specific
        /// date only when the import returned true, so a failed day is queried again on the next
        /// run.
        /// </summary>
        private void ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2(
                integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml,
                Transacao pTransacao,
                LogIncluir plog)
        {
            string vMensagemRetornoLog = "";
            string vUrlWebService = "";
            bool vImportacaoConcluida = false;
            try
            {
                if (pIntegXmlEmitxml.ambienteemissao == 1)
                {
                    vUrlWebService = pIntegXmlEmitxml.urlwebserviceproducao;
                }
                else
                {
                    vUrlWebService = pIntegXmlEmitxml.urlwebservicehomologacao;
                }

                // An empty URL or token, or a missing specific date, ends the run with a log
                // entry. vImportacaoConcluida stays false, so the finally block leaves the record
                // unchanged.
                if (String.IsNullOrEmpty(vUrlWebService))
                {
                    vMensagemRetornoLog = String.Format("URL do webservice não definida.");
                    plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                    return;
                }

                if (String.IsNullOrEmpty(pIntegXmlEmitxml.senha))
                {
                    vMensagemRetornoLog = String.Format("Token não definido.");
                    plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                    return;
                }

                filial vFilial = null;
                using (filialRepositorio vRepositorioFilial = new filialRepositorio(pTransacao.getContext()))
                {
                    vFilial = vRepositorioFilial.Find(pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial);
                }

                string vdata = "";
                System.Globalization.CultureInfo cultures = new System.Globalization.CultureInfo("pt-BR");
                if (pIntegXmlEmitxml.consultardataespecifica == 1)
                {
                    if (!pIntegXmlEmitxml.dtdataespecifica.HasValue)
                    {
                        vMensagemRetornoLog = String.Format("Data específica para importação não definida.");
                        plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id);
                        return;
                    }

                    // Dates are sent as day-first text with a two-digit day and month and a
                    // four-digit year.
                    vdata = pIntegXmlEmitxml.dtdataespecifica.Value.ToString("dd/MM/yyyy", cultures);
                }
                else
                {

                    //Tipo DateTime
                    vdata = DateTime.Now.ToString("dd/MM/yyyy", cultures);
                }

                // The regex removes any /definitions?singlewsdl segment, regardless of case, so a
                // URL saved in that form is posted to the service address itself; other URLs pass
                // through unchanged. The timeout comes from TimeOutClientWebService and is used as
                // milliseconds by the wait.
                vImportacaoConcluida = ProcessaChamadaWs_MDFe(pIntegXmlEmitxml, pTransacao, plog, Regex.Replace(vUrlWebService, "([/]definitions[?]singlewsdl)", "", RegexOptions.IgnoreCase), this.ParametroSistema.TimeOutClientWebService,
                                    vdata, pIntegXmlEmitxml.senha, vFilial);
            }
            catch (Exception ex)
            {
                //<--------------------LOG ERRO CONTROLADO.- INI
                plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                //<--------------------LOG ERRO CONTROLADO.- FIM
            }
            finally
            {
                // Runs even after an early return or a caught exception. It changes the record
                // only when the import reported success in specific-date mode.
                if (pIntegXmlEmitxml.consultardataespecifica == 1 && vImportacaoConcluida)
                {
                    using (var rep = new integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
                    {
                        // The record is read again through a repository on the transaction's
                        // context, and only consultardataespecifica and dtdataespecifica are
                        // written back.
                        var item = rep.Find(pIntegXmlEmitxml.id);

                        if (item != null)
                        {
                            if (item.dtdataespecifica.HasValue)
                            {

                                // A date before today moves forward one day, so successive runs
                                // catch up one day each. Once the date reaches today, it is
                                // cleared and the flag set to Nao. Example: today is day 12 and
                                // the stored date is day 10; runs query 10, 11 and 12, and after
                                // the day-12 run the test fails and the flag is cleared.
                                if (item.dtdataespecifica < DateTime.Today)
                                {
                                    vMensagemRetornoLog = String.Format("Data específica incrementada: {0}.", item.dtdataespecifica.Value.AddDays(1).ToString("dd/MM/yyyy"));
                                    plog.GravarLog(enuTipoLog.Info, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, item.grupo, item.empresa, item.filial, null, null, null, null, null, null, null, item.id);

                                    item.dtdataespecifica = item.dtdataespecifica.Value.AddDays(1);
                                }
                                else
                                {
                                    vMensagemRetornoLog = String.Format("Data específica desmarcada.");
                                    plog.GravarLog(enuTipoLog.Info, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, item.grupo, item.empresa, item.filial, null, null, null, null, null, null, null, item.id);

                                    item.consultardataespecifica = (int)Repositorio.Util.enuSimNao.Nao;
                                    item.dtdataespecifica = null;
                                }

                                rep.Atualizar(item, new string[] { "consultardataespecifica", "dtdataespecifica" });
                                rep.SaveAll();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same request flow as GetBuscarCTesPorPeriodo, for the MDF-e operation. The envelope
        /// comes from CreateSoapEnvelope_MDFE and the reply is deserialized into the MDFe Envelope
        /// type. Timeout and error behaviour are the same, so an aborted request makes
        /// EndGetResponse throw.
        /// </summary>
        public static Repositorio.Entidades.BrabeVio.MULTICTE.MDFe.Envelope
            GetBuscarMDFesPorPeriodo(string pUrl, string pToken, string pDataInicial, string pDataFinal, int pInicioPaginacao, int pTimeOut, int pLimitePaginacao = 50)
        {
            string yourUri = pUrl;
            string soapAction = "http://tempuri.org/IMDFe/BuscarMDFesPorPeriodo";
            XmlDocument soapEnvelopeDocument = CreateSoapEnvelope_MDFE(pToken, pDataInicial, pDataFinal, pInicioPaginacao, pLimitePaginacao);
            HttpWebRequest webRequest = CreateWebRequest(yourUri, soapAction);
            InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDocument, webRequest);

            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);
            if (!asyncResult.AsyncWaitHandle.WaitOne(pTimeOut))
                webRequest.Abort();
            string soapResult;
            using (var webResponse = webRequest.EndGetResponse(asyncResult))
            {
                using (var rd = new StreamReader(webResponse.GetResponseStream()))
                {
                    soapResult = rd.ReadToEnd();
                }
                XmlSerializer deserializer = new XmlSerializer(typeof(Repositorio.Entidades.BrabeVio.MULTICTE.MDFe.Envelope));
                System.IO.StringReader reader = null;
                reader = new System.IO.StringReader(soapResult);
                return (Repositorio.Entidades.BrabeVio.MULTICTE.MDFe.Envelope)deserializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Paging counterpart of ProcessaChamadaWs for MDF-e. It has the same failure returns, the
        /// same step of 50 and the same recursion, but it imports every item whatever its
        /// situation.
        /// </summary>
        private bool ProcessaChamadaWs_MDFe(
            integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml,
            Transacao pTransacao,
            LogIncluir plog,
            string pUrlWebService,
            int pTimeOutWs,
            string pDataConsula,
            string pToken,
            filial pFilial, int qtdInicialPaginacao = 0)
        {
            string vMensagemRetornoLog = "";
            Repositorio.Entidades.BrabeVio.MULTICTE.MDFe.Envelope retornoRequisicao = null;
            try
            {
                retornoRequisicao = GetBuscarMDFesPorPeriodo(pUrlWebService, pToken, pDataConsula, pDataConsula, qtdInicialPaginacao, pTimeOutWs);
            }
            catch (Exception ex)
            {
                vMensagemRetornoLog = String.Format("Url WebService: {0},", pUrlWebService);
                plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2.AcessoWebService"), vMensagemRetornoLog, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                return false;
            }

            if (!retornoRequisicao.Body.BuscarMDFesPorPeriodoResponse.BuscarMDFesPorPeriodoResult.Status)
            {
                vMensagemRetornoLog = string.Format("Ocorreu um erro ao BuscarMDFesPorPeriodo, Status: {0}, Mensagem: {1}.",
                                                retornoRequisicao.Body.BuscarMDFesPorPeriodoResponse.BuscarMDFesPorPeriodoResult.Status,
                                                retornoRequisicao.Body.BuscarMDFesPorPeriodoResponse.BuscarMDFesPorPeriodoResult.Mensagem);
                plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), vMensagemRetornoLog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, pIntegXmlEmitxml.id, null);
                return false;
            }

            // Each item carries two XML fields, and both are stored under the same key and
            // document type, the authorization XML first.
            foreach (var ctes in retornoRequisicao.Body.BuscarMDFesPorPeriodoResponse.BuscarMDFesPorPeriodoResult.Objeto.Itens)
            {
                try
                {
                    //<--------------------------------Incluir MDFe Emissao.- INICIO
                    try
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.LoadXml(ctes.XMLAutorizacao);
                        this.IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, xmldoc, ctes.Chave, (int)enuTipoDocumentoEletronico.ConhecimentoTransporteEletronicoOutro);

                        XmlDocument xmldoc2 = new XmlDocument();
                        xmldoc2.LoadXml(ctes.XML);
                        this.IncluirXmlDocumentoEletronico(pTransacao, plog, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, xmldoc2, ctes.Chave, (int)enuTipoDocumentoEletronico.ConhecimentoTransporteEletronicoOutro);
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2.Emissao"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                    }
                    //<--------------------------------Incluir MDFe Emissao.- FIM

                }
                catch (Exception ex)
                {
                    //<--------------------LOG ERRO AO INCLUIR DOCUMENTO.- INI
                    plog.GravarLog(enuTipoLog.Error, (this.ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLMDFe_Versao2"), null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, null, null, null, null, null, null, null, pIntegXmlEmitxml.id, ex, ConsultarImportarDocumento.EventoWindowsLog, ConsultarImportarDocumento.EventoWindowsFonte, null);
                    //<--------------------LOG ERRO AO INCLUIR DOCUMENTO.- FIM

                }
            }

            // Example: with exactly 100 records, offset 0 leads to offset 50 because 100 > 50;
            // then 100 > 100 fails, so two calls cover records 0 to 99.
            var qtdInicialPaginacaoAtual = qtdInicialPaginacao + 50;
            if (retornoRequisicao.Body.BuscarMDFesPorPeriodoResponse.BuscarMDFesPorPeriodoResult.Objeto.NumeroTotalDeRegistro > (qtdInicialPaginacaoAtual))
            {
                return ProcessaChamadaWs_MDFe(pIntegXmlEmitxml, pTransacao, plog, pUrlWebService, pTimeOutWs, pDataConsula, pToken, pFilial, qtdInicialPaginacaoAtual);
            }
            return true;
        }
    }
}

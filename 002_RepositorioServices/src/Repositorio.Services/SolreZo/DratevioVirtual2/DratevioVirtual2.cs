/*
 * Wraps a remote document-service proxy and adds a local path for one document type and layout.
 * Most routing methods first open a Transacao and ask
 * fnc_documentoeletronicoversaolayout_retornarFuncao for a layout row. When that row shows nfce at
 * layout "4.00", the work runs in DocumentoEletronico inside the same transaction; otherwise the
 * transaction closes and the same arguments go to the drateVioVirtual2 proxy. The two batch
 * methods choose their branch from a stored documentoeletronicolote record instead, and the
 * remaining methods only forward to the proxy. The constructor sets up the proxy, log and
 * parameters that every method shares, and failures are logged and returned as an error result or
 * null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Repositorio.DAL.Contexto;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.Funcoes;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios.Enums;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Entidades.SolreZo.DratevioVirtual2;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Services.WS.Drateviovirtual2;
using Repositorio.Services.WS;

namespace Repositorio.Services.SolreZo.DratevioVirtual2
{
    /// <summary>
    /// Each instance owns one proxy object, and the proxy is released only through Dispose. Create
    /// it in a using block or dispose it when done. Every public method catches its own exceptions,
    /// so callers get results back and never handle thrown errors from this class.
    /// </summary>
    public class DratevioVirtual2 : IDisposable
    {
        /// <summary>
        /// Event-log name and source. They go unchanged to LogIncluir, to every DocumentoEletronico
        /// built here, and to each error GravarLog call in the catch blocks.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Supplies the four log-level flags and the URLEDIWS base for the proxy. The constructor
        /// builds a default when the caller passes none, so this field is never null afterwards.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Logger shared by all methods. Its GravaLog delegate is also handed to each Transacao and
        /// to the lote repository, so database-side logging goes to the same place as the
        /// method-level errors.
        /// </summary>
        private Maintenance.LogIncluir log;
        /// <summary>
        /// One proxy is reused by every call on this instance. Its Url and Timeout are set once in
        /// the constructor and never changed afterwards.
        /// </summary>
        private Repositorio.Services.WS.Drateviovirtual2.DrateVioVirtual2 drateVioVirtual2;

        public DratevioVirtual2(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // A null parameter object is replaced by one built from the same event-log names. This
            // keeps the reads of the log flags and URLEDIWS below from failing on null.
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            // Built only after ParametroSistema is settled, because it reads logDebug, logError,
            // logWarning and logSQL from it.
            log = new Maintenance.LogIncluir(Maintenance.Enums.enuCodigoServico.SolreZo,
                                             EventoWindowsLog, EventoWindowsFonte,
                                             null, true, ParametroSistema.logDebug,
                                             ParametroSistema.logError, ParametroSistema.logWarning,
                                             ParametroSistema.logSQL);

            drateVioVirtual2 = new Repositorio.Services.WS.Drateviovirtual2.DrateVioVirtual2();
            // Set once here, so every remote call made through this instance shares this Timeout
            // value. Changing it here affects all methods at once.
            drateVioVirtual2.Timeout = 600000;

            string urlEDIWS = ParametroSistema.URLEDIWS;

            // A null or empty URLEDIWS leaves the proxy's Url as the proxy class sets it. Only a
            // configured base replaces it.
            if (!string.IsNullOrEmpty(urlEDIWS))
            {
                // The slash is added only when it is missing, so the join below never produces a
                // double slash. For example, a base of "srv/app" becomes "srv/app/", while
                // "srv/app/" is left alone; both end as
                // "srv/app/DrateVio/EDIWS/DrateVioVirtual2.asmx". An empty string never gets here,
                // so Length - 1 is at least 0.
                if (urlEDIWS.Substring(urlEDIWS.Length - 1, 1) != "/")
                {
                    urlEDIWS = urlEDIWS + "/";
                }

                drateVioVirtual2.Url = urlEDIWS + "DrateVio/EDIWS/DrateVioVirtual2.asmx";
            }
        }

        /// <summary>
        /// Cancels a document in two stages: a layout lookup first, then either the local
        /// DocumentoEletronico cancel or the proxy. A failed lookup returns CodigoRetorno false
        /// with the database message. An exception in any stage, local or remote, is logged and
        /// folded into the same false result, so callers check CodigoRetorno rather than catching.
        /// </summary>
        public RetornoDrateVioVirtual2Simples CancelamentoDocumentoEletronico(string pChaveAcessoWS,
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
                                                                            string pJustificativa)
        {
            // Used only on the early-return and catch paths. A successful call returns the object
            // built by DocumentoEletronico or by the proxy, not this one.
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                // The transaction covers only the layout lookup and the local cancel. Returning
                // from inside the using disposes it after DocumentoEletronico finishes, so the
                // local cancel runs while the transaction is still open.
                using (var transacao = new Transacao())
                {
                    // Routes the transaction's procedure logging into the shared log before any
                    // database call runs.
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        // Queries by document type and the organization keys, with pOperacao 1 and
                        // no access key. The row's erro, mensagem and versaolayout decide the
                        // branch below. The whole row is also passed to the local cancel, so that
                        // cancel does not repeat the lookup.
                        fnc_documentoeletronicoversaolayout_retornar rowRetorno = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                pTipoDocumento,  //pTipoDocumento
                                                                                                pGrupo,          //pGrupo
                                                                                                pEmpresa,        //pEmpresa
                                                                                                pFilial,         //pFilial
                                                                                                pUnidade,        //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                1,    //pOperacao
                                                                                                null);//pChaveacessodocumento

                        // erro is compared with true, so a null erro counts as no error and the
                        // flow goes on to the version test.
                        if (rowRetorno.erro == true)
                        {
                            retorno.CodigoRetorno = false;
                            retorno.DescricaoRetorno = rowRetorno.mensagem;

                            return retorno;
                        }

                        // Only nfce at layout "4.00" is handled locally. Any other type, or nfce
                        // at any other layout, falls out of both using blocks to the proxy call.
                        // For example, pTipoDocumento nfce with versaolayout "3.10" goes to the
                        // proxy.
                        if (pTipoDocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && rowRetorno.versaolayout == "4.00")
                        {
                            // A new DocumentoEletronico is built for each call, with this
                            // instance's parameters, event-log names and the document type.
                            // Nothing is kept from one call to the next.
                            DocumentoEletronico documentoEletronico = new DocumentoEletronico(ParametroSistema,
                                                                                              EventoWindowsLog,
                                                                                              EventoWindowsFonte,
                                                                                              pTipoDocumento);

                            // Receives the open transaction, the shared log and the layout row
                            // along with all caller arguments. Its result is returned as is, and
                            // any exception it throws reaches the catch below.
                            return documentoEletronico.CancelamentoDocumentoEletronico(transacao,
                                                                                       log,
                                                                                       pChaveAcessoWS,
                                                                                       pTipoDocumento,
                                                                                       pGrupo,
                                                                                       pEmpresa,
                                                                                       pFilial,
                                                                                       pUnidade,
                                                                                       pCnpjCpfCodigo,
                                                                                       pDiferenciadorNumero,
                                                                                       pSerie,
                                                                                       pNumeroSequencia,
                                                                                       pCodigoUsuario,
                                                                                       pJustificativa,
                                                                                       rowRetorno);
                        }
                    }
                }

                // Reached only after the transaction has been disposed, so the remote call runs
                // with no local transaction open. All twelve caller arguments pass through
                // unchanged.
                return drateVioVirtual2.CancelamentoDocumentoEletronico(pChaveAcessoWS,
                                                                       pTipoDocumento,
                                                                       pGrupo,
                                                                       pEmpresa,
                                                                       pFilial,
                                                                       pUnidade,
                                                                       pCnpjCpfCodigo,
                                                                       pDiferenciadorNumero,
                                                                       pSerie,
                                                                       pNumeroSequencia,
                                                                       pCodigoUsuario,
                                                                       pJustificativa);
            }
            catch (Exception ex)
            {
                // The error is logged before the result is built, so the exception reaches the log
                // even if the caller ignores DescricaoRetorno.
                log.GravarLog(enuTipoLog.Error, ToString() + ".CancelamentoDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);

                // Each part is reduced to an empty string when missing, so the format call always
                // has four values. InnerException uses ToString, which gives its type, message and
                // stack rather than the message alone.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // The proxy URL goes into the fourth slot of the message, so a failure text shows
                // which endpoint this instance was using.
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Returns the document's XML root element, or null on any failure. Unlike the cancel
        /// method, it reports problems only through the log. The lookup here uses the access key
        /// alone.
        /// </summary>
        public XmlElement ConsultarDocumentoEletronico(string pChaveAcessoWS, string pChaveAcessoDocumento)
        {
            // A single XmlDocument is loaded by whichever branch runs, and the caller receives its
            // DocumentElement. That element stays owned by this document.
            XmlDocument xmlDocument = null;

            try
            {
                xmlDocument = new XmlDocument();
                
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        // All organization keys are null, pOperacao is 2 and the access key is
                        // given. The row itself therefore supplies the tipodocumento, grupo,
                        // empresa, filial and unidade used below.
                        fnc_documentoeletronicoversaolayout_retornar dadosDocumentoEletronico = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                null,            //pTipoDocumento
                                                                                                null,            //pGrupo
                                                                                                null,            //pEmpresa
                                                                                                null,            //pFilial
                                                                                                null,            //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                2,    //pOperacao
                                                                                                pChaveAcessoDocumento);
                        if (dadosDocumentoEletronico.erro == true)
                        {
                            // A failed lookup is logged as a warning carrying the access key, and
                            // null is returned. The caller cannot tell this apart from an
                            // exception or from a failed local query, since all three give null.
                            log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ConsultarDocumentoEletronico", null, dadosDocumentoEletronico.mensagem, null, null, null, null, null, null, null, null, null, null, pChaveAcessoDocumento);

                            return null;
                        }

                        // Here the type comes from the lookup row, not from a parameter. A null
                        // tipodocumento fails the equality test and goes to the proxy.
                        if (dadosDocumentoEletronico.tipodocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && dadosDocumentoEletronico.versaolayout == "4.00")
                        {
                            // The .Value reads require the row to have filled each key whenever it
                            // reports nfce at "4.00". A missing key throws
                            // InvalidOperationException, which the catch turns into a logged error
                            // and a null return. This call passes false;
                            // ConsultarDocumentoEletronicoTerceiro passes true in the same
                            // position.
                            var retornoConsultarDocumentoEletronico = new DocumentoEletronico(ParametroSistema, 
                                                  EventoWindowsLog, 
                                                  EventoWindowsFonte, 
                                                  dadosDocumentoEletronico.tipodocumento.Value).ConsultarDocumentoEletronico(transacao,
                                                                                                log,
                                                                                                dadosDocumentoEletronico.tipodocumento.Value,
                                                                                                dadosDocumentoEletronico.grupo.Value,
                                                                                                dadosDocumentoEletronico.empresa.Value,
                                                                                                dadosDocumentoEletronico.filial.Value,
                                                                                                dadosDocumentoEletronico.unidade.Value,
                                                                                                false,
                                                                                                pChaveAcessoDocumento,
                                                                                                dadosDocumentoEletronico);
                            // A local query that reports erro is logged as a warning with its own
                            // message and the access key, then null is returned.
                            if (retornoConsultarDocumentoEletronico.erro)
                            {
                                log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ConsultarDocumentoEletronico", null, retornoConsultarDocumentoEletronico.mensagem, null, null, null, null, null, null, null, null, null, null, pChaveAcessoDocumento);

                                return null;
                            }

                            // conteudoxml must hold well-formed XML. Otherwise LoadXml throws
                            // XmlException, which ends in the catch with a null result.
                            xmlDocument.LoadXml(retornoConsultarDocumentoEletronico.conteudoxml);

                            return xmlDocument.DocumentElement;
                        }
                    }
                }

                // The proxy returns an XmlNode, and its OuterXml is parsed again into the local
                // document. This way both branches return the root of an XmlDocument created by
                // this method. A null node would throw when OuterXml is read, which also ends as
                // null.
                XmlNode xmlRetorno = drateVioVirtual2.ConsultarDocumentoEletronico(pChaveAcessoWS, pChaveAcessoDocumento);
                xmlDocument.LoadXml(xmlRetorno.OuterXml);

                return xmlDocument.DocumentElement;
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Works like ConsultarDocumentoEletronico, but the caller supplies grupo, empresa, filial
        /// and unidade. These keys narrow the lookup and are forwarded to the proxy. The local call
        /// still takes its keys from the row the lookup returns.
        /// </summary>
        public XmlElement ConsultarDocumentoEletronicoTerceiro(string pChaveAcessoWS,
                                                               int pGrupo,
                                                               int pEmpresa,
                                                               int pFilial,
                                                               int pUnidade,
                                                               string pChaveAcessoDocumento)
        {
            
            XmlDocument xmlDocument = null;

            try
            {
                xmlDocument = new XmlDocument();
                
               using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        // Unlike the access-key-only query, this passes the caller's organization
                        // keys and pOperacao 1 together with the access key. The document type
                        // stays null, so it is read from the returned row.
                        fnc_documentoeletronicoversaolayout_retornar dadosDocumentoEletronico = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                null,            //pTipoDocumento
                                                                                                pGrupo,          //pGrupo
                                                                                                pEmpresa,        //pEmpresa
                                                                                                pFilial,         //pFilial
                                                                                                pUnidade,        //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                1, //pOperacao
                                                                                                pChaveAcessoDocumento);
                        if (dadosDocumentoEletronico.erro == true)
                        {
                            // Logged under the ".ConsultarDocumentoEletronico" tag. Entries from
                            // both query methods therefore appear under one name in the log, and
                            // the access key is what tells them apart.
                            log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ConsultarDocumentoEletronico", null, dadosDocumentoEletronico.mensagem, null, null, null, null, null, null, null, null, null, null, pChaveAcessoDocumento);

                            return null;
                        }

                        if (dadosDocumentoEletronico.tipodocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && dadosDocumentoEletronico.versaolayout == "4.00")
                        {
                            // Passes true where the plain query passes false. That flag is the
                            // only argument difference between the two local calls.
                            var retornoConsultarDocumentoEletronico = new DocumentoEletronico(ParametroSistema, 
                                                  EventoWindowsLog, 
                                                  EventoWindowsFonte, 
                                                  dadosDocumentoEletronico.tipodocumento.Value).ConsultarDocumentoEletronico(transacao,
                                                                                                log,
                                                                                                dadosDocumentoEletronico.tipodocumento.Value,
                                                                                                dadosDocumentoEletronico.grupo.Value,
                                                                                                dadosDocumentoEletronico.empresa.Value,
                                                                                                dadosDocumentoEletronico.filial.Value,
                                                                                                dadosDocumentoEletronico.unidade.Value,
                                                                                                true,
                                                                                                pChaveAcessoDocumento,
                                                                                                dadosDocumentoEletronico);
                            if (retornoConsultarDocumentoEletronico.erro)
                            {
                                log.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ConsultarDocumentoEletronico", null, retornoConsultarDocumentoEletronico.mensagem, null, null, null, null, null, null, null, null, null, null, pChaveAcessoDocumento);

                                return null;
                            }

                            xmlDocument.LoadXml(retornoConsultarDocumentoEletronico.conteudoxml);

                            return xmlDocument.DocumentElement;
                        }
                    }
                }

                // Forwards the caller's keys, not the keys from the lookup row, to a separate
                // proxy operation.
                XmlNode xmlRetorno = drateVioVirtual2.ConsultarDocumentoEletronicoTerceiro(pChaveAcessoWS, 
                                                                                          pGrupo,
                                                                                          pEmpresa,
                                                                                          pFilial,
                                                                                          pUnidade,
                                                                                          pChaveAcessoDocumento);
                xmlDocument.LoadXml(xmlRetorno.OuterXml);

                return xmlDocument.DocumentElement;
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConsultarDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Pure pass-through to the proxy, with no layout check and no transaction. An exception is
        /// logged and null is returned, so callers must test for null rather than CodigoRetorno.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarNFeDestinatario(int grupo, int empresa, int filial, int unidade)
        {
            try
            {
                return drateVioVirtual2.ConsultarNFeDestinatario(grupo, empresa, filial, unidade);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarNFeDestinatario", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Checks service status, routed like the cancel method but with pOperacao 2 and no access
        /// key in the lookup. The access key is used only if the call goes to the proxy.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarStatusServico(string pChaveAcessoWS, 
                                                                    int pTipoDocumento, 
                                                                    int pGrupo, 
                                                                    int pEmpresa, 
                                                                    int pFilial, 
                                                                    int pUnidade)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        fnc_documentoeletronicoversaolayout_retornar rowRetorno = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                pTipoDocumento,  //pTipoDocumento
                                                                                                pGrupo,          //pGrupo
                                                                                                pEmpresa,        //pEmpresa
                                                                                                pFilial,         //pFilial
                                                                                                pUnidade,        //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                2,    //pOperacao
                                                                                                null);//pChaveacessodocumento

                        // A failed lookup returns CodigoRetorno false with the row's mensagem. No
                        // log entry is written for it here, unlike the query methods.
                        if (rowRetorno.erro == true)
                        {
                            retorno.CodigoRetorno = false;
                            retorno.DescricaoRetorno = rowRetorno.mensagem;

                            return retorno;
                        }

                        if (pTipoDocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && rowRetorno.versaolayout == "4.00")
                        {
                            DocumentoEletronico documentoEletronico = new DocumentoEletronico(ParametroSistema, 
                                                                              EventoWindowsLog, 
                                                                              EventoWindowsFonte, 
                                                                              pTipoDocumento);

                            // The eighth argument is null here.
                            // ConsultarStatusServicoVirtualContigencia calls this same local
                            // method with its pServicoVirtualContingencia, so the two local paths
                            // differ only by that value.
                            return documentoEletronico.ConsultarStatusServico(transacao,
                                                                              log,
                                                                              pTipoDocumento,
                                                                              pGrupo,
                                                                              pEmpresa,
                                                                              pFilial,
                                                                              pUnidade,
                                                                              null,
                                                                              rowRetorno);
                        }
                    }
                }
                
                // Remote fallback, reached for any type or layout other than nfce at "4.00".
                return drateVioVirtual2.ConsultarStatusServico(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarStatusServico", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Checks contingency service status. It matches ConsultarStatusServico step for step,
        /// except that pServicoVirtualContingencia is forwarded to both the local method and a
        /// separate proxy operation.
        /// </summary>
        public RetornoDrateVioVirtual2Simples ConsultarStatusServicoVirtualContigencia(string pChaveAcessoWS,
                                                                                      int pTipoDocumento,
                                                                                      int pGrupo,
                                                                                      int pEmpresa,
                                                                                      int pFilial,
                                                                                      int pUnidade,
                                                                                      string pServicoVirtualContingencia)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        fnc_documentoeletronicoversaolayout_retornar rowRetorno = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                pTipoDocumento,  //pTipoDocumento
                                                                                                pGrupo,          //pGrupo
                                                                                                pEmpresa,        //pEmpresa
                                                                                                pFilial,         //pFilial
                                                                                                pUnidade,        //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                2,    //pOperacao
                                                                                                null);//pChaveacessodocumento

                        if (rowRetorno.erro == true)
                        {
                            retorno.CodigoRetorno = false;
                            retorno.DescricaoRetorno = rowRetorno.mensagem;

                            return retorno;
                        }

                        // Same routing test as the plain status check. Only nfce at "4.00" stays
                        // local.
                        if (pTipoDocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && rowRetorno.versaolayout == "4.00")
                        {
                            DocumentoEletronico documentoEletronico = new DocumentoEletronico(ParametroSistema, 
                                                                              EventoWindowsLog, 
                                                                              EventoWindowsFonte, 
                                                                              pTipoDocumento);

                            return documentoEletronico.ConsultarStatusServico(transacao,
                                                                              log,
                                                                              pTipoDocumento,
                                                                              pGrupo,
                                                                              pEmpresa,
                                                                              pFilial,
                                                                              pUnidade,
                                                                              pServicoVirtualContingencia,
                                                                              rowRetorno);
                        }
                    }
                }

                // Uses its own proxy operation rather than ConsultarStatusServico, so the remote
                // side receives the contingency name as a separate argument.
                return drateVioVirtual2.ConsultarStatusServicoVirtualContigencia(pChaveAcessoWS, 
                                                                                pTipoDocumento, 
                                                                                pGrupo, 
                                                                                pEmpresa, 
                                                                                pFilial, 
                                                                                pUnidade, 
                                                                                pServicoVirtualContingencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarStatusServicoVirtualContigencia", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Pass-through with the same null-on-exception behaviour as ConsultarNFeDestinatario. The
        /// fourth argument is forwarded as given.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatario(int grupo, int empresa, int filial, int usuarioMark)
        {
            try
            {
                return drateVioVirtual2.DownloadNFeDestinatario(grupo, empresa, filial, usuarioMark);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".DownloadNFeDestinatario", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Pass-through for a single sequence. An exception is logged and null is returned.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDestinatarioSeq(int grupo, int empresa, int filial, int sequencia)
        {
            try
            {
                return drateVioVirtual2.DownloadNFeDestinatarioSeq(grupo, empresa, filial, sequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".DownloadNFeDestinatarioSeq", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Pass-through with a different failure result from the neighbouring download methods. An
        /// exception returns a result with CodigoRetorno false and the composed message instead of
        /// null.
        /// </summary>
        public RetornoDrateVioVirtual2Simples DownloadNFeDistribuicaoDFe(int grupo, int empresa, int filial, string chaveAcesso)
        {
            // Created up front but used only by the catch. A successful call returns the proxy's
            // own object.
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                return drateVioVirtual2.DownloadNFeDistribuicaoDFe(grupo, empresa, filial, chaveAcesso);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".DownloadNFeDistribuicaoDFe", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Sends the event batch straight to the proxy. It returns the fuller
        /// RetornoDrateVioVirtual2 type, or null after a logged exception.
        /// </summary>
        public RetornoDrateVioVirtual2 EnviarEventoCCe(int grupo, int empresa, string uf, long numeroLote)
        {
            try
            {
                return drateVioVirtual2.EnviarEventoCCe(grupo, empresa, uf, numeroLote);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".EnviarEventoCCe", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Sends a batch. The branch depends on the stored batch record rather than a layout
        /// lookup. The batch must exist and still be pendente, and for eventocce the real document
        /// type is found through the batch document and its registered event. Every refusal returns
        /// SituacaoProcessamento.Item2 with a message and makes no call to either branch.
        /// </summary>
        public RetornoDrateVioVirtual2 EnviarLoteDocumentoEletronicoLote(string pChaveAcessoWS,
                                                                        int pGrupo,
                                                                        int pEmpresa,
                                                                        string pUF,
                                                                        int pTipoDocumento,
                                                                        long pNumeroLote)
        {
            RetornoDrateVioVirtual2 retorno = new RetornoDrateVioVirtual2();

            try
            {
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    // This repository is built from the log delegate rather than from
                    // transacao.getContext(). The two repositories opened below use the
                    // transaction's context instead.
                    using (var documentoeletronicoloteRepositorio = new documentoeletronicoloteRepositorio(log.GravaLog))
                    {
                        // Matched by grupo, empresa, uf, tipodocumento and numerolote.
                        // FirstOrDefault takes the first match if there are several and returns
                        // null if there are none, which the next test catches.
                        documentoeletronicolote docEleLote = documentoeletronicoloteRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.uf == pUF && x.tipodocumento == pTipoDocumento && x.numerolote == pNumeroLote).FirstOrDefault();
                        if (docEleLote == null)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = "Processo Abortado! Lote não encontrado.";
                            return retorno;
                        }

                        // Only a pendente batch may be sent. Any other situacao stops the method
                        // with the "already transmitted" message.
                        if (docEleLote.situacao != (int)enuTransmissaoLoteSituacao.pendente)
                        {
                            retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                            retorno.Mensagem = "Processo Abortado! Lote já foi transmitido.";
                            return retorno;
                        }

                        // Stays null unless the batch is eventocce. It is passed to the local
                        // method as is, so that method receives null for every other type.
                        documentoeletronicoeventoregistrado dadosEvento = null;
                        int tipoDocumento = 0;

                        // For an event batch, pTipoDocumento names the event, not the document it
                        // applies to. The two lookups below find the underlying document type
                        // through the registered event.
                        if (pTipoDocumento == (int)enuDocumentoEletronicoTipoDocumento.eventocce)
                        {
                            // Busca se o documento evento existe
                            documentoeletronicolote_documento docEleLoteDoc = null;

                            using (var documentoeletronicolote_documentoRepositorio = new documentoeletronicolote_documentoRepositorio(transacao.getContext()))
                            {
                                // Uses the same keys as the batch lookup. The first matching batch
                                // document supplies numerosequenciadocumento, which is the key
                                // into the registered events.
                                docEleLoteDoc = documentoeletronicolote_documentoRepositorio.Get(x => x.tipodocumento == pTipoDocumento && x.grupo == pGrupo && x.empresa == pEmpresa && x.uf == pUF && x.numerolote == pNumeroLote).FirstOrDefault();
                                if (docEleLoteDoc == null)
                                {
                                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                                    retorno.Mensagem = "Processo Abortado! Lote documento não encontrado.";

                                    return retorno;
                                }
                            }

                            using (var repElDocEveReg = new documentoeletronicoeventoregistradoRepositorio(transacao.getContext()))
                            {
                                // The lambda captures docEleLoteDoc, which was assigned and
                                // checked for null just above, so the query never reads a null
                                // record.
                                dadosEvento = repElDocEveReg.Get(x => x.sequencia == docEleLoteDoc.numerosequenciadocumento).FirstOrDefault();
                                if (dadosEvento == null)
                                {
                                    retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                                    retorno.Mensagem = "Processo Abortado! Registro do evento não encontrado.";

                                    return retorno;
                                }
                            }

                            // From here on, tipoDocumento holds the resolved document type, while
                            // pTipoDocumento still holds the event type.
                            tipoDocumento = dadosEvento.tipodocumento;
                        }
                        else
                        {
                            tipoDocumento = pTipoDocumento;
                        }

                        // Goes local only when the type is nfce or 171 and the batch's stored
                        // versaolayout is "4.00". The layout is read from the batch record, not
                        // from fnc_documentoeletronicoversaolayout_retornar.
                        if (new List<int>() { (int)enuDocumentoEletronicoTipoDocumento.nfce, 171 }.Contains(tipoDocumento) 
                        && docEleLote.versaolayout == "4.00")
                        {
                            // Built with the resolved tipoDocumento. The call below still passes
                            // pTipoDocumento, together with the batch record and the event record.
                            DocumentoEletronico documentoEletronico = new DocumentoEletronico(ParametroSistema,
                                                                              EventoWindowsLog,
                                                                              EventoWindowsFonte,
                                                                              tipoDocumento);

                            return documentoEletronico.EnviarLoteDocumentoEletronicoLote(transacao,
                                                                              log,
                                                                              pChaveAcessoWS,
                                                                              pGrupo,
                                                                              pEmpresa,
                                                                              pUF,
                                                                              pTipoDocumento,
                                                                              pNumeroLote,
                                                                              docEleLote,
                                                                              dadosEvento);
                        }
                    }
                }

                // A batch that passes the checks but fails the type or layout test goes to the
                // proxy with the original parameters. The checks above do not change anything the
                // proxy receives.
                return drateVioVirtual2.EnviarLoteDocumentoEletronicoLote(pChaveAcessoWS,
                                                                        pGrupo,
                                                                        pEmpresa,
                                                                        pUF,
                                                                        pTipoDocumento,
                                                                        pNumeroLote);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".EnviarLoteDocumentoEletronicoLote", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                // Exceptions use the same Item2 as the refusals above, so only the Mensagem text
                // tells a thrown error apart from a refusal in this method.
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;

                retorno.Mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Pass-through. A null result means the proxy threw and the error was logged.
        /// </summary>
        public string ExportXml(string chaveAcessoWS, int tipoDocumento, string chaveAcessoDocumento)
        {
            try
            {
                return drateVioVirtual2.ExportXml(chaveAcessoWS, tipoDocumento, chaveAcessoDocumento);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExportXml", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Pass-through for the cancellation XML. It returns null after a logged exception.
        /// </summary>
        public string ExportXmlCancelamento(string chaveAcessoWS, int tipoDocumento, string chaveAcessoDocumento)
        {
            try
            {
                return drateVioVirtual2.ExportXmlCancelamento(chaveAcessoWS, tipoDocumento, chaveAcessoDocumento);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExportXmlCancelamento", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Forwards all eleven values unchanged. dtEmissao stays a string and is neither parsed nor
        /// checked here.
        /// </summary>
        public string ExportXmlDynamic(int finalidade,
                                       int tipoDocumento,
                                       int grupo,
                                       int empresa,
                                       int filial,
                                       int unidade,
                                       string cnpjCpfCodigo,
                                       string dtEmissao,
                                       int diferenciadorNumero,
                                       int serie,
                                       int numeroSequencia)

        {
            try
            {
                return drateVioVirtual2.ExportXmlDynamic(finalidade, tipoDocumento, grupo, empresa, filial, unidade, cnpjCpfCodigo, dtEmissao, diferenciadorNumero, serie, numeroSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ExportXmlDynamic", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Pass-through whose exceptions become CodigoRetorno false with the composed message.
        /// </summary>
        public RetornoDrateVioVirtual2Simples InutilizarDocumento(string chaveAcessoWS, int tipoDocumento, string chaveAcesso, string justificativa)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                return drateVioVirtual2.InutilizarDocumento(chaveAcessoWS, tipoDocumento, chaveAcesso, justificativa);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".InutilizarDocumento", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Forwards numeroInicial and numeroFinal without checking their order or bounds here. An
        /// exception becomes CodigoRetorno false with the composed message.
        /// </summary>
        public RetornoDrateVioVirtual2Simples InutilizarFaixa(string chaveAcessoWS, int tipoDocumento, int grupo, int empresa, int filial, int unidade, int serie, int codigoUsuario, int ano, int numeroInicial, int numeroFinal, string justificativa)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                return drateVioVirtual2.InutilizarFaixa(chaveAcessoWS, tipoDocumento, grupo, empresa, filial, unidade, serie, codigoUsuario, ano, numeroInicial, numeroFinal, justificativa);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".InutilizarFaixa", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }
        
        /// <summary>
        /// ToList copies the collection the proxy returns into a List. A null collection would
        /// throw in ToList and, like any exception, end as a logged error and a null return.
        /// </summary>
        public List<RetornoDrateVioVirtual2Simples> InutilizarLote(string chaveAcessoWS, int tipoDocumento, int grupo, int empresa, string UF, long numeroLote, string justificativa)
        {
            try
            {
                return drateVioVirtual2.InutilizarLote(chaveAcessoWS, tipoDocumento, grupo, empresa, UF, numeroLote, justificativa).ToList();
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".InutilizarLote", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }

        /// <summary>
        /// Fetches the processing result of a sent batch, found by its receipt number. The batch
        /// must exist and must not be pendente. For nfce or 171 at layout "4.00" there is no local
        /// path, so the method refuses instead of calling the proxy.
        /// </summary>
        public RetornoDrateVioVirtual2 RetornoRecepcaoDocumentoEletronicoLote(string pChaveAcessoWS,
                                                                             int pTipoDocumento,
                                                                             int pGrupo,
                                                                             int pEmpresa,
                                                                             int pFilial,
                                                                             int pUnidade,
                                                                             long pNumeroRecibo)
        {
            RetornoDrateVioVirtual2 retorno = new RetornoDrateVioVirtual2();

            try
            {
                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (var documentoeletronicoloteRepositorio = new documentoeletronicoloteRepositorio(log.GravaLog))
                    {
                        // Matched by type, all four organization keys and numeroreciboentrega. The
                        // first match is used.
                        documentoeletronicolote docEleLote = documentoeletronicoloteRepositorio.Get(x => x.tipodocumento == pTipoDocumento && x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.numeroreciboentrega == pNumeroRecibo).FirstOrDefault();
                         if (docEleLote == null)
                         {
                             retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                             retorno.Mensagem = "Processo Abortado! Lote não encontrado.";

                             return retorno;
                         }

                         // The reverse of the send method's test: a pendente batch has not been
                         // sent yet, so there is nothing to fetch.
                         if (docEleLote.situacao == (int)enuTransmissaoLoteSituacao.pendente)
                         {
                             retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                             retorno.Mensagem = "Processo Abortado! Lote com status pendente para efetuar a consulta do retorno é necessário que o mesmo já tenha sido enviado.";

                             return retorno;
                         }

                         documentoeletronicoeventoregistrado dadosEvento = null;
                         int tipoDocumento = 0;

                         if (pTipoDocumento == (int)enuDocumentoEletronicoTipoDocumento.eventocce)
                         {
                             // Busca se o documento evento existe
                             documentoeletronicolote_documento docEleLoteDoc = null;

                             using (var documentoeletronicolote_documentoRepositorio = new documentoeletronicolote_documentoRepositorio(transacao.getContext()))
                             {
                                 // The keys come from the found batch record, not from the
                                 // parameters, because the receipt search did not use uf or
                                 // numerolote.
                                 docEleLoteDoc = documentoeletronicolote_documentoRepositorio.Get(x => x.tipodocumento == docEleLote.tipodocumento && x.grupo == docEleLote.grupo && x.empresa == docEleLote.empresa && x.uf == docEleLote.uf && x.numerolote == docEleLote.numerolote).FirstOrDefault();
                                 if (docEleLoteDoc == null)
                                 {
                                     retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                                     retorno.Mensagem = "Processo Abortado! Lote documento não encontrado.";
                                     return retorno;
                                 }
                             }

                             using (var repElDocEveReg = new documentoeletronicoeventoregistradoRepositorio(transacao.getContext()))
                             {
                                 // The first registered event whose sequencia equals the batch
                                 // document's numerosequenciadocumento supplies the underlying
                                 // document type.
                                 dadosEvento = repElDocEveReg.Get(x => x.sequencia == docEleLoteDoc.numerosequenciadocumento).FirstOrDefault();
                                 if (dadosEvento == null)
                                 {
                                     retorno.SituacaoProcessamento = SituacaoProcessamento.Item2;
                                     retorno.Mensagem = "Processo Abortado! Registro do evento não encontrado.";
                                     return retorno;
                                 }
                             }

                             tipoDocumento = dadosEvento.tipodocumento;
                         }
                         else
                         {
                             tipoDocumento = pTipoDocumento;
                         }

                         // Same type and layout test as the send method. Here a match ends the
                         // call with Item1 and a refusal message instead of going local.
                         if (new List<int>() { (int)enuDocumentoEletronicoTipoDocumento.nfce, 171 }.Contains(tipoDocumento)
                              && docEleLote.versaolayout == "4.00")
                         {
                             retorno.SituacaoProcessamento = SituacaoProcessamento.Item1;
                             retorno.Mensagem = "Processo Abortado! Funcionalidade não disponível para versão de layout 4.00.";

                             return retorno;
                         }
                    }
                }

                // Reached only for batches outside that test. The proxy receives the caller's
                // parameters, not values from the batch record.
                return drateVioVirtual2.RetornoRecepcaoDocumentoEletronicoLote(pChaveAcessoWS, pTipoDocumento, pGrupo, pEmpresa, pFilial, pUnidade, pNumeroRecibo);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".RetornoRecepcaoDocumentoEletronicoLote", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                // Exceptions here use Item3, while the send method uses Item2. Callers of this
                // method can therefore tell a thrown error from the Item2 refusals above.
                retorno.SituacaoProcessamento = SituacaoProcessamento.Item3;
                
                retorno.Mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Pass-through whose exceptions become CodigoRetorno false with the composed message.
        /// </summary>
        public RetornoDrateVioVirtual2Simples SincronizarDocumentoEletronico(string chaveAcessoWS, string chaveAcessoDocumento)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                return drateVioVirtual2.SincronizarDocumentoEletronico(chaveAcessoWS, chaveAcessoDocumento);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".SincronizarDocumentoEletronico", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Synchronises events for a document found by its access key. For nfce at "4.00", it runs
        /// the local document query in place of an event sync and maps that query's erro flag onto
        /// CodigoRetorno. Everything else goes to the proxy's SincronizarEventos.
        /// </summary>
        public RetornoDrateVioVirtual2Simples SincronizarEventos(string pChaveAcessoWS,
                                                                string pChaveAcessoDocumento)
        {
            RetornoDrateVioVirtual2Simples retorno = new RetornoDrateVioVirtual2Simples();

            try
            {
                XmlDocument xmlDocument = new XmlDocument();

                using (var transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    using (var fncRetornarVersaoLayout = new fnc_documentoeletronicoversaolayout_retornarFuncao(transacao.getContext()))
                    {
                        // Same access-key-only lookup as ConsultarDocumentoEletronico: pOperacao 2
                        // and no organization keys.
                        fnc_documentoeletronicoversaolayout_retornar dadosDocumentoEletronico = fncRetornarVersaoLayout.Executar(
                                                                                                1,
                                                                                                null,            //pTipoDocumento
                                                                                                null,            //pGrupo
                                                                                                null,            //pEmpresa
                                                                                                null,            //pFilial
                                                                                                null,            //pUnidade
                                                                                                1,    //pDestino
                                                                                                null, //pGeracaolote
                                                                                                2,    //pOperacao
                                                                                                pChaveAcessoDocumento);
                        // A failed lookup returns CodigoRetorno false with the row's mensagem and
                        // does not reach the proxy.
                        if (dadosDocumentoEletronico.erro == true)
                        {
                            retorno.CodigoRetorno = false;
                            retorno.DescricaoRetorno = dadosDocumentoEletronico.mensagem;

                            return retorno;
                        }

                        if (dadosDocumentoEletronico.tipodocumento == (int)enuDocumentoEletronicoTipoDocumento.nfce
                            && dadosDocumentoEletronico.versaolayout == "4.00")
                        {
                            // The query passes false, as the plain query does. Its XML content is
                            // not used here; only erro and mensagem reach the caller.
                            var retornoConsultarDocumentoEletronicoAC = new DocumentoEletronico(ParametroSistema,
                                                  EventoWindowsLog,
                                                  EventoWindowsFonte,
                                                  dadosDocumentoEletronico.tipodocumento.Value).ConsultarDocumentoEletronico(transacao,
                                                                                                log,
                                                                                                dadosDocumentoEletronico.tipodocumento.Value,
                                                                                                dadosDocumentoEletronico.grupo.Value,
                                                                                                dadosDocumentoEletronico.empresa.Value,
                                                                                                dadosDocumentoEletronico.filial.Value,
                                                                                                dadosDocumentoEletronico.unidade.Value,
                                                                                                false,
                                                                                                pChaveAcessoDocumento,
                                                                                                dadosDocumentoEletronico);

                            // erro true gives CodigoRetorno false, and anything else gives true.
                            // The message is copied in both cases, so a successful result may also
                            // carry text.
                            if (retornoConsultarDocumentoEletronicoAC.erro)
                            {
                                retorno.CodigoRetorno = false;
                            }
                            else
                            {
                                retorno.CodigoRetorno = true;
                            }

                            retorno.DescricaoRetorno = retornoConsultarDocumentoEletronicoAC.mensagem;

                            return retorno;
                        }
                    }
                }

                // Remote fallback for every other type or layout. It receives both access keys
                // unchanged.
                return drateVioVirtual2.SincronizarEventos(pChaveAcessoWS, pChaveAcessoDocumento);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".SincronizarEventos", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URLAcesso = drateVioVirtual2.Url == null ? "" : drateVioVirtual2.Url;

                retorno.CodigoRetorno = false;
                retorno.DescricaoRetorno = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}",
                                                       Message, InnerException, StackTrace, URLAcesso);

                return retorno;
            }
        }

        /// <summary>
        /// Returns the proxy's version string, or null after a logged exception.
        /// </summary>
        public string Versao()
        {
            try
            {
                return drateVioVirtual2.Versao();
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".Versao", ex, true, EventoWindowsLog, EventoWindowsFonte);

                return null;
            }
        }


        /// <summary>
        /// Releases only the proxy; the log and ParametroSistema are left as they are. Methods
        /// called after this still reach the same disposed proxy object.
        /// </summary>
        public void Dispose()
        {
            if (drateVioVirtual2 != null)
            {
                drateVioVirtual2.Dispose();
            }
        }
    }
}

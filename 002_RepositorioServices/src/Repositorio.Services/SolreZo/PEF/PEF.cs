/*
 * Exposes the operations of a web service client for freight contracts, parcel payments, toll
 * vouchers, routes and toll tags, and adds error logging around each call. The constructor sets up
 * three things that every method shares: a system parameter object (the one passed in, or a
 * default), a logger built from that object's flags, and a client whose Url comes from the
 * parameters. Most methods pass their arguments straight to the client method of the same name. If
 * the call throws, they log the error and return either null or a RetornoWSDrateVio that carries
 * SituacaoEnvio.Item2 and the error text. PagarMultiplasParcelas and ConsultarSituacaoParcela
 * first read the matching contaapagar row through a Transacao and repository. Rows whose origin
 * type is 51 go to IntegracaoAdiantamentoFrota instead of the client. Dispose releases the client.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.PEF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Services.SolreZo.PEF
{
    /// <summary>
    /// One instance holds one client and one logger for its whole life, and every method uses both,
    /// so callers should dispose the instance when finished to release the client.
    /// </summary>
    public class PEF : IDisposable
    {
        /// <summary>
        /// The event log name and source are passed to the logger, to every GravarLog call, to the
        /// default parameter object and to each IntegracaoAdiantamentoFrota created here.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;

        /// <summary>
        /// This parameter object supplies the web service base URL and the logger flags, and is
        /// handed on unchanged to IntegracaoAdiantamentoFrota.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// The logger is created once in the constructor. Its GravaLog method is also registered as
        /// the procedure log of every Transacao opened in this class.
        /// </summary>
        private Repositorio.Services.Maintenance.LogIncluir log;

        /// <summary>
        /// The client is created in the constructor and released by Dispose. Every forwarding
        /// method calls through it, so the Url and Timeout set in the constructor apply to all
        /// calls.
        /// </summary>
        private global::Services.WS.PEF.PEF pefWS;

        /// <summary>
        /// Resolves the parameter object before building the logger and the client, because both
        /// read their settings from it.
        /// </summary>
        public PEF(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // When no parameter object is given, a default SolreZo is built from the event log
            // name and source, with its other arguments null or false. The logger flags and the
            // URL then come from that default.
            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;
            // This must run after ParametroSistema is assigned, because it reads logDebug,
            // logError, logWarning and logSQL from it.
            log = new Repositorio.Services.Maintenance.LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            pefWS = new global::Services.WS.PEF.PEF();
            // The timeout is set before any call is made. Web service proxies measure Timeout in
            // milliseconds, so 600000 is ten minutes per call.
            pefWS.Timeout = 600000;

            //Verificando se foi passado a URL da WS no Parametro
            string URLWS = ParametroSistema.URLEDIWS;
            // When URLEDIWS is null or empty, the client keeps the default Url it was created
            // with.
            if (!string.IsNullOrEmpty(URLWS))
            {
                //Verificando se Url termina com Barra "/" caso não tenha completa ela
                if (URLWS.Substring(URLWS.Length - 1, 1) != "/")
                    URLWS = URLWS + "/";
                pefWS.Url = URLWS + "DrateVio/EDIWS/PEF.asmx";
            }
        }

        /// <summary>
        /// Returns whatever the client returns. If the client throws, the error is logged and the
        /// method returns null, so callers must check for null.
        /// </summary>
        public RetornoWSDrateVio EnviarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.EnviarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                // PEF does not override ToString, so the log source becomes the full type name
                // followed by the method name.
                log.GravarLog(enuTipoLog.Error, ToString() + ".EnviarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Makes the client call while a Transacao is open with the logger registered as its
        /// procedure log. The transaction is disposed before the result is returned. On an
        /// exception the method returns null.
        /// </summary>
        public RetornoWSDrateVio EnviarPagamentoAvulso(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                // This starting instance is replaced by the client's result, so the method returns
                // exactly what the client returns, including null.
                RetornoWSDrateVio retorno = new RetornoWSDrateVio();
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);

                    retorno = pefWS.EnviarPagamentoAvulso(pGrupo, pEmpresa, pSequenciaPEF);
                }

                return retorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".EnviarPagamentoAvulso", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// ToList copies the client's array into a list. If the client returns null, ToList throws
        /// ArgumentNullException, which is caught and logged, and the method returns null.
        /// </summary>
        public List<RetornoWSDrateVio> EnviarContratosFretePendentes(int pGrupo, int pEmpresa, int pCodigoUsuario)
        {
            try
            {
                return pefWS.EnviarContratosFretePendentes(pGrupo, pEmpresa, pCodigoUsuario).ToList();
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".EnviarContratosFretePendentes", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Unlike the methods that return null, this one answers a failure with a RetornoWSDrateVio
        /// object, so callers always get an object whose SituacaoEnvio they can read.
        /// </summary>
        public RetornoWSDrateVio CancelarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF, string pMotivoCancelamento)
        {
            try
            {
                return pefWS.CancelarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF
                    , pMotivoCancelamento);
            }
            catch (Exception ex)
            {
                // Each part is replaced by an empty string when null, so string.Format never
                // receives null. InnerException.ToString() includes the inner exception's own
                // type, message and stack.
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // The endpoint URL is added to the message so the stored text shows which address
                // was called.
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".CancelarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();

                // SituacaoEnvio.Item2 marks this result as the failure case. Sucesso is not set
                // here and keeps the default of the RetornoWSDrateVio type.
                retornoWSDrateVio.SituacaoEnvio = SituacaoEnvio.Item2;
                // The message joins the four parts with ";\r\n", so each part starts on its own
                // line when displayed.
                retornoWSDrateVio.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", messageException, innerException, stackTrace, urlWebService);

                return retornoWSDrateVio;
            }
        }

        /// <summary>
        /// Follows the same failure pattern as CancelarContratoFrete: the error is logged and a
        /// RetornoWSDrateVio with SituacaoEnvio.Item2 and the full error text is returned instead
        /// of null.
        /// </summary>
        public RetornoWSDrateVio InterromperContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF, string pMotivoInterromper)
        {
            try
            {
                return pefWS.InterromperContratoFrete(pGrupo, pEmpresa, pSequenciaPEF, pMotivoInterromper);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".InterromperContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();

                retornoWSDrateVio.SituacaoEnvio = SituacaoEnvio.Item2;
                retornoWSDrateVio.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", messageException, innerException, stackTrace, urlWebService);

                return retornoWSDrateVio;
            }
        }

        /// <summary>
        /// Forwards to the client. On failure it builds the same error object as
        /// CancelarContratoFrete, with the exception details and the URL.
        /// </summary>
        public RetornoWSDrateVio LiberarViagemContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.LiberarViagemContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".LiberarViagemContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();

                retornoWSDrateVio.SituacaoEnvio = SituacaoEnvio.Item2;
                retornoWSDrateVio.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", messageException, innerException, stackTrace, urlWebService);

                return retornoWSDrateVio;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio ConsultarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {

                return pefWS.ConsultarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio AtualizarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.AtualizarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AtualizarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// On failure it returns an error object like CancelarContratoFrete, but also sets Sucesso
        /// to false.
        /// </summary>
        public RetornoWSDrateVio RetificarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.RetificarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".RetificarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio objRetorno = new RetornoWSDrateVio();
                // Sucesso is set to false explicitly, so callers that check only Sucesso still see
                // the failure.
                objRetorno.Sucesso = false;
                objRetorno.SituacaoEnvio = SituacaoEnvio.Item2;
                objRetorno.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n UrlWebService: {3}", messageException, innerException, stackTrace, urlWebService);

                return objRetorno;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio EncerrarContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.EncerrarContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".EncerrarContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio AlterarValoresContratoFrete(int pGrupo, int pEmpresa, Int64 pSequenciaPEF)
        {
            try
            {
                return pefWS.AlterarValoresContratoFrete(pGrupo, pEmpresa, pSequenciaPEF);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AlterarValoresContratoFrete", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Passes pDocumentoViagem to the client unchanged. On failure it returns an error object
        /// with Sucesso false, SituacaoEnvio.Item2 and the URL in the message.
        /// </summary>
        public RetornoWSDrateVio ContratoFretePDF(int pGrupo, int pEmpresa, Int64 pSequenciaPEF, string pDocumentoViagem)
        {
            try
            {
                return pefWS.ContratoFretePDF(pGrupo, pEmpresa, pSequenciaPEF, pDocumentoViagem);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".ContratoFretePDF", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio objRetorno = new RetornoWSDrateVio();
                objRetorno.Sucesso = false;
                objRetorno.SituacaoEnvio = SituacaoEnvio.Item2;
                objRetorno.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n UrlWebService: {3}", messageException, innerException, stackTrace, urlWebService);

                return objRetorno;
            }
        }

        /// <summary>
        /// Takes an administrator code (pAdministradoraPEF) instead of a contract sequence. On
        /// failure it returns an error object like CancelarContratoFrete.
        /// </summary>
        public RetornoWSDrateVio ImportarOperacao(int pGrupo, int pEmpresa, int pAdministradoraPEF)
        {
            try
            {
                return pefWS.ImportarOperacao(pGrupo, pEmpresa, pAdministradoraPEF);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".ImportarOperacao", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();

                retornoWSDrateVio.SituacaoEnvio = SituacaoEnvio.Item2;
                retornoWSDrateVio.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", messageException, innerException, stackTrace, urlWebService);

                return retornoWSDrateVio;
            }
        }

        /// <summary>
        /// pUsuario is passed first, ahead of grupo and empresa, matching the client's parameter
        /// order, and pDataConsulta is forwarded as given. On failure it returns an error object.
        /// </summary>
        public RetornoWSDrateVio ImportarConciliacaoFinanceira(int pUsuario, int pGrupo, int pEmpresa, int pAdministradoraPEF, DateTime pDataConsulta)
        {
            try
            {
                return pefWS.ImportarConciliacaoFinanceira(pUsuario, pGrupo, pEmpresa, pAdministradoraPEF, pDataConsulta);
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string urlWebService = pefWS.Url == null ? "" : pefWS.Url;
                log.GravarLog(enuTipoLog.Error, ToString() + ".ImportarConciliacaoFinanceira", ex, true, EventoWindowsLog, EventoWindowsFonte);

                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();

                retornoWSDrateVio.SituacaoEnvio = SituacaoEnvio.Item2;
                retornoWSDrateVio.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", messageException, innerException, stackTrace, urlWebService);

                return retornoWSDrateVio;
            }
        }

        /// <summary>
        /// Passes the five-part parcel key and the new situation code to the client. On failure it
        /// returns null.
        /// </summary>
        public RetornoWSDrateVio AlterarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia, int pSituacaoParcela)
        {
            try
            {
                return pefWS.AlterarSituacaoParcela(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia, pSituacaoParcela);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AlterarSituacaoParcela", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Pays one parcel identified by grupo, empresa, filial, unidade and sequencia. Unlike
        /// PagarMultiplasParcelas, it does not check the parcel's origin type. On failure it
        /// returns null.
        /// </summary>
        public RetornoWSDrateVio PagarParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            try
            {
                return pefWS.PagarParcela(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".PagarParcela", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// For each parcel requested, adds one retParcela in the same order as the input. The
        /// method looks up the parcel's contaapagar row and pays it through
        /// IntegracaoAdiantamentoFrota when the origin type is 51, or through the client otherwise.
        /// A parcel with no matching row is reported as an error without any service call. If an
        /// exception ends the loop, parcels already processed stay in the list and the overall erro
        /// and mensagem are set. The method never returns null.
        /// </summary>
        public Repositorio.Entidades.SolreZo.PEF.retPagarMultiplasParcelas PagarMultiplasParcelas(Repositorio.Entidades.SolreZo.PEF.envPagarMultiplasParcelas pParcelas)
        {
            // The result is created outside the try so the catch block can fill it in and the
            // final return always has an object.
            Repositorio.Entidades.SolreZo.PEF.retPagarMultiplasParcelas retorno = new Repositorio.Entidades.SolreZo.PEF.retPagarMultiplasParcelas();
            try
            {
                // If pParcelas or its parcelas list is null, the foreach throws a
                // NullReferenceException. The catch block then returns an empty list with erro
                // set.
                retorno.parcelas = new List<Repositorio.Entidades.SolreZo.PEF.retParcela>();
                foreach (Repositorio.Entidades.SolreZo.PEF.envParcela envParcela in pParcelas.parcelas)
                {
                    Repositorio.Entidades.SolreZo.PEF.retParcela retParcela = new Repositorio.Entidades.SolreZo.PEF.retParcela();
                    retParcela.grupo = envParcela.grupo;
                    retParcela.empresa = envParcela.empresa;
                    retParcela.filial = envParcela.filial;
                    retParcela.unidade = envParcela.unidade;
                    retParcela.sequencia = envParcela.sequencia;
                    // Each parcel gets its own Transacao and repository, both disposed before the
                    // next parcel, so lookups do not share a context.
                    using (Transacao transacao = new Transacao())
                    {
                        transacao.SetProcedureLog(log.GravaLog);
                        using (contaapagarRepositorio contaapagarRepositorio = new contaapagarRepositorio(transacao.getContext()))
                        {
                            // If no row matches, FirstOrDefault gives null. If several rows match
                            // the five key fields, only the first one is used.
                            contaapagar contaapagar = contaapagarRepositorio.Get(x => x.grupo == envParcela.grupo && x.empresa == envParcela.empresa && x.filial == envParcela.filial && x.unidade == envParcela.unidade && x.sequencia == envParcela.sequencia).FirstOrDefault();
                            if (contaapagar != null)
                            {
                                // Parcels with origin type 51 use a new
                                // IntegracaoAdiantamentoFrota created for each parcel, with the
                                // same parameters and event log as this instance.
                                if (contaapagar.tipodocumentoorigem == 51)
                                {
                                    var ws = new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                                    var retornoWSAdiantamentoFrontaPropria = ws.PagarAdiantamentoFrotaPropria(contaapagar.grupo, contaapagar.empresa, contaapagar.filial, contaapagar.unidade, contaapagar.sequencia);
                                    // erro is the negation of sucesso. In this branch
                                    // situacaoenvio is never set.
                                    retParcela.erro = !(retornoWSAdiantamentoFrontaPropria.sucesso);
                                    retParcela.mensagem = retornoWSAdiantamentoFrontaPropria.mensagem;
                                    retorno.parcelas.Add(retParcela);
                                }
                                else
                                {
                                    // This calls the client directly, not this class's
                                    // PagarParcela wrapper. An exception here, or a null result
                                    // read on the next line, goes to the outer catch and ends the
                                    // loop for all remaining parcels.
                                    RetornoWSDrateVio ret = pefWS.PagarParcela(envParcela.grupo, envParcela.empresa, envParcela.filial, envParcela.unidade, envParcela.sequencia);
                                    retParcela.erro = !(ret.Sucesso);
                                    retParcela.mensagem = ret.MensagemCompleta;
                                    // Enum ToString gives the member name, for example "Item2".
                                    retParcela.situacaoenvio = ret.SituacaoEnvio.ToString();
                                    retorno.parcelas.Add(retParcela);
                                }
                            }
                            else
                            {
                                // For example, when no row matches key 1/2/3/4/5, the entry gets
                                // erro true and the message "Parcela 1/2/3/4/5 não encontrada".
                                retParcela.erro = true;
                                retParcela.mensagem = string.Format("Parcela {0}/{1}/{2}/{3}/{4} não encontrada", envParcela.grupo, envParcela.empresa, envParcela.filial, envParcela.unidade, envParcela.sequencia);
                                retorno.parcelas.Add(retParcela);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string messageException = ex.Message == null ? "" : ex.Message.ToString();
                string innerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string stackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // The overall flag and message describe the exception that stopped processing.
                // This format has three parts and no URL.
                retorno.erro = true;
                retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", messageException, innerException, stackTrace);

                log.GravarLog(enuTipoLog.Error, ToString() + ".PagarMultiplasParcelas", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }

            return retorno;
        }

        /// <summary>
        /// Forwards pUsuarioMark so the client knows whose marked parcels to pay. As with the other
        /// list methods, a null array from the client ends in the catch block and a null return.
        /// </summary>
        public List<RetornoWSDrateVio> PagarParcelasMarcadas(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pUsuarioMark)
        {
            try
            {
                return pefWS.PagarParcelasMarcadas(pGrupo, pEmpresa, pFilial, pUnidade, pUsuarioMark).ToList();
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".PagarParcelasMarcadas", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Checks the local contaapagar row first. For origin type 51, the answer comes from
        /// IntegracaoAdiantamentoFrota, copied into a RetornoWSDrateVio
        /// (CodigoSituacaoAdministradora, Sucesso, MensagemCompleta). In every other case,
        /// including a missing row, the client answers. On an exception the method returns null.
        /// </summary>
        public RetornoWSDrateVio ConsultarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            try
            {
                RetornoWSDrateVio retornoWSDrateVio = new RetornoWSDrateVio();
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    using (contaapagarRepositorio contaapagarRepositorio = new contaapagarRepositorio(transacao.getContext()))
                    {
                        contaapagar contaapagar = contaapagarRepositorio.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.sequencia == pSequencia).FirstOrDefault();
                        if (contaapagar != null)
                        {
                            if (contaapagar.tipodocumentoorigem == 51)
                            {
                                var ws = new Repositorio.Services.SolreZo.IntegracaoAdiantamentoFrota.IntegracaoAdiantamentoFrota(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                                var retornoWSAdiantamentoFrontaPropria = ws.ConsultarSituacaoAdiantamentoFrotaPropria(contaapagar.grupo, contaapagar.empresa, contaapagar.filial, contaapagar.unidade, contaapagar.sequencia);

                                retornoWSDrateVio.CodigoSituacaoAdministradora = retornoWSAdiantamentoFrontaPropria.codigoSituacaoAdministradora;
                                retornoWSDrateVio.Sucesso = retornoWSAdiantamentoFrontaPropria.sucesso;
                                retornoWSDrateVio.MensagemCompleta = retornoWSAdiantamentoFrontaPropria.mensagem;
                                // Returning inside the using blocks disposes the repository and
                                // then the transaction before the caller gets the result.
                                return retornoWSDrateVio;
                            }
                        }
                    }
                }
                // Reached when no row matches or the origin type is not 51. The transaction is
                // already closed before this client call.
                return pefWS.ConsultarSituacaoParcela(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarSituacaoParcela", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio AtualizarSituacaoParcela(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
        {
            try
            {
                return pefWS.AtualizarSituacaoParcela(pGrupo, pEmpresa, pFilial, pUnidade, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AtualizarSituacaoParcela", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Takes no sequence, so the client works on every parcel of the given grupo, empresa,
        /// filial and unidade that it selects. A null array from the client ends in the catch block
        /// and a null return.
        /// </summary>
        public List<RetornoWSDrateVio> AtualizarSituacaoParacelasEmProcessamento(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            try
            {
                return pefWS.AtualizarSituacaoParacelasEmProcessamento(pGrupo, pEmpresa, pFilial, pUnidade).ToList();
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".AtualizarSituacaoParacelasEmProcessamento", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSDrateVio VerificaStatusParcelaAdiantamentosEfetivados(int pGrupo, int pEmpresa, int pFilial, int pUnidade)
        {
            try
            {
                return pefWS.VerificaStatusParcelaAdiantamentosEfetivados(pGrupo, pEmpresa, pFilial, pUnidade);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".VerificaStatusParcelaAdiantamentosEfetivados", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Returns RetornoWSRoterizacao, not RetornoWSDrateVio. All nine arguments are forwarded in
        /// order. On failure it returns null.
        /// </summary>
        public RetornoWSRoterizacao BuscarValorValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCategoriaVeiculo, int pTrajeto, int pIdaVolta, string pCaminho, int pAdministradora)
        {
            try
            {
                return pefWS.BuscarValorValePedagio(pGrupo, pEmpresa, pFilial, pUnidade, pCategoriaVeiculo, pTrajeto, pIdaVolta, pCaminho, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".BuscarValorValePedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSRoterizacao IncluirRota(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pTrajeto, int pAdministradora)
        {
            try
            {
                return pefWS.IncluirRota(pGrupo, pEmpresa, pFilial, pUnidade, pTrajeto, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IncluirRota", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;

            }
        }

        /// <summary>
        /// Forwards pCodigoCadastro and the administrator code. On failure it returns null.
        /// </summary>
        public RetornoWSRoterizacao ConsultarRNTRC(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCodigoCadastro, int pAdministradora)
        {
            try
            {
                return pefWS.ConsultarRNTRC(pGrupo, pEmpresa, pFilial, pUnidade, pCodigoCadastro, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarRNTRC", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Returns RetornoWSTag. The tag number, plate and registration code are forwarded as
        /// strings unchanged. On failure it returns null.
        /// </summary>
        public RetornoWSTag ConsultarTagPedagio(int pGrupo, int pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastro, int pAdministradora)
        {
            try
            {
                return pefWS.ConsultarTagPedagio(pGrupo, pEmpresa, pNumeroTag, pPlaca, pCodigoCadastro, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarTagPedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// A plain forwarding call. On failure it logs the error and returns null.
        /// </summary>
        public RetornoWSTag IncluirAdesaoTagPedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, string pCodigoCadastro, string pPlaca, string pCategoriaVeiculo, string pNumeroTag, int pAdministradora)
        {
            try
            {
                return pefWS.IncluirAdesaoTagPedagio(pGrupo, pEmpresa, pFilial, pUnidade, pCodigoCadastro, pPlaca, pCategoriaVeiculo, pNumeroTag, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IncluirAdesaoTagPedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                return null;
            }
        }

        /// <summary>
        /// Only the client is released here. The logger and the parameter object are not disposed
        /// by this method.
        /// </summary>
        public void Dispose()
        {
            if (pefWS != null) pefWS.Dispose();
        }
    }
}

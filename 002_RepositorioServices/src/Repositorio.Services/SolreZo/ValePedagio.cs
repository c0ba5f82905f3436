/*
 * Wraps a SOAP web service proxy for toll voucher operations so that callers get a result object
 * instead of an exception. The constructor resolves the system parameters, builds an error logger
 * from their logging flags and points the proxy at a URL built from ParametroSistema.URLEDIWS.
 * Each public method then passes its arguments unchanged to a proxy method; most use the same
 * name, but Cancelar calls CancelarV2. On any exception, each method writes an error log entry and
 * returns a new result whose MensagemCompleta holds the message, inner exception, stack trace and
 * service URL. Dispose releases the proxy.
 */
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.ValePedagio;
using System;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Serviços ref. Vale Pedágio
    /// </summary>
    public class ValePedagio : IDisposable
    {        
        /// <summary>
        /// Windows event log name and source. They are used to build the default parameters and the
        /// logger, and every catch block passes them to GravarLog.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;

        /// <summary>
        /// System parameters that supply the service base URL and the logging flags. This is never
        /// null after construction, because a default instance is built when the caller passes
        /// null.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Logger created once in the constructor and shared by every catch block.
        /// </summary>
        private LogIncluir log;

        /// <summary>
        /// SOAP proxy owned by this instance. It is created in the constructor, reused by every
        /// call and released in Dispose.
        /// </summary>
        private global::Services.WS.ValePedagio.ValePedagio valePedagioWS;

        /// <summary>
        /// Inicia serviço Webservice vale pedágio
        /// </summary>
        /// <param name="pParametroSistema">Parâmetros de sistema</param>
        /// <param name="pEventoWindowsLog">Variável que representa o log onde eventos de criação e modificação da entidade estão sendo apontados.</param>
        /// <param name="pEventoWindowsFonte">Variável que representa a fonte do evento.</param>
        public ValePedagio(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // Falling back to a default parameter object keeps the later reads of the log flags
            // and URLEDIWS from failing on a null reference.
            if (pParametroSistema == null)
            {
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }
            // The logger takes the debug, error, warning and SQL flags from the resolved
            // parameters, so the caller's parameters control what gets recorded.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            valePedagioWS = new global::Services.WS.ValePedagio.ValePedagio();
            // Timeout is in milliseconds: 10 * 60 * 1000 = 600000, which is ten minutes per call.
            // After that the proxy throws, and the calling method returns its error result.
            valePedagioWS.Timeout = 10 * 60 * 1000;
            string webservice = ParametroSistema.URLEDIWS;
            // With a null or empty base URL the proxy keeps its default Url, so calls go wherever
            // the generated proxy points.
            if (!String.IsNullOrEmpty(webservice))
            {
                if (webservice.Substring(webservice.Length - 1, 1) != "/")
                {
                    webservice = String.Concat(webservice, "/");
                }
                valePedagioWS.Url = webservice + "DrateVio/EDIWS/IntegracaoValePedagio.asmx";
            }
        }

        /// <summary>
        /// Passes the six integer identifiers straight to the service and returns its result. No
        /// validation is done here, so any value reaches the service exactly as given.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio Transmitir(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            // Catching Exception turns every failure into a returned result instead of letting it
            // propagate. This covers the ten-minute timeout as well as network or SOAP faults.
            try
            {
                return valePedagioWS.Transmitir(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                // The log context is the type's full name from the default ToString plus the
                // method name, for example Repositorio.Services.SolreZo.ValePedagio.Transmitir.
                log.GravarLog(enuTipoLog.Error, ToString() + ".Transmitir", ex, true, EventoWindowsLog, EventoWindowsFonte);
                // Each part is replaced by an empty string when null, so the composed message
                // keeps all its labels even when, for example, there is no inner exception. The
                // inner exception uses ToString, so its type and stack are included too.
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                // Callers see failures only through this return value. SituacaoEnvio is set to
                // Item2, and MensagemCompleta holds the joined details, with the fourth
                // placeholder carrying the service URL so the endpoint that was called shows in
                // the message.
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Follows the same forward-and-catch pattern as Transmitir, calling the service's Liberar
        /// with the same six identifiers; failures are logged under .Liberar.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio Liberar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            try
            {
                return valePedagioWS.Liberar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".Liberar", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Follows the same pattern, calling the service's Sincronizar; failures are logged under
        /// .Sincronizar and return the Item2 result.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio Sincronizar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            try
            {
                return valePedagioWS.Sincronizar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".Sincronizar", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Here the public name differs from the service call: Cancelar forwards to CancelarV2 and
        /// adds the free-text pMotivo as a seventh argument, passed as given.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio Cancelar(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia, string pMotivo)
        {
            try
            {
                return valePedagioWS.CancelarV2(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia, pMotivo);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".Cancelar", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Takes only the group and company codes, as ImportarPracaPedagio does, and otherwise
        /// follows the same log-and-return pattern.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio ImportarExtrato(int pGrupo, int pEmpresa)
        {
            try
            {
                return valePedagioWS.ImportarExtrato(pGrupo, pEmpresa);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ImportarExtrato", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Same shape as ImportarExtrato, calling the service's ImportarPracaPedagio with the group
        /// and company codes.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio ImportarPracaPedagio(int pGrupo, int pEmpresa)
        {
            try
            {
                return valePedagioWS.ImportarPracaPedagio(pGrupo, pEmpresa);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ImportarPracaPedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

		/// <summary>
		/// Forwards the six identifiers to the service's ConsultarCartao; any failure is logged
		/// under .ConsultarCartao and returned as an Item2 result.
		/// </summary>
		public global::Services.WS.ValePedagio.RetornoValePedagio ConsultarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
		{
			try
			{
                return valePedagioWS.ConsultarCartao(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
			}
			catch (Exception ex)
			{
				log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarCartao", ex, true, EventoWindowsLog, EventoWindowsFonte);
				string strMessage = ex.Message == null ? "" : ex.Message.ToString();
				string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
				string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
				string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
				return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
			}
		}

        /// <summary>
        /// The failure result is built before the try block and returned after the catch. On
        /// success the service result is returned from inside try, so ret is returned only when an
        /// exception was caught.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio IncluirAtualizarCartao(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            var ret = new global::Services.WS.ValePedagio.RetornoValePedagio();
            try
            {
                return valePedagioWS.IncluirAtualizarCartao(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".IncluirAtualizarCartao", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                // Filled only in the catch path, giving the same two fields as the error results
                // of the other methods.
                ret.SituacaoEnvio = SituacaoEnvio.Item2;
                ret.MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS);
            }
            return ret;
        }

        /// <summary>
        /// Forwards the six identifiers to the service's BuscarValorValePedagio. The returned value
        /// comes from the service, and on failure no value is set, only the status and message.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio BuscarValorValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            try
            {
                return valePedagioWS.BuscarValorValePedagio(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".BuscarValorValePedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Returns RetornoWSTag, which is flagged on failure with Erro = true instead of
        /// SituacaoEnvio. The tag number, plate and registration code are strings passed unchanged,
        /// so null or empty values go to the service as given.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoWSTag ConsultarTagPedagio(int pGrupo, int pEmpresa, string pNumeroTag, string pPlaca, string pCodigoCadastroFavorecido, int pAdministradora)
        {
            try
            {
                return valePedagioWS.ConsultarTagPedagio(pGrupo, pEmpresa, pNumeroTag, pPlaca, pCodigoCadastroFavorecido, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarTagPedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new global::Services.WS.ValePedagio.RetornoWSTag { Erro = true, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Forwards the six identifiers to the service's PagarPedagio. A timeout or fault here is
        /// logged and returned as an Item2 result, like the other calls.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagio PagarPedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            try
            {
                return valePedagioWS.PagarPedagio(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".PagarPedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagio { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Returns RetornoValePedagioRecibo, a different result type, but its error result uses the
        /// same SituacaoEnvio.Item2 value and message layout.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoValePedagioRecibo ObterReciboValePedagio(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorSequencia, int pSequencia)
        {
            try
            {
                return valePedagioWS.ObterReciboValePedagio(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorSequencia, pSequencia);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ObterReciboValePedagio", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new RetornoValePedagioRecibo { SituacaoEnvio = SituacaoEnvio.Item2, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Like ConsultarTagPedagio, this reports failures through Erro = true on a RetornoWSTag;
        /// the lookup here uses only the plate and the administrator code.
        /// </summary>
        public global::Services.WS.ValePedagio.RetornoWSTag ConsultarSituacaoTagVeiculo(int pGrupo, int pEmpresa, string pPlaca, int pAdministradora)
        {
            try
            {
                return valePedagioWS.ConsultarSituacaoTagVeiculo(pGrupo, pEmpresa, pPlaca, pAdministradora);
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, ToString() + ".ConsultarSituacaoTagVeiculo", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string strUrlWS = valePedagioWS.Url == null ? "" : valePedagioWS.Url;
                return new global::Services.WS.ValePedagio.RetornoWSTag { Erro = true, MensagemCompleta = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", strMessage, strInnerException, strStackTrace, strUrlWS) };
            }
        }

        /// <summary>
        /// Releases the proxy's resources. The null check lets Dispose run without error if the
        /// proxy reference is null.
        /// </summary>
        public void Dispose()
        {
            if (valePedagioWS != null)
            {
                valePedagioWS.Dispose();
            }
        }
    }
}

/*
 * Wraps the Fusion web service proxy so that each remote call returns a result object instead of
 * throwing. The constructor resolves the system parameters, builds the error logger from their log
 * switches, sets a ten-minute timeout and, when URLEDIWS is set, points the proxy at the
 * Fusion.asmx path under it. Every public call forwards its arguments to the proxy method of the
 * same name. On any exception it logs the error and returns a result flagged with erro and a
 * diagnostic mensagem. Dispose releases the proxy, so an instance belongs in a using block.
 */
using System;
using Repositorio.Services.Maintenance;
using Services.WS.Fusion;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// One proxy instance serves all six calls, so the Url and Timeout set in the constructor apply
    /// to every method.
    /// </summary>
    public class Fusion : IDisposable
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Supplies the endpoint base (URLEDIWS) and the log switches; it is never null after
        /// construction because a default is built when none is passed.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        /// <summary>
        /// Error logger shared by all methods; each catch block writes to it before building the
        /// failure result.
        /// </summary>
        private Maintenance.LogIncluir log;
        private global::Services.WS.Fusion.Fusion fusion;

        /// <summary>
        /// A null pParametroSistema is replaced by a default SolreZo built from the same event log
        /// name and source, so callers may pass null.
        /// </summary>
        public Fusion(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            // Created only after ParametroSistema is resolved, because it reads the debug, error,
            // warning and SQL switches from it.
            log = new LogIncluir(Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
            fusion = new global::Services.WS.Fusion.Fusion();
            fusion.Timeout = 600000;  // TIME OUT 10 MINUTOS
            // When URLEDIWS is null or empty the block is skipped and the proxy keeps the Url it
            // was created with.
            var URL = ParametroSistema.URLEDIWS;
            if (!String.IsNullOrEmpty(URL))
            {
                // The IsNullOrEmpty check guarantees a length of at least 1, so Substring(Length -
                // 1, 1) is the last character. A base of "base" or "base/" both end up as
                // "base/DrateVio/EDIWS/Fusion.asmx", with exactly one slash.
                var Ult = URL.Substring(URL.Length - 1, 1);
                if (Ult != "/")
                    URL += "/";

                fusion.Url = URL + "DrateVio/EDIWS/Fusion.asmx";
            }
        }

        /// <summary>
        /// Sends the delivery with id pID. result is created before the call so the catch block has
        /// an object to fill; a successful call replaces it with the service's own reply.
        /// </summary>
        public RetornoWSEnviarEntrega EnviarEntrega(Int64 pID)
        {
            RetornoWSEnviarEntrega result = new RetornoWSEnviarEntrega();
            try
            {
                result = fusion.EnviarEntrega(pID);
            }
            catch (Exception ex)
            {
                // ToString() is not overridden in this class, so the logged source is the full
                // type name plus the method, e.g.
                // "Repositorio.Services.SolreZo.Fusion.EnviarEntrega".
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString()+".EnviarEntrega", ex, true, EventoWindowsLog, EventoWindowsFonte);
                // Each part of the message falls back to an empty string when it is missing, so a
                // partial exception still yields a complete mensagem.
                string Message = ex.Message == null ? "":  ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                // The exception is not rethrown, so callers must test erro rather than rely on
                // try/catch.
                result.erro = true;
                // Joins message, inner exception, stack trace and the endpoint URL with ";\r\n"
                // separators, so the target address is visible in the returned text.
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: "+URL;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as EnviarEntrega, keyed by group, company and pCnpjCpfCodigo instead of a
        /// numeric id.
        /// </summary>
        public RetornoWSEnviarCliente EnviarCliente(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            RetornoWSEnviarCliente result = new RetornoWSEnviarCliente();
            try
            {
                result = fusion.EnviarCliente(pGrupo, pEmpresa, pCnpjCpfCodigo);
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".EnviarCliente", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                result.erro = true;
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as EnviarCliente, with a result of type RetornoWSEnviarMotorista.
        /// </summary>
        public RetornoWSEnviarMotorista EnviarMotorista(int pGrupo, int pEmpresa, string pCnpjCpfCodigo)
        {
            RetornoWSEnviarMotorista result = new RetornoWSEnviarMotorista();
            try
            {
                result = fusion.EnviarMotorista(pGrupo, pEmpresa, pCnpjCpfCodigo);
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".EnviarMotorista", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                result.erro = true;
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
            }
            return result;
        }

        /// <summary>
        /// Identifies the vehicle by pPlaca within the given group and company. Failure handling
        /// matches the other calls.
        /// </summary>
        public RetornoWSEnviarVeiculo EnviarVeiculo(int pGrupo, int pEmpresa, string pPlaca)
        {
            RetornoWSEnviarVeiculo result = new RetornoWSEnviarVeiculo();
            try
            {
                result = fusion.EnviarVeiculo(pGrupo, pEmpresa, pPlaca);
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".EnviarVeiculo", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                result.erro = true;
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
            }
            return result;
        }

        /// <summary>
        /// Only group and company are passed; the loads come back inside RetornoWSBuscarCargas, or
        /// erro is set on failure.
        /// </summary>
        public RetornoWSBuscarCargas BuscarCargas(int pGrupo, int pEmpresa)
        {
            RetornoWSBuscarCargas result = new RetornoWSBuscarCargas();
            try
            {
                result = fusion.BuscarCargas(pGrupo, pEmpresa);
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".BuscarCargas", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                result.erro = true;
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
            }
            return result;
        }

        /// <summary>
        /// Confirms use of the load pIDCarga; a failed call is reported through erro and mensagem,
        /// never by an exception.
        /// </summary>
        public RetornoWSConfirmarUtilizacaoCarga ConfirmarUtilizacaoCarga(Int64 pIDCarga)
        {
            RetornoWSConfirmarUtilizacaoCarga result = new RetornoWSConfirmarUtilizacaoCarga();
            try
            {
                result = fusion.ConfirmarUtilizacaoCarga(pIDCarga);
            }
            catch (Exception ex)
            {
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ConfirmarUtilizacaoCarga", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = fusion.Url == null ? "" : fusion.Url;

                result.erro = true;
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
            }
            return result;
        }

        public void Dispose()
        {
            // The null check covers the field being unset, so Dispose can be called without risk
            // of a NullReferenceException.
            if(fusion != null) fusion.Dispose();
        }
    }
}

/*
 * Wraps a web service proxy so callers can send a DMSe lot and query its critique without handling
 * transport failures. The constructor sets up three things in order: the system parameters, then
 * the logger built from their log flags, then the proxy pointed at the configured base URL. Both
 * call methods pass their arguments through unchanged. Any exception becomes a logged error plus a
 * RetornoWSDMSe whose situation is Item5 and whose message carries the exception details and the
 * URL in use. Dispose releases the proxy.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo;
using Repositorio.Entidades.Helpers.XmlDocumentoEletronico;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.DMSe;
using System;

namespace Repositorio.Services.SolreZo
{
    #region "DMSe"
    public class DMSe : IDisposable
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Holds either the caller's parameter object or one built here; it supplies the log flags
        /// and the URLEDIWS base used below.
        /// </summary>
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
        /// <summary>
        /// Created once in the constructor and shared by both call methods, so every call uses the
        /// same Url and Timeout; Dispose releases it.
        /// </summary>
        private global::Services.WS.DMSe.DMSe dmseWS = null;
        public DMSe(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            // The lines after this branch read logDebug, logError, logWarning, logSQL and URLEDIWS
            // from ParametroSistema, so both branches must assign it before the logger and proxy
            // are set up.
            if (pParametroSistema == null)
            {
                //Caso a chamada ocorra de forma externa
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte,
                    null,
                    false,//Passar false para LogIncluir indicando que não irá executar no inicio por conta da transação
                    null);
            }
            else
            {
                //Caso a chamada ocorra de forma interna
                ParametroSistema = pParametroSistema;
            }

            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            dmseWS = new global::Services.WS.DMSe.DMSe();
            // The timeout is in milliseconds, so 600000 gives each call up to ten minutes.
            dmseWS.Timeout = 600000;
            string xURLEDI = ParametroSistema.URLEDIWS;
            // When URLEDIWS is null or empty the proxy keeps its default Url. This check also
            // keeps the Substring below from running on an empty string, where Length - 1 would be
            // -1 and throw.
            if (!string.IsNullOrEmpty(xURLEDI))
            {
                // A base such as "host/root" becomes "host/root/" before the service path is
                // appended. A base already ending in "/" is left alone, so no second slash is
                // added.
                if (xURLEDI.Substring(xURLEDI.Length - 1, 1) != "/")
                {
                    xURLEDI = xURLEDI + "/";
                }

                dmseWS.Url = xURLEDI + "AvaCorp/EDIWS/DMSe.asmx";
            }
        }

        public global::Services.WS.DMSe.RetornoWSDMSe EnviarLoteDMSe(string chaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote)
        {
            global::Services.WS.DMSe.RetornoWSDMSe retorno = new global::Services.WS.DMSe.RetornoWSDMSe();
            try
            {
                // On success the service's own result is returned directly; the retorno prepared
                // above is used only on the failure path.
                return dmseWS.EnviarLoteDMSe(
                    chaveAcessoWS
                    , pGrupo
                    , pEmpresa
                    , pUf
                    , pTipodocumento
                    , pNumerolote
                    );
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, $"{ToString()}.{"EnviarLoteDMSe"}", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string URL = dmseWS.Url == null ? "" : dmseWS.Url;

                // Exceptions are never rethrown to the caller. Item5 is the situation assigned on
                // this path, and the message joins the exception message, inner exception, stack
                // trace and proxy URL, each replaced by an empty string when null.
                retorno.SituacaoLoteDmse = global::Services.WS.DMSe.SituacaoLoteDmse.Item5;
                retorno.Mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Message, InnerException, StackTrace, URL);
                return retorno;
            }
        }

        public global::Services.WS.DMSe.RetornoWSDMSe ConsultarCriticaLoteDMSe(string chaveAcessoWS, int pGrupo, int pEmpresa, string pUf, int pTipodocumento, long pNumerolote)
        {
            global::Services.WS.DMSe.RetornoWSDMSe retorno = new global::Services.WS.DMSe.RetornoWSDMSe();
            try
            {
                // Same contract as EnviarLoteDMSe: the service result is returned on success, and
                // a logged error with an Item5 result is returned on any exception.
                return dmseWS.ConsultarCriticaLoteDMSe(
                    chaveAcessoWS
                    , pGrupo
                    , pEmpresa
                    , pUf
                    , pTipodocumento
                    , pNumerolote
                    );
            }
            catch (Exception e)
            {
                log.GravarLog(enuTipoLog.Error, $"{ToString()}.{"ConsultarCriticaLoteDMSe"}", e, true, EventoWindowsLog, EventoWindowsFonte);

                string Message = e.Message == null ? "" : e.Message.ToString();
                string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
                string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string URL = dmseWS.Url == null ? "" : dmseWS.Url;

                retorno.SituacaoLoteDmse = global::Services.WS.DMSe.SituacaoLoteDmse.Item5;
                retorno.Mensagem = String.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Message, InnerException, StackTrace, URL);
                return retorno;
            }
        }

        /// <summary>
        /// Releases the proxy created in the constructor, which is the only disposable resource
        /// this class holds.
        /// </summary>
        public void Dispose()
        {
            if (dmseWS != null)
            {
                dmseWS.Dispose();
            }
        }
    }
    #endregion "DMSe"
}

/*
 * Forwards electronic quotation, portal user and order delivery operations to a remote web service
 * client that each instance creates, with its address taken from the system parameters. Each
 * public method makes one call and returns the service's reply as received. Any exception is
 * logged and turned into a reply whose SituacaoEnvio is Item2 and whose Mensagem carries the
 * exception details and the client URL. The client is released by Dispose, so instances should be
 * disposed after use.
 */
using System;
using System.Linq.Expressions;
using System.Web.Services;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.CotacaoEletronica;

namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Implements IDisposable to release WsCotacaoEletronica. The log field is assigned only in the
    /// constructor, so every method logs with the same settings.
    /// </summary>
    public class CotacaoEletronica : IDisposable
    {
        #region Propriedades
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;
        /// <summary>
        /// Remote client used by every method; its Timeout and Url are set once in the constructor,
        /// and its Url appears in error messages.
        /// </summary>
        private global::Services.WS.CotacaoEletronica.CotacaoEletronica WsCotacaoEletronica;
        #endregion

        #region Construtores
        /// <summary>
        /// Same parameter and logger setup as Cadastro, then the client is configured.
        /// ParametroSistema must be assigned first because its URLEDIWS supplies the address.
        /// </summary>
        public CotacaoEletronica(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte);
            else
                ParametroSistema = pParametroSistema;

            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte
                                    , null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
            #region WSCotacaoEletronica
            WsCotacaoEletronica = new global::Services.WS.CotacaoEletronica.CotacaoEletronica();
            // The client Timeout is in milliseconds, so 600000 means ten minutes per call.
            WsCotacaoEletronica.Timeout = 600000;
            string vURLEDIWS = ParametroSistema.URLEDIWS;
            // With an empty URLEDIWS the client keeps its default Url.
            if (!string.IsNullOrEmpty(vURLEDIWS))
            {
                // Adds a missing trailing slash so the fixed path joins correctly: a base of "x"
                // or "x/" both give "x/DrateVio/EDIWS/CotacaoEletronica.asmx".
                if (vURLEDIWS.Substring(vURLEDIWS.Length - 1, 1) != "/")
                {
                    vURLEDIWS = vURLEDIWS + "/";
                }
                WsCotacaoEletronica.Url = vURLEDIWS + "DrateVio/EDIWS/CotacaoEletronica.asmx";
            }

            #endregion

        }

        #endregion

        #region EnviarCotacaoEletronica
        /// <summary>
        /// Sends the quotation identified by the group, company and id triple; on success the reply
        /// object comes straight from the service.
        /// </summary>
        public RetornoWSCotacaoEletronico EnviarCotacaoEletronica(int pGrupo
                                                                , int pEmpresa
                                                                , long pIDCotacaoEletronica)
        {
            // Created up front so the catch has an object to fill; a successful call replaces it.
            RetornoWSCotacaoEletronico wsRetorno = new RetornoWSCotacaoEletronico();
            try
            {
                wsRetorno = WsCotacaoEletronica.EnviarCotacaoEletronica(pGrupo
                                                                        , pEmpresa
                                                                        , pIDCotacaoEletronica);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                // The full exception goes to the event log as well as into the returned Mensagem.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".EnviarCotacaoEletronica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                // Item2 is the status written on every caught failure in this class.
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                // Mensagem joins the message, inner exception, stack trace and client URL, so the
                // reply shows which endpoint was called.
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        #region ConsultarCotacaoEletronica
        /// <summary>
        /// Reads one quotation by the same group, company and id triple used for sending; its
        /// failure handling matches EnviarCotacaoEletronica.
        /// </summary>
        public RetornoWSCotacaoEletronico ConsultarCotacaoEletronica(int pGrupo
                                                                        , int pEmpresa
                                                                        , long pIDCotacaoEletronica)
        {
            RetornoWSCotacaoEletronico wsRetorno = new RetornoWSCotacaoEletronico();
            try
            {
                wsRetorno = WsCotacaoEletronica.ConsultarCotacaoEletronica(pGrupo
                                                                           , pEmpresa
                                                                           , pIDCotacaoEletronica);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ConsultarCotacaoEletronica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        #region AprovarCotacaoEletronica
        /// <summary>
        /// No quotation id is passed, only the user code, which is forwarded unchanged to the
        /// service.
        /// </summary>
        public RetornoWSCotacaoEletronico AprovarCotacaoEletronica(int pCodigoUsuarioMark)
        {
            RetornoWSCotacaoEletronico wsRetorno = new RetornoWSCotacaoEletronico();
            try
            {
                wsRetorno = WsCotacaoEletronica.AprovarCotacaoEletronica(pCodigoUsuarioMark);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".AprovarCotacaoEletronica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        #region FecharCotacaoEletronica
        /// <summary>
        /// Like approval, this passes only a user code; a failure returns the same Item2 reply with
        /// exception details.
        /// </summary>
        public RetornoWSCotacaoEletronico FecharCotacaoEletronica(int pUsuarioMark)
        {
            RetornoWSCotacaoEletronico wsRetorno = new RetornoWSCotacaoEletronico();
            try
            {
                wsRetorno = WsCotacaoEletronica.FecharCotacaoEletronica(pUsuarioMark);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".FecharCotacaoEletronica", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        #region CadastrarAtualizarUsuarioPortal
        /// <summary>
        /// Returns RetornoWSUsuarioPortal rather than the quotation reply type, but on failure
        /// fills the same SituacaoEnvio and Mensagem fields.
        /// </summary>
        public RetornoWSUsuarioPortal CadastrarAtualizarUsuarioPortal(int pGrupo
                                                                        , int pEmpresa
                                                                        , long pIDUsuarioCompradorPortal)
        {
            // Created up front, as in the other methods, so the catch can fill it when the call
            // throws.
            RetornoWSUsuarioPortal wsRetorno = new RetornoWSUsuarioPortal();
            try
            {
                wsRetorno = WsCotacaoEletronica.CadastrarAtualizarUsuarioPortal(pGrupo
                                                                           , pEmpresa
                                                                           , pIDUsuarioCompradorPortal);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".CadastrarAtualizarUsuarioPortal", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        #region AtualizarPedidoParaEntregue
        /// <summary>
        /// The order is identified only by its code string, passed to the service unchanged.
        /// </summary>
        public RetornoWSCotacaoEletronico AtualizarPedidoParaEntregue(string pCodigoPedido)
        {
            RetornoWSCotacaoEletronico wsRetorno = new RetornoWSCotacaoEletronico();
            try
            {
                wsRetorno = WsCotacaoEletronica.AtualizarPedidoParaEntregue(pCodigoPedido);
                return wsRetorno;
            }
            catch (Exception ex)
            {
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".AtualizarPedidoParaEntregue", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string pwErrorMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string pwInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string pwStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string pwUrl = (WsCotacaoEletronica.Url == null ? "" : WsCotacaoEletronica.Url);
                wsRetorno.SituacaoEnvio = global::Services.WS.CotacaoEletronica.SituacaoEnvio.Item2;
                wsRetorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", pwErrorMessage, pwInnerException, pwStackTrace, pwUrl);
                return wsRetorno;
            }
        }
        #endregion

        /// <summary>
        /// Releases the remote client created in the constructor; the null check skips disposal
        /// when the field is unset.
        /// </summary>
        public void Dispose()
        {
            if (WsCotacaoEletronica != null)
                WsCotacaoEletronica.Dispose();
        }
    }
}

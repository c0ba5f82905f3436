/*
 * Sends an averbação through a web-service proxy. The constructor settles on a settings object,
 * builds an error logger from that object's log switches, and points the proxy at the configured
 * base URL. Averbar passes the call through and turns any exception into a logged failure result
 * instead of throwing it. Dispose releases only the proxy.
 */
using Repositorio.Services.Maintenance;
using System;



namespace Repositorio.Services.SolreZo
{
    /// <summary>
    /// Classe para acessar métodos da Averbacao
    /// </summary>
    public class Averbacao : IDisposable
    {
        //atributos da Classe
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private Repositorio.Services.Maintenance.LogIncluir log;

        private Repositorio.Services.WS.Averbacao.Averbacao averbacao;

        /// <summary>
        ///  construtor da classe
        /// </summary>
        public Averbacao(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // A null settings argument is replaced by a new SolreZo built from the two event-log
            // names. The logger and the URL steps below therefore always have settings to read.
            if (pParametroSistema == null)
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;
            // This must run after ParametroSistema is assigned, because the debug, error, warning
            // and SQL log switches passed here are read from it.
            log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true,
                ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            averbacao = new Repositorio.Services.WS.Averbacao.Averbacao();
            // The timeout is set once on this proxy instance, so it applies to every Averbar call
            // made through this object.
            averbacao.Timeout = 600000;
            string url = ParametroSistema.URLEDIWS;
            // When URLEDIWS is null or empty, the proxy keeps its own default Url. Otherwise a
            // missing trailing slash is added first, so a base ending in "EDI" becomes "EDI/"
            // before the .asmx path is appended. The last-character check is only reached with a
            // non-empty string.
            if (!string.IsNullOrEmpty(url))
            {
                if (url.Substring(url.Length - 1, 1) != "/")
                    url = url + "/";
                averbacao.Url = url + "DrateVio/EDIWS/Averbacao.asmx";
            }
        }

        /// <summary>
        /// Metodo responsável por enviar a Averbação da SolriRa para a Listra de Averbação
        /// </summary>
        public Repositorio.Services.WS.Averbacao.RetornoWSDrateVio Averbar(string pChaveAcessoWS, int pGrupo, int pEmpresa, long pSequenciaAverbacao)
        {
            Repositorio.Services.WS.Averbacao.RetornoWSDrateVio ret = new Services.WS.Averbacao.RetornoWSDrateVio();
            try
            {
                return averbacao.Averbar(pChaveAcessoWS, pGrupo,pEmpresa, pSequenciaAverbacao);
            }
            catch (Exception e)
            {
                // Failures are logged and then reported in the returned object, not rethrown, so
                // callers must inspect SituacaoEnvio. Item2 is the value set on this path. The
                // message joins the exception text, the full inner exception, the stack trace and
                // the proxy Url, in that order.
                log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".Averbar", e, true, EventoWindowsLog, EventoWindowsFonte);
                string Err1 = e.Message == null ? "" : e.Message.ToString();
                string Err2 = e.InnerException == null ? "" : e.InnerException.ToString();
                string Err3 = e.StackTrace == null ? "" : e.StackTrace.ToString();
                string Err4 = averbacao.Url == null ? "" : averbacao.Url;

                ret.SituacaoEnvio = Repositorio.Services.WS.Averbacao.SituacaoEnvio.Item2;
                ret.MensagemCompleta = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n StackTrace: {3}", Err1, Err2, Err3, Err4);
                return ret;
            }
        }

        /// <summary>
        /// Método para liberar a Classe da memória
        /// </summary>
        public void Dispose()
        {
            // Only the proxy is released here. A null check guards the call, and the logger and
            // settings are left alone.
            if (averbacao != null)
                averbacao.Dispose();
        }

    }
}

/*
 * Wraps the GNRE web service proxy so that processing a batch returns a RetornoWSDrateVio rather
 * than throwing. The constructor resolves the system parameters, builds the logger, sets a
 * ten-minute timeout and, when URLEDIWS is set, targets the Gnre.asmx path under it.
 * ProcessarLoteGNRE forwards the access key, group, company, UF and batch number. On failure it
 * logs the error and returns sucesso = false with a diagnostic message. Dispose releases the
 * proxy.
 */
using Newtonsoft.Json;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using System;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.GNRE;

namespace Repositorio.Services.SolreZo
{
    public class GNRE : IDisposable 
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private Maintenance.LogIncluir log;

        private global::Services.WS.GNRE.Gnre gnreWS;

        public GNRE(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // A null parameter object is replaced by a default one, so the URL and log switches
            // below can always be read.
            if (pParametroSistema == null)
                ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            else
                ParametroSistema = pParametroSistema;

            log = new LogIncluir(Maintenance.Enums.enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

            gnreWS = new global::Services.WS.GNRE.Gnre();
            gnreWS.Timeout = 600000;  // TIME OUT 10 MINUTOS

            var URL = ParametroSistema.URLEDIWS;
            if (!String.IsNullOrEmpty(URL))
            {
                // Adds the trailing slash only when it is missing: "base" and "base/" both become
                // "base/DrateVio/EDIWS/Gnre.asmx".
                var Ult = URL.Substring(URL.Length-1, 1);
                if (Ult != "/")
                    URL += "/";

                gnreWS.Url = URL + "DrateVio/EDIWS/Gnre.asmx";
            }
        }

        /// <summary>
        /// Unlike the Fusion wrapper, failure is signalled through sucesso = false, not an erro
        /// flag, so callers must test that field.
        /// </summary>
        public RetornoWSDrateVio ProcessarLoteGNRE(string pChaveAcessoWS, int pGrupo, int pEmpresa, string pUF, long pNumeroLote)
        {
            RetornoWSDrateVio result = new RetornoWSDrateVio();
            try
            {
                result = gnreWS.ProcessarLoteGNRE(pChaveAcessoWS, pGrupo, pEmpresa, pUF, pNumeroLote);
                return result;
            }
            catch (Exception ex)
            {
                // Logged source is the type's full name plus ".ProcessarLoteGNRE", since ToString
                // is not overridden here.
                log.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarLoteGNRE", ex, true, EventoWindowsLog, EventoWindowsFonte);
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string URL = gnreWS.Url == null ? "" : gnreWS.Url;

                result.sucesso = false;
                // The preallocated result is filled here, because the assignment inside try never
                // ran when the call threw.
                result.mensagem = "Erro SolreZo, Message: " + Message + ";\r\n InnerException: " + InnerException + ";\r\n StackTrace: " + StackTrace + ";\r\n StackTrace: " + URL;
                return result;
            }
        }

        public void Dispose()
        {
            // Releases the proxy created in the constructor; the null check lets Dispose run even
            // when the field is unset.
            if (gnreWS != null) gnreWS.Dispose();
        }
    }
}

/*
 * Runs one EDI import, identified by its id, through the NOTFIS XML importer that matches the
 * import's linked integration. The constructor sets up system parameters, a second parameter
 * object that supplies log-level flags, and a logger. ExecutarImportacaoNotfisXML opens one
 * transaction and loads the import record and its integration record through repositories on that
 * transaction's context. It then passes both records and the open transaction to the importer
 * chosen by integration type. Any exception raised during the run is logged and turned into an
 * error result rather than rethrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.ImportacaoNotfisXML
{
    public class AvaImportacao
    {
        /// <summary>
        /// The event log name and source are passed on to every parameter object, logger and
        /// importer created here.
        /// </summary>
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// The importers receive this object. When the caller supplies none, one is built with
        /// defaults.
        /// </summary>
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private Maintenance.TaltaRix ParametroTaltaRix;
        private LogIncluir log;
        /// <summary>
        /// ParametroTaltaRix must be created before the logger, because the logger reads its debug,
        /// error, warning and SQL flags.
        /// </summary>
        public AvaImportacao(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            if (pParametroSistema == null)
            {
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }
            ParametroTaltaRix = new Maintenance.TaltaRix(EventoWindowsLog, EventoWindowsFonte, null);
            log = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroTaltaRix.logDebug, ParametroTaltaRix.logError, ParametroTaltaRix.logWarning, ParametroTaltaRix.logSQL);
        }
        /// <summary>
        /// Returns the importer's result. A lookup failure, an exception or an unsupported
        /// integration type gives a result with erro set to true and a message.
        /// </summary>
        public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RetornoWS ExecutarImportacaoNotfisXML(long idImportacao)
        {
            Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RetornoWS wRetornoWS = new Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RetornoWS();
            // This is declared outside the try block so the catch can tell whether the integration
            // was loaded and, if so, log against its id.
            cadastrointegracao wCadastroIntegracao = null;
            try
            {
                using (Transacao wTransacao = new Transacao())
                {
                    // Routes the transaction's own logging into this class's logger.
                    wTransacao.SetProcedureLog(log.GravaLog);
                    ediimportacao wEdiImportacao = null;
                    // Each repository is disposed right after its lookup, but it shares the
                    // transaction's context.
                    using (ediimportacaoRepositorio wEdiImportacaoRepositorio = new ediimportacaoRepositorio(wTransacao.getContext()))
                    {
                        wEdiImportacao = wEdiImportacaoRepositorio.Get(x => x.id == idImportacao).FirstOrDefault();
                    }
                    if (wEdiImportacao == null)
                    {
                        throw new Exception(string.Format("Não foi possível localizar um serviço de importação com o ID {0}.", idImportacao));
                    }
                    // The integration lookup below needs this id, so an import without one is
                    // rejected as an error.
                    if (!wEdiImportacao.idcadastrointegracao.HasValue)
                    {
                        throw new Exception(string.Format("A importação {0} não possui nenhuma integração vinculada.", idImportacao));
                    }
                    using (cadastrointegracaoRepositorio wCadastroIntegracaoRepositorio = new cadastrointegracaoRepositorio(wTransacao.getContext()))
                    {
                        wCadastroIntegracao = wCadastroIntegracaoRepositorio.Get(x => x.id == wEdiImportacao.idcadastrointegracao).FirstOrDefault();
                    }
                    if (wCadastroIntegracao == null)
                    {
                        throw new Exception(string.Format("Não foi possível localizar uma integração com o ID {0}.", wEdiImportacao.idcadastrointegracao));
                    }
                    // Only types 40 and 42 have importers. Any other type returns an error result
                    // without throwing.
                    if (wCadastroIntegracao.tipointegracao == 40)//40 - NDD_FRETE
                    {
                        Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RalsarexNDDFRETE wRalsarexNDDFRETE = new Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.RalsarexNDDFRETE(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                        wRetornoWS = wRalsarexNDDFRETE.ImportarNotfisXMLRalsarexNDDFRETE(wTransacao, wCadastroIntegracao, wEdiImportacao);
                    }
                    else if (wCadastroIntegracao.tipointegracao == 42)//42 - NeoGrid
                    {
                        Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.NeoGrid wNeoGrid = new Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoNotfisXML.NeoGrid(ParametroSistema, EventoWindowsLog, EventoWindowsFonte);
                        wRetornoWS = wNeoGrid.ImportarNotfisXMLNeoGrid(wTransacao, wCadastroIntegracao, wEdiImportacao);
                    }
                    else
                    {
                        wRetornoWS.erro = true;
                        wRetornoWS.mensagem = string.Format("Processo Abortado! Tipo de integração não homologado.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Once the integration is known, the error is logged with its id. Otherwise the
                // whole exception is logged together with the event log name and source.
                if (wCadastroIntegracao != null)
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarImportacaoNotfisXML", ex.Message, null, 998, wCadastroIntegracao.id, 35);
                }
                else
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarImportacaoNotfisXML", ex, true, EventoWindowsLog, EventoWindowsFonte);
                }
                // Each null part becomes an empty string. For example, message "X" with no inner
                // exception yields "Message: X;\r\n InnerException: ;\r\n StackTrace: …;".
                string wMensagem = ex.Message == null ? "" : ex.Message.ToString();
                string wErroInterno = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string wErroInternoLocal = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // If the importer threw, wRetornoWS is still the empty object created at the
                // start, so only these two fields are filled in.
                wRetornoWS.erro = true;
                wRetornoWS.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", wMensagem, wErroInterno, wErroInternoLocal);
            }
            return wRetornoWS;
        }
    }
}

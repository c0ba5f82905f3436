/*
 * Runs a fuel import for one EDI import record. ExecutarImportacao reads the look-back day count
 * from the AvaImportacao parameters, follows ediimportacao to its linked cadastrointegracao and to
 * the web service URL for that integration's environment, then hands a date window ending today to
 * the handler for integration type 43 within the same transaction. Lookup failures and unsupported
 * types come back as a RetornoWS with erro set; nothing is thrown to the caller.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.IntegracaoAbastecimento;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.IntegracaoAbastecimento
{
    /// <summary>
    /// Importação dos abastecimentos da plataforma ligada à importação EDI (43 - TicketLog).
    /// </summary>
    public class ImportacaoAbastecimento
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;

        public ImportacaoAbastecimento(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // No default replaces a null parameter object here, so a null argument makes the next
            // line throw NullReferenceException.
            ParametroSistema = pParametroSistema;
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Busca os abastecimentos dos últimos diasAnterioBuscasAbastecimentos dias (parâmetro da AvaImportacao) até hoje.
        /// </summary>
        public RetornoWS ExecutarImportacao(long pIdImportacaoEdi)
        {
            RetornoWS retorno = new RetornoWS();
            cadastrointegracao cadastroIntegracao = null;
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    transacao.SetProcedureLog(log.GravaLog);
                    // Read before any lookup, so it runs even when the import record turns out to
                    // be missing; "1" is the text handed to BuscarParametro with the parameter
                    // name.
                    int diasAnteriorBuscasAbastecimentos = (int)ParametroSistema.BuscarParametro(transacao, enuCodigoServico.AvaImportacao, enuFormatoCampo.Integer, "diasAnterioBuscasAbastecimentos", "1");

                    ediimportacao ediImportacao = new ediimportacaoRepositorio(transacao.getContext()).Get(x => x.id == pIdImportacaoEdi).FirstOrDefault();
                    if (ediImportacao == null)
                        throw new Exception(string.Format("Não foi possível localizar um serviço de importação com o ID {0}.", pIdImportacaoEdi));
                    // An import with no linked integration is rejected before the integration
                    // lookup.
                    if (!ediImportacao.idcadastrointegracao.HasValue)
                        throw new Exception(string.Format("A importação {0} não possui nenhuma integração vinculada.", pIdImportacaoEdi));

                    cadastroIntegracao = new cadastrointegracaoRepositorio(transacao.getContext()).Get(x => x.id == ediImportacao.idcadastrointegracao).FirstOrDefault();
                    if (cadastroIntegracao == null)
                        throw new Exception(string.Format("Não foi possível localizar uma integração com o ID {0}.", ediImportacao.idcadastrointegracao));

                    // Only a URL of tipo 1 with the same ambiente as the integration qualifies,
                    // and the first match is used.
                    url url = new urlRepositorio(transacao.getContext()).Get(x => x.idcadastrointegracao == cadastroIntegracao.id && x.tipo == 1 && x.ambiente == cadastroIntegracao.ambiente).FirstOrDefault();
                    if (url == null || string.IsNullOrEmpty(url.urlws))
                        throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");

                    if (cadastroIntegracao.tipointegracao == 43)
                    {
                        // Trailing slashes are stripped rather than added, so a URL ending in
                        // "api/" or "api//" ends in "api". The window runs from midnight N days
                        // back to today's midnight: with N = 1 the handler gets yesterday 00:00
                        // and today 00:00.
                        return new TicketLog(log, EventoWindowsLog, EventoWindowsFonte).ImportarAbastecimento(transacao, cadastroIntegracao, url.urlws.TrimEnd('/'), DateTime.Today.AddDays(-diasAnteriorBuscasAbastecimentos), DateTime.Today);
                    }
                    // Every tipointegracao other than 43 ends here.
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Tipo de integração não homologado.";
                }
            }
            catch (Exception e)
            {
                // The integration-linked database entry is written only once cadastroIntegracao is
                // loaded; a missing import record, missing link or missing integration goes to the
                // Windows event log instead.
                if (cadastroIntegracao != null)
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarImportacao", e.Message, null, 998, cadastroIntegracao.id, 35);
                else
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarImportacao", e, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", e.Message, e.InnerException, e.StackTrace);
            }
            return retorno;
        }
    }
}

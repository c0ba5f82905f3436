/*
 * Dispatches a stored trip integration to its platform. ExecutarEnvioViagem follows
 * integracaoviagem to its cadastrointegracao, then to the web service URL registered for that
 * integration and environment, normalizes it and hands everything to the handler for integration
 * type 39, inside the same transaction. Failures come back as a RetornoWS with erro set instead of
 * being thrown. ValidarToken and ConsumirWebService reuse the authentication and web service call
 * of the occurrence import by creating a new AvaImportacao on each call.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem;
using Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.EnvioViagem
{
    /// <summary>
    /// Envio de viagens às plataformas de monitoramento (integracaoviagem → cadastrointegracao).
    /// </summary>
    public class Exportacao
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Maintenance.SolreZo ParametroSistema;
        private LogIncluir log;

        public Exportacao(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            // A null parameter object is replaced by a default one, so the log flags read on the
            // next line always have a source.
            ParametroSistema = pParametroSistema ?? new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            // Must run after ParametroSistema is assigned, since the log's debug, error, warning
            // and SQL switches come from it.
            log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);
        }

        /// <summary>
        /// Envia a viagem pela plataforma do seu cadastro de integração (39 - Comprovei).
        /// </summary>
        public RetornoWS ExecutarEnvioViagem(long pIdIntegracaoViagem)
        {
            RetornoWS retorno = new RetornoWS();
            // Declared outside the try so the catch can tell whether the integration was already
            // loaded and pick the log target.
            cadastrointegracao cadastroIntegracao = null;
            try
            {
                using (Transacao tran = new Transacao())
                {
                    tran.SetProcedureLog(log.GravaLog);

                    integracaoviagem integracaoViagem = new integracaoviagemRepositorio(tran.getContext()).Get(x => x.id == pIdIntegracaoViagem).FirstOrDefault();
                    if (integracaoViagem == null)
                    {
                        throw new Exception(string.Format("Não foi possível localizar a integração de viagem com o ID {0}.", pIdIntegracaoViagem));
                    }

                    cadastroIntegracao = new cadastrointegracaoRepositorio(tran.getContext()).Get(x => x.id == integracaoViagem.idcadastrointegracao).FirstOrDefault();
                    if (cadastroIntegracao == null)
                    {
                        throw new Exception(string.Format("Não foi possível localizar uma integração com o ID {0}.", integracaoViagem.idcadastrointegracao));
                    }

                    // Only a URL of tipo 1 whose ambiente equals the integration's ambiente
                    // qualifies; with several matches the first is used.
                    url url = new urlRepositorio(tran.getContext()).Get(x => x.idcadastrointegracao == cadastroIntegracao.id && x.tipo == 1 && x.ambiente == cadastroIntegracao.ambiente).FirstOrDefault();
                    if (url == null || string.IsNullOrEmpty(url.urlws))
                    {
                        throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");
                    }

                    // Guarantees exactly the trailing slash the handler receives: a URL ending in
                    // "api" becomes "api/", one already ending in "/" is kept.
                    string sUrl = url.urlws.EndsWith("/") ? url.urlws : url.urlws + "/";

                    if (cadastroIntegracao.tipointegracao == 39)
                    {
                        // Returning inside the using disposes the transaction after the handler
                        // finishes; the stored ambiente number is cast straight to the Ambiente
                        // enum.
                        return new Comprovei(log, EventoWindowsLog, EventoWindowsFonte).EnviarViagem(tran, cadastroIntegracao, sUrl, (Ambiente)cadastroIntegracao.ambiente, integracaoViagem);
                    }
                    // Reached for every tipointegracao other than 39.
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Tipo de integração não homologado.";
                }
            }
            catch (Exception e)
            {
                // Once the integration is loaded, the error goes to the database log tied to its
                // id; before that the full exception goes to the Windows event log. So a missing
                // URL is logged against the integration, while a missing trip or integration is
                // not.
                if (cadastroIntegracao != null)
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarEnvioViagem", e.Message, null, 998, cadastroIntegracao.id, 35);
                else
                    log.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarEnvioViagem", e, true, EventoWindowsLog, EventoWindowsFonte);
                retorno.erro = true;
                // The caller gets message, inner exception and stack trace in a single text.
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", e.Message, e.InnerException, e.StackTrace);
            }
            return retorno;
        }

        /// <summary>
        /// Token da plataforma (mesma autenticação GRS da importação de ocorrências).
        /// </summary>
        public void ValidarToken(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, string pSMetodoAutenticao)
        {
            // A fresh AvaImportacao built from this instance's parameters does the work, so this
            // class keeps no token state between calls.
            new ImportacaoOcorrencia.AvaImportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ValidarToken(pTransacao, pCadastroIntegracao, pUrl, pSMetodoAutenticao);
        }

        public RetConsumoWS ConsumirWebService(object pLEnvio, string pUrl, string pSMetodoInclusaoCarga, cadastrointegracao pCadastroIntegracao)
        {
            var retorno = new ImportacaoOcorrencia.AvaImportacao(ParametroSistema, EventoWindowsLog, EventoWindowsFonte).ConsumirWebService(pLEnvio, pUrl, pSMetodoInclusaoCarga, pCadastroIntegracao);
            // Only erro, jsonEnvio, jsonRetorno and mensagem are carried from the import's result
            // into the RetConsumoWS.
            return new RetConsumoWS { erro = retorno.erro, jsonEnvio = retorno.jsonEnvio, jsonRetorno = retorno.jsonRetorno, mensagem = retorno.mensagem };
        }
    }
}

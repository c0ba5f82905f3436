/*
 * Fetches occurrence events for one integration from an external platform and stores each one
 * through a database function. ImportarOcorrencias picks a prod/ or dev/ path prefix, refreshes
 * the token through a new AvaImportacao, builds the request with MontarEnvio, posts it to
 * obter_evento_carga and passes the reply to ProcessarRetornoImportacao. The order matters:
 * ValidarToken updates pCadastroIntegracao.token in place before MontarEnvio reads it. MontarEnvio
 * and ProcessarRetornoImportacao throw, and ImportarOcorrencias turns any exception into a
 * RetornoWS with erro set.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia;
using Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoOcorrencia.Plataforma;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.SolreZo.ImportacaoOcorrencia;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.ImportacaoOcorrencia.Plataforma
{
    public class Comprovei
    {
        private string EventoWindowsLog = null;
        private string EventoWindowsFonte = null;
        private LogIncluir log;

        /// <summary>
        /// Shares the caller's logger, so entries from the platform step go to the same target as
        /// the import.
        /// </summary>
        public Comprovei(LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
        }

        /// <summary>
        /// Reports "Sucesso" only when the token refresh, the request and the response processing
        /// all complete without throwing.
        /// </summary>
        public RetornoWS ImportarOcorrencias(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, Ambiente pAmbiente)
        {
            RetornoWS retornoWS = new RetornoWS();
            try
            {
                string sMetodoToken = "";
                string sMetodoObtEventoCarga = "";
                string sRota = "obter_evento_carga";
                // The token is requested from the autenticacao-grs method, while events come from
                // the obter_evento_carga route.
                string sMetodoHttps = "autenticacao-grs";

                // Passing null makes AvaImportacao build its own SolreZo parameters and logger
                // from the event-log names.
                AvaImportacao avaImportacao = new AvaImportacao(null, EventoWindowsLog, EventoWindowsFonte);

                // Any environment other than Producao uses dev/. For a base URL ending in "/", the
                // token call goes to base + "prod/" + "autenticacao-grs".
                if (pAmbiente == Ambiente.Producao)
                {
                    sMetodoObtEventoCarga = "prod/";
                    sMetodoToken = "prod/";
                }
                else
                {
                    sMetodoObtEventoCarga = "dev/";
                    sMetodoToken = "dev/";
                }

                //*** Buscar token
                log.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarOcorrencias", "Validando token: URL: " + pUrl + sMetodoToken + "; Método: " + sMetodoHttps, null, 998, pCadastroIntegracao.id, 35);
                // The return value is ignored because ValidarToken writes the new token onto
                // pCadastroIntegracao, which MontarEnvio reads next.
                avaImportacao.ValidarToken(pTransacao, pCadastroIntegracao, pUrl + sMetodoToken, sMetodoHttps);

                EnvOcorrenciaEvento envOcorrencia = MontarEnvio(pTransacao, pCadastroIntegracao);

                //*** Buscar ocorrências na plataforma
                log.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarOcorrencias", "Buscando ocorrências Comprovei: URL: " + pUrl + sMetodoObtEventoCarga + "; Método: " + sRota, null, 998, pCadastroIntegracao.id, 35);
                RetConsumoWS retornoConsumo = avaImportacao.ConsumirWebService(envOcorrencia, pUrl + sMetodoObtEventoCarga, sRota, pCadastroIntegracao);

                //*** Processar o retorno
                log.GravarLog(enuTipoLog.Debug, ToString() + ".ImportarOcorrencias", "Processando retorno ", null, 998, pCadastroIntegracao.id, 35);
                // Throws on any platform or storage error, so the success fields below are set
                // only after every event has been processed.
                ProcessarRetornoImportacao(pTransacao, pCadastroIntegracao, retornoConsumo);

                retornoWS.erro = false;
                retornoWS.mensagem = "Sucesso";
            }
            catch (Exception exc)
            {
                // Uses pCadastroIntegracao.id, so the argument must not be null even on the error
                // path.
                log.GravarLog(enuTipoLog.Error, ToString() + ".ImportarOcorrencias", exc.Message, null, 998, pCadastroIntegracao.id, 35);

                var Message = exc.Message == null ? "" : exc.Message.ToString();
                var InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
                var StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
                retornoWS.erro = true;
                retornoWS.mensagem = String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", Message, InnerException, StackTrace);
                return retornoWS;
            }

            return retornoWS;
        }

        /// <summary>
        /// Builds the event request. solicitante_id comes from the same
        /// GerenciadoraRisco_Configuracao row (grupo 1, empresa 1, idgerenciadorarisco 12) that
        /// GerarToken reads, and the token and credentials come from the integration. It throws
        /// when that configuration row is missing.
        /// </summary>
        public EnvOcorrenciaEvento MontarEnvio(Transacao pTransacao, cadastrointegracao pCadastroIntegracao)
        {
            GerenciadoraRisco_Configuracao gerenciador = new gerenciadoraRisco_ConfiguracaoRepositorio(pTransacao.getContext()).Get(x => x.grupo == 1 && x.empresa == 1 && x.idgerenciadorarisco == 12).FirstOrDefault();
            if (gerenciador == null)
                throw new Exception("Configurações da plataforma não encontrada");

            var culture = new System.Globalization.CultureInfo("pt-BR");
            EnvOcorrenciaEvento envOcorrencia = new EnvOcorrenciaEvento();

            envOcorrencia.solicitante_id = gerenciador.usuariogerenciadorarisco;
            envOcorrencia.solicitante_token = pCadastroIntegracao.token;
            //*** Gerenciadora
            envOcorrencia.fornecedor_id = 8;
            //*** Cliente
            envOcorrencia.cliente_documento = pCadastroIntegracao.cnpj;
            envOcorrencia.cliente_id = null;

            envOcorrencia.usuario = pCadastroIntegracao.usuario;
            // The "senha" and "solicitante_token" keys are masked by OcultarSegredos whenever this
            // request is logged.
            envOcorrencia.senha = pCadastroIntegracao.senha;

            envOcorrencia.filtro = new Filtro();
            // A null starting sequence leaves the filter with no lower bound.
            envOcorrencia.filtro.fornecedor_sequencia_inicial = null;
            
            return envOcorrencia;
        }

        /// <summary>
        /// Checks the response body for problems in a fixed order: errormsg, erro, stepError,
        /// error, then the retorno warnings and the erros list. It throws at the first one present,
        /// and after those checks it stores each event. A successful reply with no events does
        /// nothing. A transport error (erro set) throws with the consumption message.
        /// </summary>
        private void ProcessarRetornoImportacao(Transacao pTransacao, cadastrointegracao pCadastroIntegracao, RetConsumoWS pRetornoWS)
        {
            RetOcorrenciaEvento retOcorrenciaEvento = new RetOcorrenciaEvento();

            if (!pRetornoWS.erro)
            {
                System.Web.Script.Serialization.JavaScriptSerializer jsonSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                retOcorrenciaEvento = jsonSerializer.Deserialize<RetOcorrenciaEvento>(pRetornoWS.jsonRetorno);

                // The first four checks add the masked request JSON to the exception text so that
                // the failing input can be seen in the log.
                if (retOcorrenciaEvento.body.errormsg != null)
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + retOcorrenciaEvento.body.errormsg.msg + " - Complemento: " + retOcorrenciaEvento.body.errormsg.reason + "; Json Envio: " + AvaImportacao.OcultarSegredos(pRetornoWS.jsonEnvio));

                if (!String.IsNullOrEmpty(retOcorrenciaEvento.body.erro))
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + retOcorrenciaEvento.body.erro + "; Json Envio: " + AvaImportacao.OcultarSegredos(pRetornoWS.jsonEnvio));

                if (!String.IsNullOrEmpty(retOcorrenciaEvento.body.stepError))
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + retOcorrenciaEvento.body.stepError + "; Json Envio: " + AvaImportacao.OcultarSegredos(pRetornoWS.jsonEnvio));

                if (!String.IsNullOrEmpty(retOcorrenciaEvento.body.error))
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + retOcorrenciaEvento.body.error + "; Json Envio: " + AvaImportacao.OcultarSegredos(pRetornoWS.jsonEnvio));

                if (retOcorrenciaEvento.body.retorno != null && retOcorrenciaEvento.body.retorno.Count > 0)
                {
                    string sMensagem = "";
                    // Warnings are joined with " - ". For example, avisos "a" and "b" give " - a -
                    // b".
                    foreach (var ret in retOcorrenciaEvento.body.retorno)
                    {
                        sMensagem = sMensagem + " - " + ret.aviso;
                    }
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + sMensagem);
                }
                if (retOcorrenciaEvento.body.erros != null && retOcorrenciaEvento.body.erros.Count > 0)
                {
                    string sMensagem = "";
                    foreach (var ret in retOcorrenciaEvento.body.erros)
                    {
                        sMensagem = sMensagem + " - " + ret;
                    }
                    throw new Exception("Processo Abortado (Plataforma): Mensagem: " + sMensagem);
                }
                if (retOcorrenciaEvento != null && retOcorrenciaEvento.body.ocorrencia_evento != null && retOcorrenciaEvento.body.ocorrencia_evento.Count() > 0)
                {
                    foreach (var ocorrenciaEvento in retOcorrenciaEvento.body.ocorrencia_evento)
                    {
                        // Each event is stored from its pedido_interno, id_tipo and dthr_gmt,
                        // together with the fixed arguments 1, 2 and 2 and the full response JSON.
                        // The whole reply is therefore passed again for every event.
                        fnc_ocorrencia_processar_integracaoplataforma fnc_ocorrencia = new fnc_ocorrencia_processar_integracaoplataformaFuncao(pTransacao.getContext()).Executar(
                            1,
                            pCadastroIntegracao.grupo,
                            pCadastroIntegracao.empresa,
                            ocorrenciaEvento.pedido_interno,
                            ocorrenciaEvento.id_tipo,
                            ocorrenciaEvento.dthr_gmt,
                            2,
                            2,
                            pRetornoWS.jsonRetorno
                        );

                        // Stops at the first event the function reports as failed, so later events
                        // in the list are not processed.
                        if (fnc_ocorrencia.erro)
                        {
                            throw new Exception(
                                                String.Format("Ocorreu erro ao deserializar o json de retorno do webservice na classe RetOcorrenciaEvento.")
                                                );
                        }
                    }
                }
                else if (retOcorrenciaEvento == null)
                {
                    throw new Exception(
                                        String.Format("Ocorreu erro ao deserializar o json de retorno do webservice na classe RetOcorrenciaEvento.")
                                        );
                }
            }
            else
                throw new Exception("Ocorreu erro ao deserializar o json de retorno do webservice na classe RetOcorrenciaEvento. Mensagem: " + pRetornoWS.mensagem);

        }
    }
}

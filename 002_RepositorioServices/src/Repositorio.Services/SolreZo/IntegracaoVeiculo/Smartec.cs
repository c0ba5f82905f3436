using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.SolreZo.IntegracaoVeiculo;
using Repositorio.Entidades.SolreZo.IntegracaoVeiculo.Smartec;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Services.WS.Smartec;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Repositorio.Services.SolreZo.IntegracaoVeiculo
{
    /// <summary>
    /// Calls the vehicle documentation web service for infractions, IPVA/DPVAT dues and vehicle
    /// registration. Results are written through repositories bound to the given Transacao.
    /// </summary>
    public class Smartec
    {
        #region ----- Variáveis -----
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Repositorio.Services.Maintenance.LogIncluir log;
        private empresa_configuracao EmpresaConfiguracao;
        private gerenciadoradocumentalveiculo GerenciadoraDocumentalVeiculo;
        #endregion

        /// <summary>
        /// Enumeração para informar o tipo do Web Service, se é do tipo POST ou GET.
        /// </summary>
        public enum enumTipoWS
        {
            POST = 1,
            GET = 2
        }

        #region ----- Construtores -----

        public Smartec(Repositorio.Services.Maintenance.LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte, empresa_configuracao pEmpresaConfiguracao, gerenciadoradocumentalveiculo pGerenciadoraDocumentalVeiculo)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
            EmpresaConfiguracao = pEmpresaConfiguracao;
            GerenciadoraDocumentalVeiculo = pGerenciadoraDocumentalVeiculo;
        }

        /// <summary>
        /// This constructor leaves EmpresaConfiguracao and GerenciadoraDocumentalVeiculo null. The
        /// IPVA/DPVAT methods and ValidacaoParametros dereference them, so only ConsultaInfracao,
        /// EnviarVeiculo and ConsultaVeiculo work with an instance built this way.
        /// </summary>
        public Smartec(Repositorio.Services.Maintenance.LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            log = plog;
            EventoWindowsLog = pEventoWindowsLog;
            EventoWindowsFonte = pEventoWindowsFonte;
        }
        #endregion

        #region ----- Funções públicas -----

        /// <summary>
        /// Função assincrona para consultar WS.
        /// </summary>
        /// <param name="pTipoWS">Tipo do WS que será consultado, se é do tipo POST ou GET.</param>
        /// <param name="pMetodo">Método que será utilizado para consultar o WS.</param>
        /// <param name="pParametroGET">Parâmetro utilizado para WS que são do tipo GET.</param>
        /// <param name="pObjEnvio">Objeto utilizado para informar o envio do WS que são do tipo POST.</param>
        /// <param name="pUrlWebService">Url de acesso do Web Service</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na transmissão com o Webservice.</returns>
        public async Task<retConsultarWS> TransmitirWS(enumTipoWS pTipoWS, string pMetodo, string pParametroGET, object pObjEnvio, string pUrlWebService)
        {
            // This method never throws. Every failure comes back through erro and mensagem.
            retConsultarWS retornoWS = new retConsultarWS(); ;

            try
            {
                if (string.IsNullOrEmpty(pUrlWebService))
                {
                    retornoWS.erro = true;
                    retornoWS.mensagem = "Processo Abortado! Url do WebService não definida.";
                    return retornoWS;
                }

                string strUrlWebService = null;

                //-- Definindo a Url para consumo do Web Service.
                if (pUrlWebService.EndsWith("/"))
                {
                    strUrlWebService = pUrlWebService;
                }
                else
                {
                    strUrlWebService = pUrlWebService + "/";
                }

                //-- Definindo o método para consumo do Web Service.
                strUrlWebService += pMetodo;

                HttpContent httpcontent = null;

                // Cria o conteúdo para ser enviado.
                if (pTipoWS == enumTipoWS.POST)
                {
                    retornoWS.jsonenvio = new JavaScriptSerializer().Serialize(pObjEnvio);
                    httpcontent = new StringContent(new JavaScriptSerializer().Serialize(pObjEnvio), Encoding.UTF8, "application/json");
                }
                else if (pTipoWS == enumTipoWS.GET)
                {
                    // The GET parameter is appended as-is, with no separator or encoding, so the
                    // caller must supply any "?" or "/".
                    if (!string.IsNullOrEmpty(pParametroGET))
                    {
                        strUrlWebService += pParametroGET;
                    }

                    // For GET, jsonenvio holds the final URL rather than JSON.
                    retornoWS.jsonenvio = strUrlWebService;
                }
                
                //-- Configura do client e adiciona tempo de 5 minutos de TimeOut.
                HttpClient client = new HttpClient();
                // 300000 ms is the 5-minute timeout.
                client.Timeout = TimeSpan.FromMilliseconds(300000);

                //-- Comando que informa o protocolo TlS e o tempo de resposta.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // With an enumTipoWS other than POST or GET, no request is sent and response stays
                // null. Reading its content then throws and is reported by the catch.
                HttpResponseMessage response = null;

                //-- Efetua a requisição passando os parâmetros necessários.
                if (pTipoWS == enumTipoWS.POST)
                {
                    response = await client.PostAsync(strUrlWebService, httpcontent);
                }
                else if (pTipoWS == enumTipoWS.GET)
                {
                    response = await client.GetAsync(strUrlWebService);
                }

                //-- Processa o retorno.
                retornoWS.jsonretorno = await response.Content.ReadAsStringAsync();

                // Se o servidor retornar um status de erro: 
                if (!response.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;

                    if (string.IsNullOrEmpty(retornoWS.jsonretorno))
                    {
                        // With an empty body, the message falls back to RequestMessage, which
                        // shows the method and URL that were used.
                        retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1}.", pMetodo, response.RequestMessage);
                    }
                    else
                    {
                        retornoWS.mensagem = string.Format("Não foi possível consumir o Web Service {0}: {1};" + Environment.NewLine + "RetornoWS: {2};", pMetodo, response.RequestMessage, retornoWS.jsonretorno);
                    }
                }
                else
                {
                    retornoWS.erro = false;
                }                
            }
            catch (Exception ex)
            {
                // Each part falls back to an empty string so the formatted message has all three
                // sections.
                string strMessage        = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace     = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retornoWS.erro = true;
                retornoWS.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}.", strMessage, strInnerException, strStackTrace);                               
            }

            return retornoWS;
        }

        /// <summary>
        /// Função para consultar WS de forma sincrona.
        /// </summary>
        /// <param name="pTipoWS">Tipo do WS que será consultado, se é do tipo POST ou GET.</param>
        /// <param name="pMetodo">Método que será utilizado para consultar o WS.</param>
        /// <param name="pParametroGET">Parâmetro utilizado para WS que são do tipo GET.</param>
        /// <param name="pObjEnvio">Objeto utilizado para informar o envio do WS que são do tipo POST.</param>
        /// <param name="pUrlWebService">Url de acesso do Web Service</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na transmissão com o Webservice.</returns>
        public retConsultarWS Transmitir(enumTipoWS pTipoWS, string pMetodo, string pParametroGET, object pObjEnvio, string pUrlWebService)
        {
            // Blocks the calling thread by polling IsCompleted until the task ends. TransmitirWS
            // catches its own exceptions, so task.Result returns a retConsultarWS and does not
            // rethrow.
            Task<retConsultarWS> task = TransmitirWS(pTipoWS, pMetodo, pParametroGET, pObjEnvio, pUrlWebService);

            //-- Aguarda a conclusão do processamento assincrono.
            do
            { } while (!task.IsCompleted);
            
            return task.Result;
        }

        /// <summary>
        /// Consultar a infrações do veículo(is).
        /// </summary>
        /// <param name="transacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="grupo">Id do grupo do usuário logado no sistema.</param>
        /// <param name="empresa">Id da empresa que o usuário acessou no sistema.</param>
        /// <param name="url">Url do WebService para consultar as infrações.</param>
        /// <param name="token">Token do usuário para consultar as infrações.</param>
        /// <param name="pRenavam">Renavam do veículo para consultar as infrações.</param>
        /// <param name="quantidadeDiasAnterior">Quantidade de dias anteriores da data de hoje para consultar as infrações, se não informado assume automaticamente 365 dias.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta das infrações.</returns>
        public retIntegracaoVeiculo ConsultaInfracao(Transacao transacao, int grupo, int empresa, string url, string token, string pRenavam, int quantidadeDiasAnterior = 0)
        {
            retIntegracaoVeiculo semerror = new retIntegracaoVeiculo();
            retInfracaoDadosEnvio jsonassincrono;
            string controller = "api/Infracoes";

            // Zero means the default window of 365 days back, and 30 gives 30 days back. The value
            // is negated, so a negative argument moves the search date into the future.
            int addday = quantidadeDiasAnterior == 0 ? (365 * -1) : (quantidadeDiasAnterior * -1);
            // In a custom format, "/" is replaced by the current culture's date separator, so the
            // text sent depends on the thread culture.
            string strdatapesquisa = DateTime.Now.AddDays(addday).ToString("dd/MM/yyyy"); //--- Converter data formato DD/MM/YYYY.

            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", "Entrou na consultando infrações.");

            try
            {
                //--- Recupera os veículos de propriedade da frota.
                List<string> listarVeiculo = null;

                // When a renavam is given but is not an active own-fleet vehicle, listarVeiculo
                // stays null and the process aborts below.
                if (!string.IsNullOrEmpty(pRenavam))
                {
                    string codRenavam = ConsultaVeiculoProprio(transacao, pRenavam);

                    if (!string.IsNullOrEmpty(codRenavam))
                    {
                        listarVeiculo = new List<string>();
                        listarVeiculo.Add(codRenavam);
                    }
                }
                else
                {
                    // ToList never yields null, so an empty fleet skips the abort below. The loops
                    // then run zero times and the method returns without error.
                    listarVeiculo = ListarVeiculoProprio(transacao);                        
                }

                if (listarVeiculo == null)
                {
                    semerror.erro = true;
                    semerror.mensagem = "Processo Abortado! Não foram encontrados veículos de frota própria.";
                    return semerror;
                }

                //--- Apaga os dados antigos do log de multas.
                using (gerenciadoradocumentalveiculo_logRepositorio objlog = new gerenciadoradocumentalveiculo_logRepositorio(transacao.getContext()))
                {
                    // LimparLogMultas takes no renavam filter and runs before the first request,
                    // including when a single renavam was requested.
                    objlog.LimparLogMultas(); //---Apaga os dados.
                }
                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", "Limpou log antigo.");

                //--- Consulta as infrações.
                string tipo = "";
                // Two passes over every vehicle, so N vehicles give 2N requests. The tipo strings
                // must match the branches tested in ProcessarRetornoWS exactly.
                for (int i = 0; i < 2; i++)
                {
                    switch (i)
                    {
                        case 0:
                            tipo = "MULTAS";
                            break;

                        case 1:
                            tipo = "NOTIFICACOES";
                            break;
                    }

                    foreach (string renavan in listarVeiculo)
                    {
                        jsonassincrono = GerarDadosEnvio(token, renavan, strdatapesquisa, tipo);

                        retConsultarWS retornoassincrono = ConsultarWS(url, controller, jsonassincrono);

                        // A failed request is logged and skipped, and the remaining vehicles and
                        // passes still run. The overall result keeps erro set.
                        if (retornoassincrono.erro)
                        {
                            semerror.erro = true;
                            semerror.mensagem = "Ocorreu erro. Verificar os logs";
                            GravarLog(transacao, grupo, empresa, retornoassincrono.jsonenvio, retornoassincrono.jsonretorno, null, renavan, retornoassincrono.iderro, retornoassincrono.mensagem);
                            continue;
                        }

                        // A body that cannot be parsed as a whole is not caught inside
                        // ProcessarRetornoWS. It reaches the catch below, which ends the remaining
                        // loop.
                        retIntegracaoVeiculo retVeiculo = ProcessarRetornoWS(transacao, grupo, empresa, jsonassincrono, retornoassincrono.jsonretorno);

                        if (retVeiculo.erro)
                        {
                            semerror.erro = true;
                            // Messages from several vehicles accumulate, separated by a newline.
                            semerror.mensagem += string.IsNullOrEmpty(semerror.mensagem) ? "" : Environment.NewLine;
                            semerror.mensagem += retVeiculo.mensagem;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaInfracao", ex, true, EventoWindowsLog, EventoWindowsFonte);

                string strMessage        = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace     = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                semerror.erro = true;
                semerror.mensagem = string.Format("Erro ConsultaInfracao, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", strMessage, strInnerException, strStackTrace);
                return semerror;
            }

            return semerror;
        }

        /// <summary>
        /// Verifica a pendência do veículo, Ipva e Dpvat. 
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta de ipva e dpvat.</returns>
        public retIntegracaoVeiculo ConsultaPendenciaIPVADPVATVeiculo(Transacao pTransacao)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            // Both queries always run, IPVA first, even when the first fails.
            retIntegracaoVeiculo retornoConsultaIpva = ConsultaPendenciaIPVAVeiculo(pTransacao);
            retIntegracaoVeiculo retornoConsultaDpvat = ConsultaPendenciaDPVATVeiculo(pTransacao);

            if (retornoConsultaDpvat.erro || retornoConsultaIpva.erro)
            {
                string mensagem = string.Empty;
                mensagem = string.IsNullOrEmpty(retornoConsultaIpva.mensagem) ? string.Empty : "IPVA - " + retornoConsultaIpva.mensagem;
                string mensDpvat = string.IsNullOrEmpty(retornoConsultaDpvat.mensagem) ? string.Empty : "DPVAT - " + retornoConsultaDpvat.mensagem;

                // When both fail, the message reads "IPVA - a - DPVAT - b". When only one has a
                // message, just its prefixed text is kept.
                mensagem = string.IsNullOrEmpty(mensagem) ? mensDpvat : mensagem + " - " + mensDpvat;
                retorno.erro = true;
                retorno.mensagem = mensagem;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Consulta a pendência de DPVAT do veículo e grava as informações retornadas.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta do dpvat.</returns>
        public retIntegracaoVeiculo ConsultaPendenciaDPVATVeiculo(Transacao pTransacao)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();
            string jsonRetorno;

            // The reply is validated by deserialising it before anything is written. A malformed
            // reply writes nothing and becomes the error message.
            retIntegracaoVeiculo retornoValidacao = ValidacaoParametros(GerenciadoraDocumentalVeiculo.codigorenavam, GerenciadoraDocumentalVeiculo.dtbase.ToString("dd/MM/yyyy"));

            if (retornoValidacao.erro)
            {
                retorno.erro = true;
                retorno.mensagem = retornoValidacao.mensagem;
                return retorno;
            }

            using (WebService objWS = new WebService())
            {
                jsonRetorno = objWS.DpvatRenavamVencimento(EmpresaConfiguracao.tokengerenciadoradocumentalveiculo, GerenciadoraDocumentalVeiculo.codigorenavam, GerenciadoraDocumentalVeiculo.dtbase.ToString("dd/MM/yyyy"));

                retIntegracaoVeiculo retornoProcessamento = ProcessarRetornoDPVAT(jsonRetorno);

                if (retornoProcessamento.erro)
                {
                    retorno.erro = true;
                    retorno.mensagem = retornoProcessamento.mensagem;
                    return retorno;
                }
            }

            // The same reply is deserialised a second time to write it.
            GravaIntegracaoDPVAT(pTransacao, jsonRetorno);

            return retorno;
        }

        /// <summary>
        /// Processa um vencimento de DPVAT retornado, atualizando o registro existente ou incluindo um novo.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pCodigoRenavam">Renavam do veículo.</param>
        /// <param name="pVencimento">Data de vencimento do dpvat.</param>
        /// <param name="pValor">Valor do dpvat.</param>
        public void ProcessaDpvatRetorno(Transacao pTransacao, string pCodigoRenavam, string pVencimento, decimal pValor)
        {
            DateTime dtVencimento;
            // An unparseable due date is skipped silently. This parse uses the current culture,
            // not pt-BR like the private TryParse.
            if (!DateTime.TryParse(pVencimento, out dtVencimento))
                return;

            fnc_consulta_ipvadpvat objConsulta = null;
            using (fnc_consulta_ipvadpvatFuncao objFnc = new fnc_consulta_ipvadpvatFuncao(pTransacao.getContext()))
            {
                objConsulta = objFnc.Executar(pCodigoRenavam, dtVencimento, 2, 0);
            }

            // When the lookup returns null, nothing is written.
            if (objConsulta != null)
            {
                if (objConsulta.ExisteIpvaDpvat)
                {
                    atualizaDPVAT(pTransacao, objConsulta.IdIpvaDpvat.Value, pValor, dtVencimento);
                    return;
                }

                // A new row is tied to GerenciadoraDocumentalVeiculo, not to pCodigoRenavam. The
                // reply's renavam is used only for the lookup.
                NovoRegistroDPVAT(pTransacao, GerenciadoraDocumentalVeiculo.id, GerenciadoraDocumentalVeiculo.dtbase, pValor, pVencimento);
            }
        }

        /// <summary>
        /// Consulta a pendência de IPVA do veículo e grava as informações retornadas.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta do ipva.</returns>
        public retIntegracaoVeiculo ConsultaPendenciaIPVAVeiculo(Transacao pTransacao)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();
            string jsonRetorno;

            retIntegracaoVeiculo retornoValidacao = ValidacaoParametros(GerenciadoraDocumentalVeiculo.codigorenavam, GerenciadoraDocumentalVeiculo.dtbase.ToString("dd/MM/yyyy"));

            if (retornoValidacao.erro)
            {
                retorno.erro = true;
                retorno.mensagem = retornoValidacao.mensagem;
                return retorno;
            }

            using (WebService objWS = new WebService())
            {
                jsonRetorno = objWS.IpvaRenavamVencimento(EmpresaConfiguracao.tokengerenciadoradocumentalveiculo, GerenciadoraDocumentalVeiculo.codigorenavam, GerenciadoraDocumentalVeiculo.dtbase.ToString("dd/MM/yyyy"));

                retIntegracaoVeiculo retornoProcessamento = ProcessarRetornoIpva(jsonRetorno);

                if (retornoProcessamento.erro)
                {
                    retorno.erro = true;
                    retorno.mensagem = retornoProcessamento.mensagem;
                    return retorno;
                }
            }

            GravaIntegracaoIPVA(pTransacao, jsonRetorno);

            return retorno;
        }

        /// <summary>
        /// Processa um vencimento de IPVA retornado, atualizando o registro existente ou incluindo um novo.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pCodigoRenavam">Renavam do veículo.</param>
        /// <param name="pVencimento">Data de vencimento da parcela.</param>
        /// <param name="pValor">Valor da parcela.</param>
        /// <param name="pSequenciaParcela">Número da cota.</param>
        /// <param name="pIndicadorIpvaParcela">1 - Cota, 2 - Cota única com desconto, 3 - Cota única sem desconto.</param>
        public void ProcessaIpvaRetorno(Transacao pTransacao, string pCodigoRenavam, string pVencimento, decimal pValor, int pSequenciaParcela, int pIndicadorIpvaParcela)
        {
            DateTime dtVencimento;
            if (!DateTime.TryParse(pVencimento, out dtVencimento))
                return;

            fnc_consulta_ipvadpvat objConsulta = null;
            using (fnc_consulta_ipvadpvatFuncao objFnc = new fnc_consulta_ipvadpvatFuncao(pTransacao.getContext()))
            {
                // The lookup is per renavam, due date and indicator, so each installment slot is
                // matched separately.
                objConsulta = objFnc.Executar(pCodigoRenavam, dtVencimento, 1, pIndicadorIpvaParcela);
            }

            if (objConsulta != null)
            {
                if (objConsulta.ExisteIpvaDpvat)
                {
                    atualizaIPVA(pTransacao, objConsulta.IdIpvaDpvat.Value, pValor, dtVencimento, pIndicadorIpvaParcela);
                    return;
                }

                // A new row is tied to GerenciadoraDocumentalVeiculo. The reply's renavam is used
                // only to find an existing row.
                NovoRegistroIPVA(pTransacao, GerenciadoraDocumentalVeiculo.id, GerenciadoraDocumentalVeiculo.dtbase, pSequenciaParcela, pValor, pVencimento, pIndicadorIpvaParcela);
            }
        }

        /// <summary>
        /// Consultar o veículo na empresa Smartec e Enviar os veículos para serem importados pela empresa Smartec.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pEnviarVeiculo">Placa, Renavam e Uf do veículo a ser consultado.</param>
        /// <param name="pUrl">Url do WebService para consultar e enviar os veículos.</param>
        /// <param name="pToken">Token do usuário para consultar e enviar os veículos.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta do veículo.</returns>
        public retIntegracaoVeiculo EnviarVeiculo(Transacao pTransacao, envIntegracaoVeiculo pEnviarVeiculo, string pUrl, string pToken)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();
            try
            {
                string controller = "api/Veiculo";

                if (string.IsNullOrEmpty(pEnviarVeiculo.placa))
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Veículo não definido.";
                    return retorno;
                }

                //-- Valida se o veículo existe.
                veiculo objVeiculo = null;
                using (veiculoRepositorio objRep = new veiculoRepositorio(pTransacao.getContext()))
                {
                    // The vehicle must exist locally by placa. Only the renavam is used to consult
                    // the remote service.
                    objVeiculo = objRep.Get(x => x.placa == pEnviarVeiculo.placa).FirstOrDefault();
                }

                if (objVeiculo == null)
                {
                    retorno.erro = true;
                    retorno.mensagem = "Processo Abortado! Veículo não encontrado.";
                    return retorno;
                }

                //-- Consultar Veiculo
                retIntegracaoVeiculo consultaRetorno = ConsultaVeiculo(pTransacao, pEnviarVeiculo, pUrl, pToken);

                //-- Só envia se o veículo não existir
                if (consultaRetorno.IdErro == null && !consultaRetorno.erro)
                {
                    AtualizarVeiculoIntegracao(pTransacao, pEnviarVeiculo.placa, 1);
                    retorno = consultaRetorno;
                    retorno.mensagem = "Veículo placa: " + pEnviarVeiculo.placa + " já cadastrado.";
                }
                else if (consultaRetorno.IdErro == 5000)
                {
                    envEnviarVeiculo envio = MontarEnvio(pEnviarVeiculo, pToken);
                    retConsultarWS retornows = Transmitir(enumTipoWS.POST, "", "", envio, pUrl + (pUrl.EndsWith("/") ? "" : "/") + controller);
                    retorno = ProcessarRetornoWS(pTransacao, retornows, pEnviarVeiculo.placa);
                    retorno.mensagem = "Veículo placa: " + pEnviarVeiculo.placa + ". Mensagem: " + retorno.mensagem;
                }
                else
                {
                    retorno = consultaRetorno;
                    retorno.mensagem = "Veículo placa: " + pEnviarVeiculo.placa + ". Mensagem: " + retorno.mensagem;
                }
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", strMessage, strInnerException, strStackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Consultar o veículo na empresa Smartec e retorno véiculo login integração.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pEnviarVeiculo">Placa, Renavam e Uf do veículo a ser consultado.</param>
        /// <param name="pUrl">Url do WebService para consultar e enviar os veículos.</param>
        /// <param name="pToken">Token do usuário para consultar e enviar os veículos.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta do veículo.</returns>
        public retIntegracaoVeiculo ConsultaVeiculo(Transacao pTransacao, envIntegracaoVeiculo pEnviarVeiculo, string pUrl, string pToken)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            try
            {
                string controller = "api/Veiculo";  //--Definindo o método para consumo do Web Service.
                // database is passed through unchanged as text.
                envConsultaVeiculo envioWS = MontarEnvio(pEnviarVeiculo.renavam, pToken, pEnviarVeiculo.database);

                retConsultarWS retornows = Transmitir(enumTipoWS.POST, "", "", envioWS, pUrl + (pUrl.EndsWith("/") ? "" : "/") + controller);

                retorno = ProcessarRetornoConsultaWS(pTransacao, retornows);
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                retorno.erro = true;
                retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", strMessage, strInnerException, strStackTrace);
            }

            return retorno;
        }

        /// <summary>
        /// Montar os atributos necessários para consultar o veiculo
        /// </summary>
        /// <param name="pRenavam">renavam do veiculo</param>
        /// <param name="pToken">token usado para a integração. </param>
        /// <param name="pDataBase">timestamp necessário para ser consultado. </param>
        /// <returns></returns>
        public envConsultaVeiculo MontarEnvio(string pRenavam, string pToken, string pDataBase)
        {
            envConsultaVeiculo metodoPost = new envConsultaVeiculo()
            {
                renavam = pRenavam,
                database = pDataBase,
                tipo = "CONSULTAR",
                token = pToken
            };
            return metodoPost;
        }

        /// <summary>
        /// Processar o retorno do webservice da consulta de veículo.
        /// </summary>
        /// <param name="pTransacao">Transação para consultar no banco de dados.</param>
        /// <param name="pRetornoWs">Objeto retorno do webservice com as informações.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta do veículo no webservice.</returns>
        public retIntegracaoVeiculo ProcessarRetornoConsultaWS(Transacao pTransacao, retConsultarWS pRetornoWs)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            // The consultation reply must be a JSON array, and only its first element is read. An
            // empty array leaves retornoEnvio null and throws, which ConsultaVeiculo's catch turns
            // into an error result. erro is not set here, so the outcome travels only in IdErro
            // and mensagem, and pRetornoWs.erro is not read.
            List<retEnviarVeiculo> lretorno = new JavaScriptSerializer().Deserialize<List<retEnviarVeiculo>>(pRetornoWs.jsonretorno);
            retEnviarVeiculo retornoEnvio = lretorno.FirstOrDefault();
            retorno.IdErro = retornoEnvio.IdErro;
            retorno.mensagem = retornoEnvio.Message;
            return retorno;
        }

        /// <summary>
        /// Montar os atributos necessários para enviar o veículo a ser importado pela empresa Smartec.
        /// </summary>
        /// <param name="pEnviarVeiculo">Placa, Renavam e Uf do veículo a ser enviado e importado.</param>
        /// <param name="pToken">Token do usuário para enviar e importar os veículos.</param>
        /// <returns>Objeto que será enviado para o cadastro do veículo.</returns>
        public envEnviarVeiculo MontarEnvio(envIntegracaoVeiculo pEnviarVeiculo, string pToken)
        {
            envEnviarVeiculo envio = new envEnviarVeiculo()
            {
                placa = pEnviarVeiculo.placa,
                renavam = pEnviarVeiculo.renavam,
                uf = pEnviarVeiculo.uf,
                frota = null,
                prefixo = null,
                tipo = "CADASTRAR",
                token = pToken
            };
            return envio;
        }

        /// <summary>
        /// Processar o retorno do webservice para enviar e importar os veículos pela empresa Smartec.
        /// </summary>
        /// <param name="pTransacao">Transação para consultar no banco de dados.</param>
        /// <param name="pRetornoWs">Objeto retorno do webservice com as informações.</param>
        /// <param name="pPlaca">Placa do veículo que foi enviado.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não ao enviar o veículo no webservice.</returns>
        public retIntegracaoVeiculo ProcessarRetornoWS(Transacao pTransacao, retConsultarWS pRetornoWs, string pPlaca)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            // Unlike the consultation reply, this body is parsed as a single object, not an array.
            // It is parsed before erro is checked, so a body that is not a JSON object throws even
            // after a successful request, and EnviarVeiculo's catch reports it.
            retEnviarVeiculo retornoEnvio = new JavaScriptSerializer().Deserialize<retEnviarVeiculo>(pRetornoWs.jsonretorno);

            if (!pRetornoWs.erro)
            {
                retorno.erro = false;
                retorno.mensagem = "Sucesso";

                AtualizarVeiculoIntegracao(pTransacao, pPlaca, 3);
            }
            else
            {
                retorno.erro = true;
                retorno.mensagem = "Ocorreu um erro ao efetuar cadastro do veículo!: " + retornoEnvio.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Atualizar a tabela veiculo_integracao (integrado).
        /// </summary>
        /// <param name="pTransacao">Transação para consultar no banco de dados.</param>
        /// <param name="pPlaca">Placa do veículo para atualizar a tabela veiculo_integração.</param>
        /// <param name="pIntegrado">Similitude do integrado no veículo integração.</param>
        public void AtualizarVeiculoIntegracao(Transacao pTransacao, string pPlaca, int pIntegrado)
        {
            using (veiculo_integracaoRepositorio objRep = new veiculo_integracaoRepositorio(pTransacao.getContext()))
            {
                veiculo_integracao objVeicInte = new veiculo_integracao();
                // A veiculo_integracao row must already exist for the placa. Without one,
                // objVeicInte is null and the next line throws to the caller.
                objVeicInte = objRep.Get(x => x.placa == pPlaca).FirstOrDefault();

                objVeicInte.integrado = pIntegrado;

                // Only the integrado column is written, and it is saved immediately.
                objRep.Atualizar(objVeicInte, new string[] { "integrado" });
                objRep.SaveAll();
            }
        }
        #endregion

        #region ----- Funções privadas -----

        /// <summary>
        /// Recuperar a lista dos veículos de frota própria que estão ativos.
        /// </summary>
        /// <param name="pTransacao">Transação com o banco de dados.</param>
        /// <returns>Lista de Renavan.</returns>
        private static List<string> ListarVeiculoProprio(Transacao pTransacao)
        {
            List<string> listarRetorno = null;
            using (veiculoRepositorio objVei = new veiculoRepositorio(pTransacao.getContext()))
            {
                // Only vehicles with tipofrota 1, ativoinativo 1 and a non-null renavam are
                // listed.
                listarRetorno = objVei.Get(x => x.tipofrota == 1 && x.ativoinativo == 1 &&
                                                x.codigorenavam != null).Select(x => x.codigorenavam).ToList();
            }

            return listarRetorno;
        }

        /// <summary>
        /// Recuperar véiculo pelo renavam da frota própria que estão ativos.
        /// </summary>
        /// <param name="pTransacao">Transação com o banco de dados.</param>
        /// <returns>Renavan.</returns>
        private static string ConsultaVeiculoProprio(Transacao pTransacao, string pCodigoRenavam)
        {
            string strRenavam;
            using (veiculoRepositorio objVei = new veiculoRepositorio(pTransacao.getContext()))
            {
                // Returns the same renavam when it matches, or null otherwise, so this works as an
                // existence check. Duplicates yield the first.
                strRenavam = objVei.Get(x => x.tipofrota == 1 && x.ativoinativo == 1 &&
                                                   x.codigorenavam != null && x.codigorenavam == pCodigoRenavam).Select(x => x.codigorenavam).FirstOrDefault();
            }

            return strRenavam;
        }
        
        /// <summary>
        /// Criar o objeto para consumir a função do WS para consultar as infrações.
        /// </summary>
        /// <param name="token">Token do usuário para consultar as infrações.</param>
        /// <param name="renavan">Renavam do veículo para consultar as infrações.</param>
        /// <param name="datapesquisa">Data da pesquisa para consultar as infrações.</param>
        /// <param name="tipo">Tipo se é multa ou notificação para consultar as infrações.</param>
        /// <returns>Objeto que irá ser consumida na função de consultar Webservice.</returns>
        private retInfracaoDadosEnvio GerarDadosEnvio(string token, string renavan, string datapesquisa, string tipo)
        {
            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", "GerarDadosEnvio. Renavam: " + renavan);

            // Empty strings become null so the serializer emits null instead of "". Ait, Cnh and
            // Nome are always null, so the query is by renavam only.
            retInfracaoDadosEnvio objenv = new retInfracaoDadosEnvio()
            {
                Renavam = string.IsNullOrEmpty(renavan) ? null : renavan,
                Ait = null,
                Cnh = null,
                Nome = null,
                DataPesquisa = string.IsNullOrEmpty(datapesquisa) ? null : datapesquisa,
                Tipo = string.IsNullOrEmpty(tipo) ? null : tipo,
                Token = string.IsNullOrEmpty(token) ? null : token
            };

            return objenv;
        }

        /// <summary>
        /// Converter o data para formato aceito pelo webservice.
        /// </summary>
        /// <param name="text">data recebida como texto.</param>
        /// <returns>Data convertida ou nulo se não for válida.</returns>
        private static DateTime? TryParse(string text)
        {
            // pt-BR reads day first, so "05/03" is the 5th of the third month. Invalid text gives
            // null instead of throwing.
            CultureInfo cln = new CultureInfo("pt-BR");
            DateTime outDate;
            if (!DateTime.TryParse(text, cln, DateTimeStyles.None, out outDate))
            {
                return null;
            }
            return outDate;
        }

        /// <summary>
        /// Consumir a função do WS para consultar as infrações.
        /// </summary>
        /// <param name="pUrl">Url do webservice.</param>
        /// <param name="pEndPoint">Método do webservice.</param>
        /// <param name="pJsonEnvio">Instancia da entidade que será enviada para consultar as infrações.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não na consulta pelo webservice das infrações.</returns>
        private retConsultarWS ConsultarWS(string pUrl, string pEndPoint, object pJsonEnvio)
        {
            retConsultarWS objretconsulta = new retConsultarWS();
            string strMsgErroWs = string.Empty;
            string strUrl = pUrl;

            if (!string.IsNullOrEmpty(pEndPoint))
            {
                strUrl = strUrl + (strUrl.EndsWith("/") ? "" : "/") + pEndPoint;
            }

            try
            {
                Util.RestCliente objRest = new Util.RestCliente(strUrl, Util.HttpVerb.POST);

                objRest.postDados = new JavaScriptSerializer().Serialize(pJsonEnvio);
                objretconsulta.jsonenvio = objRest.postDados;
                Util.RestRetorno retWs = objRest.MakeRequest(Util.TipoClient.Client, true, SecurityProtocolType.Tls12);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", "ConsultarWS. URL: " + strUrl + " - Json: " + objretconsulta.jsonenvio);

                if (retWs != null)
                {
                    if (retWs.situacao != Util.SituacaoRetorno.OK)
                    {
                        // Error bodies are expected as a JSON array whose first element carries
                        // iderro and message. A non-array body throws here and is reported by the
                        // catch with the exception text.
                        retImportarInfracao mensagemerro = new JavaScriptSerializer().Deserialize<List<retImportarInfracao>>(retWs.responseValue).FirstOrDefault();

                        if(mensagemerro != null)
                        {
                            objretconsulta.iderro = mensagemerro.iderro;
                            strMsgErroWs = mensagemerro.message;
                        }

                        objretconsulta.erro = true;
                        // The service message wins over descricaoRetorno, and the result always
                        // ends with a period.
                        objretconsulta.mensagem = string.Format("{0}.", string.IsNullOrEmpty(strMsgErroWs) ? retWs.descricaoRetorno : strMsgErroWs);
                    }

                    // The body is kept on error too, so callers can log it. An empty body leaves
                    // jsonretorno null.
                    if (!string.IsNullOrEmpty(retWs.responseValue))
                    {
                        objretconsulta.jsonretorno = retWs.responseValue;
                    }
                }
                else
                {
                    // A null result from MakeRequest is reported with the full URL.
                    objretconsulta.erro = true;
                    objretconsulta.mensagem = "Processo Abortado! Não foi possível obter o retorno do WebService (" + strUrl + ").";
                }                
            }
            catch (Exception ex)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultarWS", ex, true, EventoWindowsLog, EventoWindowsFonte);
                
                string strMessage        = ex.Message == null ? "" : ex.Message.ToString();
                string strInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string strStackTrace     = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                objretconsulta.erro = true;
                objretconsulta.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};", strMessage, strInnerException, strStackTrace);
            }
            return objretconsulta;
        }

        /// <summary>
        /// Processar o retorno da consulta das infrações pelo webservice
        /// </summary>
        /// <param name="transacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="grupo">Id do grupo do usuário logado no sistema.</param>
        /// <param name="empresa">Id da empresa que o usuário acessou no sistema.</param>
        /// <param name="dadosEnvio">Objeto no qual foi enviado para ser consultado na função do webservice.</param>
        /// <param name="jsonretorno">Objeto json no qual retornou do webservice com todos os campos das infrações.</param>
        /// <returns>Objeto que informa se ocorreu erro ou não no processamento do retorno das infrações do webservice.</returns>
        private retIntegracaoVeiculo ProcessarRetornoWS(Transacao transacao, int grupo, int empresa, retInfracaoDadosEnvio dadosEnvio, string jsonretorno)
        {
            retIntegracaoVeiculo semerror = new retIntegracaoVeiculo();
            fnc_infracaotransito_registro_processar_importacao objretorno = null;
            CultureInfo cln = new CultureInfo("pt-BR");
            string jsonenvio = new JavaScriptSerializer().Serialize(dadosEnvio);

            // Any Tipo other than MULTAS or NOTIFICACOES returns with no error and does nothing.
            if (dadosEnvio.Tipo == "MULTAS")
            { 
                List<retImportarInfracao> retornoinfracao = new JavaScriptSerializer().Deserialize<List<retImportarInfracao>>(jsonretorno);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", string.Format("ProcessarRetornoWS. Json retorno. {0}", retornoinfracao));
                
                if (retornoinfracao != null && retornoinfracao.Count > 0)
                {                   
                    foreach (retImportarInfracao infracao in retornoinfracao)
                    {
                        using (fnc_infracaotransito_registro_processar_importacaoFuncao objint = new fnc_infracaotransito_registro_processar_importacaoFuncao(transacao.getContext()))
                        {
                            try
                            {
                                // The date and time are combined before import: DateTime.Parse
                                // reads data_infracao at midnight, and an hora_infracao of "14:30"
                                // adds 14 h 30 min. Amounts use pt-BR, so "1.234,56" becomes
                                // 1234.56 and a null amount becomes 0. Any parse failure jumps to
                                // the catch, which logs only this infraction and continues with
                                // the next.
                                objretorno = objint.Executar(grupo, empresa, infracao.placa, infracao.renavam,
                                                             Convert.ToDateTime(DateTime.Parse(infracao.data_infracao).Add(TimeSpan.Parse(infracao.hora_infracao)), cln),
                                                             TryParse(infracao.vencimento_infracao), infracao.codigo_infracao, infracao.desdobramento, infracao.descricao,
                                                             Convert.ToDecimal(infracao.valor_a_pagar, cln), Convert.ToDecimal(infracao.valor_com_desconto, cln),
                                                             Convert.ToDecimal(infracao.desconto_perdido, cln), infracao.local_infracao, infracao.municipio, infracao.guia,
                                                             infracao.ait, infracao.codigo_orgao, infracao.boleto, infracao.orgao, "MULTA", null, infracao.extrato);
                            }
                            catch (Exception ex)
                            {
                                semerror.erro = true;
                                semerror.mensagem += string.IsNullOrEmpty(semerror.mensagem) ? "" : Environment.NewLine;
                                semerror.mensagem += ex.Message.ToString();

                                semerror.mensagem = "Ocorreu erro. Verificar os logs";
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, infracao.message, ex.Message);
                                continue;
                            }
                        }

                        // When Executar returns null, nothing is logged for that infraction.
                        if (objretorno != null)
                        {
                            if (objretorno.erro)
                            {
                                semerror.erro = true;
                                semerror.mensagem = "Ocorreu erro. Verificar os logs";
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, objretorno.mensagem);
                            }
                            else
                            {
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, "Sucesso.");
                            }
                        }
                    }
                }
                else
                {
                    // An empty reply is not an error. ConsultaInfracao ignores the message when
                    // erro is false.
                    semerror.erro = false;
                    semerror.mensagem = "Processo Abortado! Não foram localizadas infrações para o veículo.";
                }
            }
            else if (dadosEnvio.Tipo == "NOTIFICACOES")
            {
                List<retImportarNotficacao> retornoinfracao = new JavaScriptSerializer().Deserialize<List<retImportarNotficacao>>(jsonretorno);

                log.GravarLog(enuTipoLog.Debug, this.ToString() + ".ConsultaInfracao", string.Format("ProcessarRetornoWS. Json retorno. {0}", retornoinfracao));

                if (retornoinfracao != null && retornoinfracao.Count > 0)
                {
                    foreach (retImportarNotficacao infracao in retornoinfracao)
                    {
                        using (fnc_infracaotransito_registro_processar_importacaoFuncao objint = new fnc_infracaotransito_registro_processar_importacaoFuncao(transacao.getContext()))
                        {
                            try
                            {
                                // Notifications carry no due date, amounts, guia, boleto or
                                // extrato, and they pass a screenshot instead.
                                objretorno = objint.Executar(grupo, empresa, infracao.placa, infracao.renavam, Convert.ToDateTime(DateTime.Parse(infracao.data_infracao).Add(TimeSpan.Parse(infracao.hora)), cln),
                                                             null, infracao.codigo_infracao, infracao.desdobramento, infracao.descricao, null, null, null,
                                                             infracao.local, infracao.municipio, null, infracao.ait, infracao.codigo_orgao, null, infracao.orgao_autuador, "NOTIFICACAO", infracao.screenshot, null);
                            }
                            catch (Exception ex)
                            {
                                semerror.erro = true;
                                semerror.mensagem = "Ocorreu erro. Verificar os logs";
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, infracao.message, ex.Message);
                                continue;
                            }
                        }

                        if (objretorno != null)
                        {
                            if (objretorno.erro)
                            {
                                semerror.erro = true;
                                semerror.mensagem = "Ocorreu erro. Verificar os logs";
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, objretorno.mensagem);
                            }
                            else
                            {
                                GravarLog(transacao, grupo, empresa, jsonenvio, jsonretorno, infracao.placa, infracao.renavam, infracao.iderro, "Sucesso.");
                            }
                        }
                    }
                }
                else
                {
                    semerror.erro = false;
                    semerror.mensagem = "Processo Abortado! Não foram localizadas infrações para o veículo.";
                }
            }

            if (semerror.erro)
            {
                log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoWS", semerror.mensagem);
            }
            return semerror;
        }

        /// <summary>
        /// Gravar os logs de consulta das infrações pelo webservice
        /// </summary>
        /// <param name="transacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="grupo">Id do grupo do usuário logado no sistema.</param>
        /// <param name="empresa">Id da empresa que o usuário acessou no sistema.</param>
        /// <param name="jsonEnvio">Json enviado ao webservice.</param>
        /// <param name="jsonretorno">Json retornado pelo webservice.</param>
        /// <param name="placa">Placa do veículo.</param>
        /// <param name="renavam">Renavam do veículo.</param>
        /// <param name="codigoErro">Código do erro retornado.</param>
        /// <param name="descricaoErro">Descrição do erro ou do resultado.</param>
        /// <param name="MessageException">Mensagem da exceção, se houver.</param>
        private static void GravarLog(Repositorio.DAL.Contexto.Transacao transacao, int grupo, int empresa, string jsonEnvio, string jsonretorno, string placa, string renavam,
                                      string codigoErro, string descricaoErro, string MessageException = null)
        {
            gerenciadoradocumentalveiculo_log objlog = new gerenciadoradocumentalveiculo_log();
            CultureInfo ptBR = new CultureInfo("pt-BR");

            using (gerenciadoradocumentalveiculo_logRepositorio objrep = new gerenciadoradocumentalveiculo_logRepositorio(transacao.getContext()))
            {
                objlog.grupo = grupo;
                objlog.empresa = empresa;
                objlog.origem = 3; //A origem vai ser 3
                // An empty placa is stored as null, but an empty renavam and empty JSON are stored
                // as "".
                objlog.placa = string.IsNullOrEmpty(placa) ? null : placa;
                objlog.codigorenavam = string.IsNullOrEmpty(renavam) ? "" : renavam;
                objlog.codigo = codigoErro;
                // With an exception, the text becomes "Exception: X. " followed by the
                // description.
                objlog.mensagem = string.IsNullOrEmpty(MessageException) ? descricaoErro : "Exception: " + MessageException + ". " + descricaoErro;
                // The round trip through text drops fractions of a second: 14:30:15.789 is stored
                // as 14:30:15.
                objlog.dtinc = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", ptBR));
                objlog.jsonenvio = string.IsNullOrEmpty(jsonEnvio) ? "" : jsonEnvio;
                objlog.jsonretorno = string.IsNullOrEmpty(jsonretorno) ? "" : jsonretorno;
                objrep.Adicionar(objlog);
                // Each entry is saved as soon as it is added, one at a time.
                objrep.SaveAll();
            }
        }

        /// <summary>
        /// Valida o retorno do webservice de DPVAT.
        /// </summary>
        /// <param name="pJsonRetorno">Json retornado pelo webservice.</param>
        /// <returns>Objeto que informa se o retorno é válido.</returns>
        private retIntegracaoVeiculo ProcessarRetornoDPVAT(string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            try
            {
                // Only checks that the reply parses. The result is discarded, and the raw reply
                // becomes the message on failure.
                new JavaScriptSerializer().Deserialize<List<retDpvatRenavamVencimento>>(pJsonRetorno);
            }
            catch
            {
                retorno.erro = true;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Grava os vencimentos de DPVAT retornados pelo webservice.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pJsonRetorno">Json retornado pelo webservice.</param>
        /// <returns>Objeto de retorno do processamento.</returns>
        private retIntegracaoVeiculo GravaIntegracaoDPVAT(Transacao pTransacao, string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            foreach (retDpvatRenavamVencimento dpvat in new JavaScriptSerializer().Deserialize<List<retDpvatRenavamVencimento>>(pJsonRetorno))
            {
                ProcessaDpvatRetorno(pTransacao, dpvat.Renavam, dpvat.Vencimento_DPVAT, dpvat.Val_DPVAT);
            }

            return retorno;
        }

        /// <summary>
        /// Inclui um novo registro de DPVAT.
        /// </summary>
        private void NovoRegistroDPVAT(Transacao pTransacao, long pIdGerDocVei, DateTime DtBase, decimal pValor, string pVencimento)
        {
            gerenciadoradocumentalveiculo_dpvat objDpvat = new gerenciadoradocumentalveiculo_dpvat();
            DateTime dtVencimento;
            // The return value is ignored. The caller already parsed the same text with the same
            // culture, so this yields the same date.
            DateTime.TryParse(pVencimento, out dtVencimento);

            // Convert.ToInt32 throws OverflowException when the id exceeds int.MaxValue.
            objDpvat.idgerenciadoradocumentalveiculo = Convert.ToInt32(pIdGerDocVei);
            objDpvat.dtvencimento = dtVencimento;
            objDpvat.valor = pValor;
            objDpvat.dtbase = DtBase;
            objDpvat.dtinc = DateTime.Now;

            using (gerenciadoradocumentalveiculo_dpvatRepositorio objRep = new gerenciadoradocumentalveiculo_dpvatRepositorio(pTransacao.getContext()))
            {
                objRep.Adicionar(objDpvat);
                objRep.SaveAll();
            }
        }

        /// <summary>
        /// Atualiza o valor e o vencimento de um registro de DPVAT existente.
        /// </summary>
        private void atualizaDPVAT(Transacao pTransacao, long pIdDpvat, decimal pValor, DateTime pVencimento)
        {
            using (gerenciadoradocumentalveiculo_dpvatRepositorio objRep = new gerenciadoradocumentalveiculo_dpvatRepositorio(pTransacao.getContext()))
            {
                gerenciadoradocumentalveiculo_dpvat objDpvat = objRep.Get(x => x.id == pIdDpvat).FirstOrDefault();

                // An id that is no longer found is ignored. An update refreshes dtinc along with
                // the value and due date.
                if (objDpvat != null)
                {
                    objDpvat.valor = pValor;
                    objDpvat.dtvencimento = pVencimento;
                    objDpvat.dtinc = DateTime.Now;

                    objRep.Atualizar(objDpvat, new string[] { "valor", "dtvencimento", "dtinc" });
                    objRep.SaveAll();
                }
            }
        }

        /// <summary>
        /// Valida o retorno do webservice de IPVA.
        /// </summary>
        /// <param name="pJsonRetorno">Json retornado pelo webservice.</param>
        /// <returns>Objeto que informa se o retorno é válido.</returns>
        private retIntegracaoVeiculo ProcessarRetornoIpva(string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            try
            {
                // Only checks that the reply parses. The result is discarded, and the raw reply
                // becomes the message on failure.
                new JavaScriptSerializer().Deserialize<List<retIpvaRenavamVencimento>>(pJsonRetorno);
            }
            catch
            {
                retorno.erro = true;
                retorno.mensagem = pJsonRetorno;
                return retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Grava as cotas de IPVA retornadas pelo webservice.
        /// </summary>
        /// <param name="pTransacao">Transação com as tabelas do banco de dados.</param>
        /// <param name="pJsonRetorno">Json retornado pelo webservice.</param>
        /// <returns>Objeto de retorno do processamento.</returns>
        private retIntegracaoVeiculo GravaIntegracaoIPVA(Transacao pTransacao, string pJsonRetorno)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            // Each reply item produces seven calls: installments 1 to 5 with indicator 1, then the
            // discounted and undiscounted single payments with sequence 0 and indicators 2 and 3.
            // A slot whose due date is empty or unparseable is skipped inside ProcessaIpvaRetorno.
            foreach (retIpvaRenavamVencimento ipva in new JavaScriptSerializer().Deserialize<List<retIpvaRenavamVencimento>>(pJsonRetorno))
            {
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota1, ipva.Cota1, 1, 1);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota2, ipva.Cota2, 2, 1);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota3, ipva.Cota3, 3, 1);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota4, ipva.Cota4, 4, 1);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota5, ipva.Cota5, 5, 1);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota_Unica_Desconto, ipva.Cota_Unica_Desconto, 0, 2);
                ProcessaIpvaRetorno(pTransacao, ipva.Renavam, ipva.Vencimento_Cota_Unica_Sem_Desconto, ipva.Cota_Unica_Sem_Desconto, 0, 3);
            }

            return retorno;
        }

        /// <summary>
        /// Atualiza o valor e o vencimento de um registro de IPVA existente.
        /// </summary>
        private void atualizaIPVA(Transacao pTransacao, long pIdIpva, decimal pValor, DateTime pVencimento, int pIndicadorCotaUnica)
        {
            using (gerenciadoradocumentalveiculo_ipvaRepositorio objRep = new gerenciadoradocumentalveiculo_ipvaRepositorio(pTransacao.getContext()))
            {
                gerenciadoradocumentalveiculo_ipva objIpva = objRep.Get(x => x.id == pIdIpva).FirstOrDefault();

                if (objIpva != null)
                {
                    // Any indicator other than 1 or 2 falls through to the undiscounted
                    // single-payment columns.
                    if (pIndicadorCotaUnica == 1)
                    {
                        objIpva.valorcota = pValor;
                        objIpva.vencimentocota = pVencimento;
                    }
                    else if (pIndicadorCotaUnica == 2)
                    {
                        objIpva.valorcotaunica = pValor;
                        objIpva.vencimentocotaunica = pVencimento;
                    }
                    else
                    {
                        objIpva.valorcotaunicasemdesconto = pValor;
                        objIpva.vencimentocotaunicasemdesconto = pVencimento;
                    }

                    objIpva.dtinc = DateTime.Now;

                    // All six slot columns are listed, but only the pair chosen by the indicator
                    // changed. The other four are written back with the values just loaded.
                    // numerocota is never changed on update.
                    objRep.Atualizar(objIpva, new string[] { "valorcota", "vencimentocota", "valorcotaunica", "vencimentocotaunica", "valorcotaunicasemdesconto", "vencimentocotaunicasemdesconto", "dtinc" });
                    objRep.SaveAll();
                }
            }
        }

        /// <summary>
        /// Inclui um novo registro de IPVA.
        /// </summary>
        private void NovoRegistroIPVA(Transacao pTransacao, long pIdGerDocVei, DateTime DtBase, int pNumeroCota, decimal pValor, string pVencimento, int pIndicadorCotaUnica)
        {
            gerenciadoradocumentalveiculo_ipva objIpva = new gerenciadoradocumentalveiculo_ipva();
            DateTime dtVencimento;
            DateTime.TryParse(pVencimento, out dtVencimento);

            objIpva.idgerenciadoradocumentalveiculo = Convert.ToInt32(pIdGerDocVei);
            objIpva.dtbase = DtBase;
            objIpva.dtinc = DateTime.Now;

            // Each call inserts a separate row holding only one slot. numerocota is filled only
            // for installments (indicator 1).
            if (pIndicadorCotaUnica == 1)
            {
                objIpva.numerocota = pNumeroCota;
                objIpva.valorcota = pValor;
                objIpva.vencimentocota = dtVencimento;
            }
            else if (pIndicadorCotaUnica == 2)
            {
                objIpva.valorcotaunica = pValor;
                objIpva.vencimentocotaunica = dtVencimento;
            }
            else
            {
                objIpva.valorcotaunicasemdesconto = pValor;
                objIpva.vencimentocotaunicasemdesconto = dtVencimento;
            }

            using (gerenciadoradocumentalveiculo_ipvaRepositorio objRep = new gerenciadoradocumentalveiculo_ipvaRepositorio(pTransacao.getContext()))
            {
                objRep.Adicionar(objIpva);
                objRep.SaveAll();
            }
        }

        /// <summary>
        /// Valida os parâmetros necessários para consultar o IPVA e o DPVAT.
        /// </summary>
        /// <param name="pRenavam">Renavam do veículo.</param>
        /// <param name="pDataBase">Data base da consulta.</param>
        /// <returns>Objeto que informa se os parâmetros são válidos.</returns>
        private retIntegracaoVeiculo ValidacaoParametros(string pRenavam, string pDataBase)
        {
            retIntegracaoVeiculo retorno = new retIntegracaoVeiculo();

            if (string.IsNullOrEmpty(pRenavam))
            {
                retorno.erro = true;
                retorno.mensagem = "Processo Abortado! Renavam do veículo deve ser informado.";
                return retorno;
            }

            if (string.IsNullOrEmpty(pDataBase))
            {
                retorno.erro = true;
                retorno.mensagem = "Processo Abortado! Data Base para consulta deve ser informado.";
                return retorno;
            }

            // Checks run in order (renavam, date, token), and the first failure wins.
            // EmpresaConfiguracao must be set.
            if (string.IsNullOrEmpty(EmpresaConfiguracao.tokengerenciadoradocumentalveiculo))
            {
                retorno.erro = true;
                retorno.mensagem = "Processo Abortado! Token da SmarTec não informado.";
                return retorno;
            }

            return retorno;
        }
        #endregion
    }
}

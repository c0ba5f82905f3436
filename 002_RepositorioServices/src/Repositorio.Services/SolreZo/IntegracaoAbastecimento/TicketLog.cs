/*
 * Imports fuel transactions from a web service one day at a time and records each one through a
 * database function. ImportarAbastecimento walks from the start date to the end date. For each day
 * it builds a request with MontarEnvio and sends it through ConsumirWebService, which blocks on
 * the async ConsumirWS POST. Each day's transactions are merged into the first successful result.
 * After the loop, every collected transaction is passed to
 * fnc_importar_abastecimento_ticketlogFuncao using the context of the supplied transaction. The
 * logger given to the constructor is shared by all methods for their debug, warning and error
 * entries.
 */
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.SolreZo.IntegracaoAbastecimento;
using Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog;
using Repositorio.Entidades.Repositorios;
using System;
using System.Net.Http;
using System.Web.Script.Serialization;
using static Repositorio.Services.SolreZo.IntegracaoAbastecimento.AbastecimentoHelper;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using Repositorio.Entidades.Funcoes;
using System.Text;

namespace Repositorio.Services.SolreZo.IntegracaoAbastecimento
{
    public class TicketLog
    {
        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        /// <summary>
        /// Logger used by ImportarAbastecimento and ConsumirWebService; the constructor must supply
        /// it before either is called.
        /// </summary>
        private Maintenance.LogIncluir log;
        /// <summary>
        /// Posts pJsonEnvio as UTF-8 JSON and returns the sent JSON, the raw response body and an
        /// erro flag. Failures are never thrown; they are reported through erro and mensagem.
        /// </summary>
        public async Task<Conexao.RetConsumoWS> ConsumirWS(object pJsonEnvio, string pMetodo, string pToken, string pUrlWebService)
        {
            Conexao.RetConsumoWS retornoWS = new Conexao.RetConsumoWS();
            try
            {
                var cUrl = pUrlWebService;
                var serializer = new JavaScriptSerializer();
                // Raises the serializer's length limit so large request objects can be serialized;
                // the default limit would throw for them.
                serializer.MaxJsonLength = 500000000;

                HttpContent content = null;

                // With a null pJsonEnvio, content stays null, the POST goes out without a body and
                // jsonEnvio is left unset.
                if (pJsonEnvio != null)
                {
                    content = new StringContent(serializer.Serialize(pJsonEnvio), System.Text.Encoding.UTF8, "application/json");
                    retornoWS.jsonEnvio = await content.ReadAsStringAsync();
                }

                // 300000 ms is a five-minute timeout; a new client is created for every call.
                var client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(300000) };

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // pToken is placed as the Basic parameter unchanged, so it must already be the
                // encoded credential the service expects.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", pToken);

                var response = await client.PostAsync(cUrl, content);
                retornoWS.jsonRetorno = await response.Content.ReadAsStringAsync();

                // mensagem is filled before the status is checked, so it is set on success too;
                // only erro tells the outcome. It quotes the response body, or the request
                // description when the body is empty.
                if (!string.IsNullOrEmpty(retornoWS.jsonRetorno))
                {
                    retornoWS.mensagem = $"Não foi possível consumir o Web Service {pMetodo}: {retornoWS.jsonRetorno}.";
                }
                else
                {
                    retornoWS.mensagem = $"Não foi possível consumir o Web Service {pMetodo}: {response.RequestMessage}.";
                }

                // A non-2xx status returns with erro true and the body kept in jsonRetorno for
                // logging.
                if (!response.IsSuccessStatusCode)
                {
                    retornoWS.erro = true;
                    return retornoWS;
                }

                retornoWS.erro = false;
            }
            catch (Exception ex)
            {
                // Network errors, timeouts and serialization errors all land here. Each becomes
                // erro true with the message, inner exception and stack trace joined into
                // mensagem.
                string mensagem = (ex.Message == null) ? "" : ex.Message.ToString();
                string innerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                string stackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();
                retornoWS.erro = true;
                retornoWS.mensagem = $"Message: {mensagem}," + Environment.NewLine + $" InnerException: {innerException}," + Environment.NewLine + $" StackTrace: {stackTrace}.";
            }

            return retornoWS;
        }

        public TicketLog(Maintenance.LogIncluir plog, string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            this.log = plog;
            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;
        }

        /// <summary>
        /// Queries each day in the inclusive range from pDataInicial to pDataFinal. For example, a
        /// range from the 1st to the 3rd sends three requests. Because the end check runs after the
        /// first request, a start later than the end still sends one request.
        /// </summary>
        public RetornoWS ImportarAbastecimento(Repositorio.DAL.Contexto.Transacao pTransacao, cadastrointegracao pCadastroIntegracao, string pUrl, DateTime pDataInicial, DateTime pDataFinal)
        {
            RetornoWS retorno = new RetornoWS();

            DateTime pDataBase = pDataInicial;

            bool bContinue = true;

            //Preenche os parts params utilizados pela API
            RetImportarAbastecimento retConsultarAbastecimento = null;

            //Preenche o fnc utilizado pela API
            fnc_importar_abastecimento_ticketlog fnc = null;
            try
            {
                // Appended to pUrl with a "/" separator for every request.
                string wsMetodo = "ticketlog-servicos/ebs/transacaoVeiculo/search";

                while (bContinue)
                {
                    //Preenche o envio
                    EnvImportarAbastecimento job = MontarEnvio(pCadastroIntegracao, pDataBase);

                    log.GravarLog(
                        Maintenance.Enums.enuTipoLog.Debug,
                        this.ToString() + ".ConsultarAbastecimento",
                        $"Buscando abastecimentos Data Base {pDataBase.ToString("dd/MM/yyyy")} TICKETLOG: URL: {pUrl}/{wsMetodo}",
                        null,
                        Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento),
                        pCadastroIntegracao.id,
                        Convert.ToInt32(Funcionalidades.Abastecimento));

                    // ConsumirWebService throws when ConsumirWS reports erro, so HTTP failures
                    // skip the branches below and go straight to the catch block, ending the whole
                    // import.
                    RetImportarAbastecimento client = ConsumirWebService(job, pUrl + "/" + wsMetodo, pCadastroIntegracao.token, "search", pCadastroIntegracao);

                    // A response that deserializes with sucesso false stops the loop with an
                    // error. Transactions gathered from earlier days are still imported below,
                    // while retorno keeps erro true.
                    if (client != null && client.sucesso == false)
                    {
                        if (retConsultarAbastecimento == null)
                        {
                            retConsultarAbastecimento = client;
                        }
                        retorno.erro = true;
                        retorno.mensagem = $"Não foi possível buscar os abastecimentos da Data Base {pDataBase.ToString("dd/MM/yyyy")} TICKETLOG.";
                        bContinue = false;
                        break;
                    }
                    else if (client != null && client.sucesso == true)
                    {
                        if (retConsultarAbastecimento == null)
                        {
                            retConsultarAbastecimento = client;
                        }
                        else if (retConsultarAbastecimento.transacoes != null)
                        {
                            if (retConsultarAbastecimento.transacoes.Count > 0)
                            {
                                if (client.transacoes != null)
                                {
                                    foreach (var row in client.transacoes)
                                    {
                                        retConsultarAbastecimento.transacoes.Add(row);
                                    }
                                }
                            }
                            else
                            {
                                retConsultarAbastecimento.transacoes = client.transacoes;
                            }
                        }
                        else
                        {
                            retConsultarAbastecimento.transacoes = client.transacoes;
                        }
                    }

                    // AddDays keeps the time of day, so every request starts at the same time as
                    // pDataInicial.
                    pDataBase = pDataBase.AddDays(1);
                    if (pDataBase > pDataFinal)
                    {
                        bContinue = false;
                    }
                }

                // When no day returned transactions, nothing is recorded and retorno is returned
                // as built by the loop.
                if (retConsultarAbastecimento != null &&
                    retConsultarAbastecimento.transacoes != null &&
                    retConsultarAbastecimento.transacoes.Count > 0)
                {
                    log.GravarLog(
                        Maintenance.Enums.enuTipoLog.Debug,
                        this.ToString() + ".ConsultarAbastecimento",
                        $"{retConsultarAbastecimento.transacoes.Count.ToString()} abastecimentos encontrados.",
                        null,
                        Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento),
                        pCadastroIntegracao.id,
                        Convert.ToInt32(Funcionalidades.Abastecimento));

                    foreach (var abastecimento in retConsultarAbastecimento.transacoes)
                    {
                        // A missing CNPJ throws and jumps to the catch block. The remaining
                        // transactions are skipped, while the ones already passed to the function
                        // stay as executed.
                        if (string.IsNullOrEmpty(abastecimento.cnpjEstabelecimento))
                        {
                            throw new Exception($"Código transação: {abastecimento.codigoTransacao.ToString()}; CNPJ do estabelecimento não informado");
                        }

                        // Dots and commas are stripped before conversion, so "12.345" becomes
                        // 12345, "1234,5" also becomes 12345, and a blank value becomes 0.
                        int quilometragem = Convert.ToInt32((string.IsNullOrWhiteSpace(abastecimento.quilometragem.ToString()) ? "0" : abastecimento.quilometragem.ToString()).Replace(".", "").Replace(",", ""));

                        // The last argument is a JSON text built by concatenation. It holds the
                        // product type from the integration registration plus the fuel name and
                        // code of the transaction. The transaction date is parsed with
                        // Convert.ToDateTime under the current culture.
                        fnc = new fnc_importar_abastecimento_ticketlogFuncao(pTransacao.getContext()).Executar("", "", abastecimento.cnpjEstabelecimento, Convert.ToDateTime(abastecimento.dataTransacao) , abastecimento.placa, (abastecimento.numeroMatricula == null ? null : abastecimento.numeroMatricula.ToString()), "", null, null, quilometragem, abastecimento.codigoTransacao, DateTime.Now, abastecimento.valorLitro, abastecimento.litros, abastecimento.valorTransacao, "{\"tipoproduto\" : \"" + pCadastroIntegracao.abastecimentotipoproduto.ToString() + "\",\"tipocombustivel\" : \"" + abastecimento.tipoCombustivel + "\", \"codigotipocombustivel\" : \"" + abastecimento.codigoTipoCombustivel.ToString() + "\"}");

                        // A failing record flags retorno and is logged as a warning, but the loop
                        // goes on. retorno.mensagem ends up holding the last failure's message.
                        if (fnc.erro)
                        {
                            retorno.erro = true;
                            retorno.mensagem = fnc.mensagem;
                            log.GravarLog(
                                Maintenance.Enums.enuTipoLog.Warning,
                                this.ToString() + ".ConsultarAbastecimento",
                                $"Código transação: {abastecimento.codigoTransacao.ToString()} - Mensagem: {fnc.mensagem}",
                                null,
                                Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento),
                                pCadastroIntegracao.id,
                                Convert.ToInt32(Funcionalidades.Abastecimento));
                        }
                        else
                        {
                            log.GravarLog(
                                Maintenance.Enums.enuTipoLog.Debug,
                                this.ToString() + ".ConsultarAbastecimento",
                                $"Abastecimento importado: Código transação: {abastecimento.codigoTransacao.ToString()}",
                                null,
                                Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento),
                                pCadastroIntegracao.id,
                                Convert.ToInt32(Funcionalidades.Abastecimento));
                        }

                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                // Exceptions from MontarEnvio, ConsumirWebService, the CNPJ check and the database
                // calls are logged as errors here. They are then returned as a flattened message
                // instead of being rethrown.
                log.GravarLog(
                    Maintenance.Enums.enuTipoLog.Error,
                    this.ToString() + ".ConsultarAbastecimento",
                    ex.Message,
                    null,
                    Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento),
                    pCadastroIntegracao.id,
                    Convert.ToInt32(Funcionalidades.Abastecimento));

                String mensagem = (ex.Message == null) ? "" : ex.Message.ToString();
                String innerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                String stackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();
                retorno.erro = true;
                retorno.mensagem = $"Message: {mensagem};\r\n InnerException: {innerException};\r\n StackTrace: {stackTrace};";
                return retorno;
            }
        }

        /// <summary>
        /// Builds a one-day query window that runs from the time of pDataBase to 23:59:00 of the
        /// same date. A midnight base gives 00:00:00 to 23:59:00. The pt-BR culture fixes the ':'
        /// time separator in both strings.
        /// </summary>
        public EnvImportarAbastecimento MontarEnvio(cadastrointegracao pCadastroIntegracao, DateTime pDataBase)
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("pt-BR");

            EnvImportarAbastecimento retorno = new EnvImportarAbastecimento();

            // A non-numeric codigotransportadora makes Convert.ToInt32 throw, which
            // ImportarAbastecimento catches as a failed import.
            retorno.codigoCliente = Convert.ToInt32(pCadastroIntegracao.codigotransportadora);
            retorno.codigoTipoCartao = 4;

            retorno.dataTransacaoInicial = pDataBase.ToString("yyyy-MM-ddTHH:mm:ss", culture);
            retorno.dataTransacaoFinal = pDataBase.ToString("yyyy-MM-ddT23:59:00", culture);
            retorno.considerarTransacao = "V";
            retorno.ordem = "T";
            retorno.validacao = "N";

            return retorno;
        }

        /// <summary>
        /// Keeps ImportarAbastecimento synchronous by polling IsCompleted in an empty loop until
        /// the POST finishes. That blocks the calling thread for up to the five-minute timeout.
        /// </summary>
        private RetImportarAbastecimento ConsumirWebService(object pJsonEnvio, string pUrl, string pToken, string pMetodo, cadastrointegracao pCadastroIntegracao)
        {
            RetImportarAbastecimento retorno = new RetImportarAbastecimento();
            var task = ConsumirWS(pJsonEnvio, pMetodo, pToken, pUrl);
            do
            {
            } while (!task.IsCompleted);
            // Both JSON bodies are logged before erro is checked, so failed calls still leave
            // their payloads in the log.
            log.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ConsultarAbastecimento", "Consumo de WebService: Json de envio: " + task.Result.jsonEnvio, null, Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento), pCadastroIntegracao.id, Convert.ToInt32(Funcionalidades.Abastecimento));
            log.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ConsultarAbastecimento", "Consumo de WebService: Json de retorno: " + task.Result.jsonRetorno, null, Convert.ToInt32(Log.SistemaLog.ImportarAbastecimento), pCadastroIntegracao.id, Convert.ToInt32(Funcionalidades.Abastecimento));

            var serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 500000000;
            if (task.Result != null)
            {

                // Turns a transport or HTTP failure into an exception prefixed with "Processo
                // Abortado!", which ends the caller's date loop.
                if (task.Result.erro)
                {
                    throw new Exception("Processo Abortado!" + task.Result.mensagem);
                }

                // Only the response body is deserialized; sucesso and transacoes come from its
                // JSON fields.
                retorno = serializer.Deserialize<RetImportarAbastecimento>(task.Result.jsonRetorno);

                return retorno;
            }

            return null;
        }

    }
}

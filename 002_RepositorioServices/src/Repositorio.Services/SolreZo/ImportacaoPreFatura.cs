/*
 * Runs a pre-invoice import from a JSON parameter string inside one database transaction. It loads
 * a configuration value, finds the integration record named in the JSON, and then finds that
 * integration's type-1 web service URL for the same environment. For integration type 41 it checks
 * a license and hands the work to Belnenor.ImportarPreFatura, returning that result unchanged. Any
 * other type, and any exception, produces a RetornoWS with erro set and a message, and exceptions
 * are also logged.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
namespace Repositorio.Services.SolreZo { 
    /// <summary>
    /// Classe para Importar Pré-Fatura
    /// </summary>
    public class ImportacaoPreFatura
    {
        #region [ Variaveis ]

        private string EventoWindowsLog;
        private string EventoWindowsFonte;
        private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
        private Repositorio.Services.Maintenance.TaltaRix ParametroTaltaRix;
        private Repositorio.Services.Maintenance.LogIncluir log;

        #region [ Configurações ]

        private int diasAnteriorBuscasAbastecimentos = 1;
        #endregion

        #endregion
  
        public ImportacaoPreFatura(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
        {

            this.EventoWindowsLog = pEventoWindowsLog;
            this.EventoWindowsFonte = pEventoWindowsFonte;

            if (pParametroSistema == null)
            {
                // With no parameter source supplied, it builds its own from the same event log
                // names, so ParametroSistema is never null afterwards.
                ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
            }
            else
            {
                ParametroSistema = pParametroSistema;
            }

            // The TaltaRix parameters are created before the logger because their logDebug,
            // logError, logWarning and logSQL flags set which levels the logger records.
            ParametroTaltaRix = new Repositorio.Services.Maintenance.TaltaRix(this.EventoWindowsLog, this.EventoWindowsFonte, null);

            log = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.TaltaRix, this.EventoWindowsLog, this.EventoWindowsFonte, null, true, ParametroTaltaRix.logDebug,
                                                                     ParametroTaltaRix.logError, ParametroTaltaRix.logWarning, ParametroTaltaRix.logSQL);
        }

        #region [ Configuração ]

        /// <summary>
        /// Carrega Configuração
        /// </summary>
        private void CarregarConfiguracao(Repositorio.DAL.Contexto.Transacao pTransacao)
        {
            // The stored value comes back untyped and is cast to int; "0" is the default handed to
            // BuscarParametro. The field starts at 1 but is replaced on every call to
            // ExecutarImportacao.
            this.diasAnteriorBuscasAbastecimentos = (int)this.ParametroSistema.BuscarParametro(pTransacao, Repositorio.Services.Maintenance.Enums.enuCodigoServico.AvaImportacao, Maintenance.Enums.enuFormatoCampo.Integer,
                                                                                                                 "diasAnterioBuscasAbastecimentos", "0");
        }

        #endregion

        /// <summary>
        /// Executar Importação
        /// </summary>
        public Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS ExecutarImportacao(string parameters)
        {
            Repositorio.Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS ret = new Entidades.SolreZo.AvaImportacao.ImportacaoPreFatura.RetornoWS();

            Repositorio.Entidades.Repositorios.cadastrointegracao cadastroIntegracao = null;

            try
            {
                using (Repositorio.DAL.Contexto.Transacao transacao = new Repositorio.DAL.Contexto.Transacao())
                {
                    // The logger callback is attached before any query runs, including the
                    // configuration lookup on the next lines.
                    transacao.SetProcedureLog(log.GravaLog);

                    //Carrega configuração
                    CarregarConfiguracao(transacao);

                    // This check runs after the configuration load. An empty string throws here
                    // and ends in the catch below as an error result.
                    if (string.IsNullOrEmpty(parameters))
                    { throw new Exception("Processo Abortado! Não foi recebido parametrização para realização da operação."); }

                    // Malformed JSON makes Parse throw. In the explicit JToken casts below, a
                    // missing idcadastrointegracao, datainicial or datafinal also throws, while a
                    // missing cnpjcpfcliente just gives null.
                    JObject json = JObject.Parse(parameters);

                    long idCadastroIntegracao = (long)json.SelectToken("idcadastrointegracao");
                    DateTime dataInicial = (DateTime)json.SelectToken("datainicial");
                    DateTime dataFinal = (DateTime)json.SelectToken("datafinal");
                    string cnpjCpfCliente = (string)json.SelectToken("cnpjcpfcliente");
                    

                    //Busca a integração
                    using (var repCadastroIntegracao = new Repositorio.DAL.Repositorios.cadastrointegracaoRepositorio(transacao.getContext()))
                    {
                        // FirstOrDefault leaves cadastroIntegracao null when no row has this id.
                        cadastroIntegracao = repCadastroIntegracao.Get(x => x.id == idCadastroIntegracao).FirstOrDefault();
                    }

                    // The exception is thrown while cadastroIntegracao is still null, so the catch
                    // logs it through the branch without an integration id.
                    if (cadastroIntegracao == null)
                    { throw new Exception($"Não foi possível localizar uma integração com o ID {idCadastroIntegracao}."); }


                    //Busca a URL do cadastro de integração para coleta
                    Repositorio.Entidades.Repositorios.url urlWebService = null;

                    using (var repURL = new Repositorio.DAL.Repositorios.urlRepositorio(transacao.getContext()))
                    {
                        // Only rows with tipo 1 and the same ambiente as the integration match. If
                        // several match, the first returned is used.
                        urlWebService = repURL.Get(x => x.idcadastrointegracao == cadastroIntegracao.id && x.tipo == 1 && cadastroIntegracao.ambiente == x.ambiente).FirstOrDefault();
                    }

                    if (urlWebService == null || string.IsNullOrEmpty(urlWebService.urlws))
                    { throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS."); }

                    // verifica a parametrização da Integração (Cad. Integração)
                    if (cadastroIntegracao.tipointegracao == 41)
                    {
                        // License code 26 is checked before contacting the service. An error flag
                        // or a refused authorization throws with the license's own message.
                        Repositorio.Entidades.TelnetoIntegra.Licenca.retStatusTokenLicenca retValidacao = new Helpers.Licenca.LicencaAPI(log, EventoWindowsLog, EventoWindowsFonte, ParametroSistema)
                                                                                                      .ValidaLicencaAPI(26);
                        if (retValidacao.erro || retValidacao.autorizado == false)
                        { throw new Exception(retValidacao.mensagem); }

                        Belnenor belnenor = new Belnenor(log, EventoWindowsLog, EventoWindowsFonte);
                        // The result is returned as is, and .Date drops the time of day from both
                        // bounds. Exceptions from Belnenor still reach the catch below.
                        return belnenor.ImportarPreFatura(transacao, cadastroIntegracao, urlWebService.urlws, dataInicial.Date, dataFinal.Date, cnpjCpfCliente);
                        
                    } else
                    {
                        // Unsupported types do not throw, so this outcome is returned without
                        // being logged.
                        ret.erro = true;
                        ret.mensagem = string.Format("Processo Abortado! Tipo de integração não homologado");
                    }
                }
            }
            catch (Exception ex)
            {
                // Once the integration was found, the message is logged with its id. Otherwise the
                // whole exception goes to the Windows event log under the configured log and
                // source.
                if (cadastroIntegracao != null)
                { log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExecutarImportacao", ex.Message, null, 998, cadastroIntegracao.id, 35); }
                else
                { log.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error, ToString() + ".ExecutarImportacao", ex, true, EventoWindowsLog, EventoWindowsFonte); }

                // Each part falls back to an empty string when null, so the format below never
                // receives null.
                string sErr = ex.Message == null ? "" : ex.Message.ToString();
                string sInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string sStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Message: {0};" + System.Environment.NewLine + " InnerException: {1};" + System.Environment.NewLine + " StackTrace: {2};", sErr, sInnerException, sStackTrace);
            }

            // This line is reached for an unsupported integration type or after an exception.
            // Successful type-41 runs return earlier.
            return ret;
        }
    }
}

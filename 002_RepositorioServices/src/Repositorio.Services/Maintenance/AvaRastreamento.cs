/*
 * Holds the settings of service 30 and loads them from the parameter store when the object is
 * built. The constructor checks the maintenance schema and registers the service row in
 * gerenciamentoservico if it is missing. It then reads every parameter into the public properties
 * through CarregarParametros, and only after that passes the freshly read primeiraExecucao flag to
 * AcaoPrimeiraExecucao. All reads go through ConsultaParametro, built on the constructor's
 * context, on a context passed to CarregarParametros, or on null when neither is given. A failure
 * during construction is written to the Windows event log, with the connection password masked by
 * OcultarSenha, and then rethrown.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System.Collections.Generic;
using System.Diagnostics;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Derives from Enums, so enuFormatoCampo and enuCodigoServico can be named without
    /// qualification. The object holds no behaviour beyond loading parameters. Callers read the
    /// properties after construction and can call CarregarParametros again to overwrite every
    /// property with the current stored values.
    /// </summary>
    public class AvaRastreamento : Enums
    {
        #region Propriedades
        /// <summary>
        /// logDebug, logError, logWarning and logSQL are Boolean parameters. The default strings
        /// passed in CarregarParametros are "false" for debug and SQL and "true" for errors and
        /// warnings.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        /// <summary>
        /// Filled by CarregarParametros with default "true", then handed to AcaoPrimeiraExecucao at
        /// the end of the constructor. Before that load it holds the bool default false.
        /// </summary>
        public bool primeiraExecucao { get; set; }
        /// <summary>
        /// Minutes, per its parameter description, default 5. The Tempo* properties do not share
        /// one unit: some are minutes, some seconds and some milliseconds. Check the matching
        /// description in CarregarParametros before using one as a delay.
        /// </summary>
        public int TempoPadraoProcessamento { get; set; }
        /// <summary>
        /// Seconds, default 30, per its parameter description.
        /// </summary>
        public int TempoPadraoProcessamentoPosicaoVeiculo { get; set; }
        /// <summary>
        /// Seconds, default 60, per its parameter description.
        /// </summary>
        public int TempoPadraoProcessamentoBuscarCoordenada { get; set; }
        public int TempoPadraoProcessamentoIntegracaoTrajeto { get; set; }
        public int TempoPadraoProcessamentoIntegracaoPracaPedagio { get; set; }
        public int TempoPadraoProcessamentoEventosGerenciamentoRisco { get; set; }
        public int TempoPadraoProcessamentoBIApisul200 { get; set; }
        public int TempoPadraoProcessamentoBIApisul200Alerta { get; set; }
        public bool processarIntegracaoRastreadora { get; set; }
        public bool processarPosicaoVeiculo { get; set; }
        public bool processarPosicaoVeiculoEvento { get; set; }
        public bool processarPosicaoVeiculoMacroDratevio { get; set; }
        public bool processarEventosGerenciamentoRisco { get; set; }
        public bool processarIntegracaoTrajeto { get; set; }
        public bool processarIntegracaoPracaPedagio { get; set; }
        public bool processarIntegracaoBIApisul200 { get; set; }
        /// <summary>
        /// Declared long because it is read with the BigInt format and unboxed with a (long) cast.
        /// Its description says it is the last veiculo_posicao sequence processed. The default is
        /// "0".
        /// </summary>
        public long ultimaSequenciaPosicaoVeiculo { get; set; }
        public int qtdRegistroPositron { get; set; }
        public int tempoRequisicaoWebServicePositron { get; set; }
        public bool gravarRetornoRastreadora { get; set; }
        public bool gravarRetornoGerenciadoraRiscoEvento { get; set; }
        public bool gravarRetornoGerenciadoraRiscoBIApisul200 { get; set; }
        /// <summary>
        /// Loaded as a Varchar whose description and default are both empty strings.
        /// </summary>
        public string EmailRetorno { get; set; }
        /// <summary>
        /// Milliseconds. The default 100000 equals 100 seconds, as its description states.
        /// </summary>
        public int TempoBuscarDadosServer { get; set; }
        /// <summary>
        /// Number of days the XMLs are kept in the table, default 2.
        /// </summary>
        public int diaManterXML { get; set; }
        public string cnpjCpfCodigoRastreadoraMacro { get; set; }
        public bool utilizarMacroDratevioTransporte { get; set; }
        public bool processarBuscarCoordenada { get; set; }
        /// <summary>
        /// Its description allows two values: 1 fetches the coordinate when the NF-e XML arrives,
        /// and 2 fetches it during the automatic registration from that XML. The default is 1.
        /// </summary>
        public int QuandoBuscarCoordenada { get; set; }
        /// <summary>
        /// Milliseconds to wait between consecutive Google API queries, default 500.
        /// </summary>
        public int TempoPadraoEntreConsultaGoogleAPI { get; set; }
        public bool IgnoreTimeZoneXml { get; set; }
        public bool exportaViaAvaExportacao { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        public bool AtualizarInformacoesServico { get; set; }
        public string urlSolreZoMapas { get; set; }
        public string schemaBIApisul200 { get; set; }
        public string urlBIApisul200_Producao { get; set; }
        public string urlBIApisul200_Homologacao { get; set; }
        /// <summary>
        /// Kept as a string rather than a DateTime. Its description fixes the text format to
        /// 'yyyy-MM-dd HH:mm:ss', so any parsing is left to whoever reads it.
        /// </summary>
        public string dataUltimaImportacaoBIApisul200 { get; set; }
        /// <summary>
        /// Offsets in hours, per the descriptions. The defaults are 96 for the initial date and 4
        /// for the final date.
        /// </summary>
        public int DiferencaDtInicialMetodoApisul200 { get; set; }
        public int DiferencaDtFinalMetodoApisul200 { get; set; }
        public string dataUltimaImportacaoAlertaBIApisul200 { get; set; }
        /// <summary>
        /// Offsets in hours for the alert method, with defaults 10 and 4.
        /// </summary>
        public int DiferencaDtInicialAlertaApisul200 { get; set; }
        public int DiferencaDtFinalAlertaApisul200 { get; set; }
        public bool processarIntegracaoPneu { get; set; }
        public bool processarIntegracaoPneuSincronizacaoPneu { get; set; }
        public int TempoPadraoProcessamentoIntegracaoPneu { get; set; }
        public bool processarIntegracaoProLog { get; set; }
        public bool gravarRetornoProlog { get; set; }
        /// <summary>
        /// Per the descriptions, the final date is the current time minus DtFinal minutes, and the
        /// initial date is that final date minus DtInicial minutes. With both at the default 30 and
        /// a run at 12:00, the window is 11:00 to 11:30.
        /// </summary>
        public int IntervaloFiltroDeltaTelemetriaDtFinal { get; set; }
        public int IntervaloFiltroDeltaTelemetriaDtInicial { get; set; }
        public bool MigrarCodigoAutoTrac { get; set; }
        public int qtdRegistroAutoTracMacros { get; set; }
        public bool processarMacroViaWebAPI { get; set; }
        /// <summary>
        /// The default passed is null, so this and UrlWSMacroViaWebAPI can be null after loading.
        /// </summary>
        public string TokenMacroViaWebAPI { get; set; }
        public string UrlWSMacroViaWebAPI { get; set; }
        public bool ProcessarIntegracaoGerenciamentoTemperatura { get; set; }
        public int TempoPadraoProcessamentoGerenciamentoTemperatura { get; set; }
        /// <summary>
        /// Number of records requested per iteration when querying positions, default 300.
        /// </summary>
        public int qtdPacotesConsultaPosicao { get; set; }
        public bool processarAtualizarRotograma { get; set; }
        public int TempoPadraoProcessamentoAtualizarRotograma { get; set; }
        public bool processarIntegracaoOpentechDadosAdicionais { get; set; }
        public int DiaAnteriorVerificarDadosAdicionais { get; set; }
        public int TempoPadraoProcessamentoOpentechDadosAdicionais { get; set; }
        public int TempoPadraoProcessamentoOpentechAlertas { get; set; }
        public bool IntegrarStatusEntregaBIApisul200 { get; set; }
        public bool IntegrarStatusSaidaBIApisul200 { get; set; }
        public string CodigoOcorrenciaStatusSaidaBIApisul200 { get; set; }
        public int TempoPadraoProcessamentoBIApisul200Data { get; set; }
        public bool ProcessarIntegracaoPosicaoVeiculoBIApisul200 { get; set; }
        public int TempoPadraoProcessamentoBIApisul200Posicao { get; set; }
        public string UrlBIApisul200Tracking_Producao { get; set; }
        public string UrlBIApisul200Tracking_Homologacao { get; set; }
        public string IdentificadorBIApisul200 { get; set; }
        public string ChaveBIApisul200 { get; set; }

        #endregion Propriedades

        /// <summary>
        /// The service key for every read in CarregarParametros and for the gerenciamentoservico
        /// lookup. The constructor sets it to 30. It is a public mutable field, so assigning it
        /// later makes the next CarregarParametros read another service's parameters.
        /// </summary>
        public int CodigoServico;
        /// <summary>
        /// The optional context passed to the constructor. When it is null, the default repository
        /// constructor is used, and ConsultaParametro receives null.
        /// </summary>
        private System.Data.Entity.DbContext ctxExterno;

        /// <summary>
        /// pEventoWindowsLog and pEventoWindowsFonte are only used in the catch block to name the
        /// event log and source. pctxExterno is kept for all later parameter reads.
        /// </summary>
        public AvaRastreamento(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio rep = null;
            try
            {
                // Assigned first, because the ConsultaParametro and the repository built below
                // both take this context.
                this.ctxExterno = pctxExterno;
                this.CodigoServico = 30;
                // This ConsultaParametro is reused for the final AcaoPrimeiraExecucao call.
                // CarregarParametros builds its own instance.
                ConsultaParametro cp = new ConsultaParametro(this.ctxExterno);
                // Runs before the repository looks up the service row, so any schema check happens
                // ahead of the first read of gerenciamentoservico.
                cp.VerificarSchemaManutencao();
                // The repository uses the external context when one was given, so the insert below
                // shares that context.
                if (this.ctxExterno == null)
                {
                    rep = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    rep = new gerenciamentoservicoRepositorio(this.ctxExterno);
                }

                // The row is inserted only when Find returns null. A second construction finds the
                // existing row and skips the insert and the SaveAll.
                if (rep.Find(this.CodigoServico) == null)
                {
                    rep.Adicionar(new gerenciamentoservico()
                    {
                        codigoservico = this.CodigoServico,
                        descricao = "Serviço para processamento de eventos relacionados a veículo.",
                        nome = "AvaRastreamento"
                    });

                    rep.SaveAll();
                }

                // Called without an argument, so parameters are read through ctxExterno.
                this.CarregarParametros();

                // Must follow CarregarParametros. Before the load, primeiraExecucao still holds
                // false, so an earlier call would always pass false.
                cp.AcaoPrimeiraExecucao(this.CodigoServico, primeiraExecucao);
            }
            catch (System.Exception ex)
            {
                // Each part collapses to an empty string when absent, so string.Format always
                // receives text.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Reads the ConnDB connection string from the configuration and masks its password
                // before it reaches the log.
                string Conexao = OcultarSenha(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                // Writes one Error entry whose text holds the message, inner exception, stack
                // trace and masked connection, each on its own line.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Message, InnerException, StackTrace, Conexao), EventLogEntryType.Error, null);
                // The exception propagates, so a failed setup leaves the caller with no instance.
                throw ex;
            }
        }

        /// <summary>
        /// Parses the connection string and replaces the value of a Password or Pwd key with five
        /// asterisks. For "Server=a;Password=b", the result keeps Server=a and carries ***** for
        /// Password.
        /// </summary>
        private static string OcultarSenha(string pConexao)
        {
            try
            {
                System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
                // Assigning ConnectionString parses it into key/value pairs. Malformed text throws
                // ArgumentException, which is handled below.
                builder.ConnectionString = pConexao;
                // Both spellings are checked, since either key can carry the password. When
                // neither is present, the string is rebuilt unchanged.
                foreach (string chave in new[] { "Password", "Pwd" })
                {
                    if (builder.ContainsKey(chave))
                    {
                        builder[chave] = "*****";
                    }
                }
                // Returns the string rebuilt from the builder's pairs, so every key except the
                // masked ones keeps its value.
                return builder.ConnectionString;
            }
            catch (System.ArgumentException)
            {
                // A string that cannot be parsed yields empty text, so the raw unmasked value is
                // never written to the log.
                return "";
            }
        }

        /// <summary>
        /// Reads a single parameter on demand, unlike CarregarParametros. It uses the Transacao's
        /// context and any service code given, cast to int, and returns the untyped value.
        /// pTransacao is dereferenced, so it must not be null. The caller must cast the result to
        /// match pFormatoCampo.
        /// </summary>
        public object BuscarParametro(Transacao pTransacao, Enums.enuCodigoServico pServico, Enums.enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            ConsultaParametro cp = new ConsultaParametro(pTransacao.getContext());
            return cp.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// Reassigns every property from the store in a fixed sequence. pctx, when given, overrides
        /// the constructor's context for this load only. Each result is unboxed with a direct cast,
        /// so the value returned for each format must be boxed as exactly bool, int, long or
        /// string, or the cast throws InvalidCastException.
        /// </summary>
        public void CarregarParametros(System.Data.Entity.DbContext pctx = null)
        {
            //Parametros Gerais
            ConsultaParametro cp;
            // A context passed here wins. Otherwise ctxExterno is used, which may itself be null.
            if (pctx != null)
            {
                cp = new ConsultaParametro(pctx);
            }
            else
            {
                cp = new ConsultaParametro(this.ctxExterno);
            }

            // Loaded first because its value is needed by the very next call.
            AtualizarInformacoesServico = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 12, true);
            // Receives the flag read on the previous line, together with the names of ten macro
            // parameters. Swapping these two steps would pass the property's previous value.
            cp.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico, new List<string>() {
                "macroClienteChegada", "macroCarregamentoChegada", "macroCarregamentoInicio", "macroCarregamentoFim",
                "macroCarregamentoSaida", "macroDescarregamentoFim", "macroDescarregamentoInicio","macroClienteSaida", "macroViagemFim", "macroViagemInicio"
            });

            // Each call passes the service key, the format, the parameter name, a description, a
            // default as text, and further arguments. The trailing arguments differ between the
            // overloads used.
            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 1, 1, 5);
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 2, 2, 0);
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 3, 2, 0);
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 4, 1, 5);

            // Read here so the constructor can pass it on right after this method returns.
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 5, true);

            #region Servico_Geral
            // General switch and base interval. TempoPadraoProcessamento is in minutes, default 5.
            processarIntegracaoRastreadora = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoRastreadora", "Habilita importação das macros/posição veículo das rastreadoras ativas.", "true", 6, 2, 0);
            TempoPadraoProcessamento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", 7, 2, 0);
            exportaViaAvaExportacao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "exportaViaAvaExportacao", "Exportar utilizando o avaexportação ou o avamail.", "false", false, 8, true);
            EmailRetorno = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EmailRetorno", "", "", 9, 2, 0);
            // When true, per its description, rastreadora returns are written to the
            // "rastreadora_retorno" table.
            gravarRetornoRastreadora = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "gravarRetornoRastreadora", "Grava na tabela \"rastreadora_retorno\" os retornos da rastreadora.", "false", 10, 2, 0);
            #endregion

            #region Schema TelemetriaImportacao
            // Per its description, true keeps the XML times as they are, and false converts them
            // to the server's time zone. The default is true.
            IgnoreTimeZoneXml = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "IgnoreTimeZoneXml", "Ao importar os registros do xml ignora o timezone do xml, caso contrário converte o horário de acordo com o timezone do servidor.", "true", false, 11, true);
            #endregion

            #region Serviço Posição Veículo
            // Three switches share one group: the general position sweep, the events-only sweep
            // and the macros-only sweep. All three default to false.
            processarPosicaoVeiculo = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarPosicaoVeiculo", "Habilita a varredura nas posição importadas da rastreadora disparando os eventos/macros configurados.", "false", "Macros/Eventos Dratevio", 13);
            processarPosicaoVeiculoEvento = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarPosicaoVeiculoEvento", "Habilita a varredura nas posição importadas da rastreadora disparando os eventos configurados.", "false", "Macros/Eventos Dratevio", 14);
            processarPosicaoVeiculoMacroDratevio = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarPosicaoVeiculoMacroDratevio", "Habilita a varredura nas posição importadas da rastreadora disparando macros configurados.", "false", "Macros/Eventos Dratevio", 15);
            // Seconds, default 30.
            TempoPadraoProcessamentoPosicaoVeiculo = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoPosicaoVeiculo", "Intervalo (em segundos) entre cada turno de processamento das posições do veículo, por padrão está definido em 30 segundos.", "30", "Macros/Eventos Dratevio", 16);
            // Uses the BigInt format, so the (long) cast matches. Casting this value to int would
            // throw.
            ultimaSequenciaPosicaoVeiculo = (long)cp.RetornaValor(CodigoServico, enuFormatoCampo.BigInt, "ultimaSequenciaPosicaoVeiculo", "Ultima sequencia da tabela 'veiculo_posicao' processada.", "0", false, "Macros/Eventos Dratevio", 17, 2, 0, true);
            cnpjCpfCodigoRastreadoraMacro = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "cnpjCpfCodigoRastreadoraMacro", "CNPJ padrão para inclusão das macros.", "12345678000100", "Macros/Eventos Dratevio", 18);
            utilizarMacroDratevioTransporte = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "utilizarMacroDratevioTransporte", "Habilita o processo de inclusão de macros através do Transporte.", "false", "Macros/Eventos Dratevio", 19);
            #endregion

            #region Eventos Gerenciamento Risco
            // Switch, interval in minutes (default 5) and a flag for storing risk-manager event
            // returns.
            processarEventosGerenciamentoRisco = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarEventosGerenciamentoRisco", "Habilita a importação de eventos do gerenciamento de risco", "false", "Eventos Gerenciamento Risco", 20);
            TempoPadraoProcessamentoEventosGerenciamentoRisco = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoEventosGerenciamentoRisco", "Intervalo(em minutos) entre cada turno de processamento dos eventos do gerenciamento de risco", "5", "Eventos Gerenciamento Risco", 21);
            gravarRetornoGerenciadoraRiscoEvento = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "gravarRetornoGerenciadoraRiscoEvento", "Grava na tabela \"gerenciadorarisco_eventoretorno\" os retornos dos eventos da gerenciadora de risco.", "false", true, "Eventos Gerenciamento Risco", 22, 2, 0, true);
            #endregion

            #region POSITRON
            // Batch size per iteration (default 1000) and the request interval in seconds (default
            // 30).
            qtdRegistroPositron = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "qtdRegistroPositron", "Quantidade de registro que seram retornados pela Positron a cada interação do serviço", "1000", "POSITRON", 23);
            tempoRequisicaoWebServicePositron = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "tempoRequisicaoWebServicePositron", "Fica requisitando informações de acordo com o tempo(segundos) informado no parametro.", "30", "POSITRON", 24);
            #endregion

            #region OMNILINK
            // The name string passed here ends with a space. Lookups elsewhere by name must use
            // that same text.
            TempoBuscarDadosServer = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoBuscarDadosServer ", "Define o tempo (em milissegundo) de espera para busca de informações no servidor, por padrão está definido em 100000 milisegundos equivalente a 100 segundos.", "100000", "OMNILINK", 25);
            diaManterXML = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "diaManterXML", "Quantidade de dias que seram mantidos os xmls na tabela.", "2", "OMNILINK", 26);
            #endregion

            #region SERVICO_BUSCARCOORDENADA
            // The coordinate queue switch. Its three numeric settings follow, each with its own
            // unit: a choice code, milliseconds and seconds.
            processarBuscarCoordenada = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarBuscarCoordenada", "Habilita o processamento da fila 'manutencao.buscarcoordenada', buscando as coordenadas através do GoogleAPI.", "false", "BuscarCoordenada", 27);
            QuandoBuscarCoordenada = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QuandoBuscarCoordenada", "Quando buscar coordenada: 1 - Ao receber o XML da NF-e caso o remetente ou destinatário não possua coordenadas ou não esteja cadastrado(Coordenadas seram utilizadas ao fazer o cadastro automatico através do XML); 2 - Ao efetuar o cadastro automatico do remetente ou destinatário através do XML da NF-e;", "1", "BuscarCoordenada", 27);
            TempoPadraoEntreConsultaGoogleAPI = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoEntreConsultaGoogleAPI", "Intervalo (em milissegundo) de espera entre cada consulta do Google API.", "500", false, "BuscarCoordenada", 28, 2, 0, true);
            TempoPadraoProcessamentoBuscarCoordenada = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoBuscarCoordenada", "Intervalo (em segundos) entre cada turno de processamento da fila de busca das coordenadas, por padrão está definido em 60 segundos.", "60", "BuscarCoordenada", 29);
            #endregion

            #region SERVICO_INTEGRACAOTRAJETO
            // Three switches and their three intervals, in minutes. The defaults are 60 for
            // trajeto, 300 for pedágio and 5 for rotograma. Only the pedágio switch defaults to
            // true.
            processarIntegracaoTrajeto = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoTrajeto", "Habilita a sincronização automática de praças de pedágio e paradas ao percurso do trajeto.", "false", "Integração Trajeto", 30);
            processarIntegracaoPracaPedagio = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoPracaPedagio", "Habilita atualização dos dados das praças de pedágio.", "true", "Integração Trajeto", 30);
            processarAtualizarRotograma = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAtualizarRotograma", "Habilita atualização automatica do rotogramas em viagem.", "false", "Integração Trajeto", 30);
            TempoPadraoProcessamentoIntegracaoTrajeto = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoIntegracaoTrajeto", "Intervalo (em minutos) entre cada turno de processamento dos trajetos pendentes de sincronização, por padrão está definido em 60 minutos.", "60", "Integração Trajeto", 31);
            TempoPadraoProcessamentoIntegracaoPracaPedagio = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoIntegracaoPracaPedagio", "Intervalo (em minutos) entre cada turno de processamento dos trajetos pendentes de sincronização, por padrão está definido em 300 minutos.", "300", "Integração Trajeto", 31);
            TempoPadraoProcessamentoAtualizarRotograma = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoAtualizarRotograma", "Intervalo (em minutos) entre cada turno de processamento para atualização dos rotograma, por padrão está definido em 5 minutos.", "5", "Integração Trajeto", 31);
            // Endpoint of the mapas service used by the trajeto group. Its default is a local
            // address.
            urlSolreZoMapas = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "urlSolreZoMapas", "URL SolreZo Mapas.", "http://localhost/SolreZo/mapas.svc", "Integração Trajeto", 32);
            #endregion

            #region BI Apisul 2.00
            // Main BI switch and its interval in minutes, default 10.
            processarIntegracaoBIApisul200 = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoBIApisul200", "Habilita a importação de dados BI Apisul 2.00.", "false", "BI Apisul 2.00", 33);
            TempoPadraoProcessamentoBIApisul200 = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoBIApisul200", "Intervalo(em minutos) entre cada turno de processamento das informações de BI Apisul 2.00.", "10", "BI Apisul 2.00", 34);
            // Name of the database schema where the BI integration data is stored, default
            // "BIApisul200".
            schemaBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "schemaBIApisul200", "Schema onde seram armazedas as informações da integração com a Apisul 2.00", "BIApisul200", "BI Apisul 2.00", 35);
            // Production and homologation base URLs are both loaded. Choosing between them is left
            // to the code that consumes these properties.
            urlBIApisul200_Producao = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "urlBIApisul200_Producao", "URL BI Apisul 2.00 produção", "http://api.novoapisullog.apisul.com.br/", "BI Apisul 2.00", 36);
            urlBIApisul200_Homologacao = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "urlBIApisul200_Homologacao", "URL BI Apisul 2.00 Homologação", "http://hml.api.novoapisullog.apisul.com.br/", "BI Apisul 2.00", 37);
            DiferencaDtInicialMetodoApisul200 = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiferencaDtInicialMetodoApisul200", "Diferença (em horas) data inicial métodos SmpPonto e SmpDinamico.", "96", "BI Apisul 2.00", 38);
            DiferencaDtFinalMetodoApisul200 = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiferencaDtFinalMetodoApisul200", "Diferença (em horas) data final métodos SmpPonto e SmpDinamico.", "4", "BI Apisul 2.00", 39);
            // Starts as an empty string by default. The format described is 'yyyy-MM-dd HH:mm:ss'.
            dataUltimaImportacaoBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "dataUltimaImportacaoBIApisul200", "Data da ultima importação em formato 'yyyy-MM-dd HH:mm:ss'", "", false, "BI Apisul 2.00", 40, 2, 0, true);
            // The alert cycle, in minutes, default 30. The hour offsets default to 10 and 4.
            TempoPadraoProcessamentoBIApisul200Alerta = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoBIApisul200Alerta", "Intervalo(em minutos) entre cada turno de processamento das informações de BI Apisul 2.00 Alerta.", "30", "BI Apisul 2.00", 41);
            DiferencaDtInicialAlertaApisul200 = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiferencaDtInicialAlertaApisul200", "Diferença (em horas) data inicial método Alerta.", "10", "BI Apisul 2.00", 42);
            DiferencaDtFinalAlertaApisul200 = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiferencaDtFinalAlertaApisul200", "Diferença (em horas) data final método Alerta.", "4", "BI Apisul 2.00", 43);
            dataUltimaImportacaoAlertaBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "dataUltimaImportacaoAlertaBIApisul200", "Data da ultima importação Alerta em formato 'yyyy-MM-dd HH:mm:ss'", "", false, "BI Apisul 2.00", 44, 2, 0, true);
            gravarRetornoGerenciadoraRiscoBIApisul200 = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "gravarRetornoGerenciadoraRiscoBIApisul200", "Grava na tabela \"manutencao.gerenciadorarisco_biapisul200_retorno\" os retornos dos ws da gerenciadora de risco.", "false", true, "BI Apisul 2.00", 45, 2, 0, true);
            // Delivery and departure status switches, both default false. The departure occurrence
            // code defaults to empty, and the shared interval defaults to 30 minutes.
            IntegrarStatusEntregaBIApisul200 = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "IntegrarStatusEntregaBIApisul200", "Habilita a atualização da data de entrega e data de previsão", "false", "BI Apisul 2.00", 58);
            IntegrarStatusSaidaBIApisul200 = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "IntegrarStatusSaidaBIApisul200", "Habilita o lançamento da ocorrência de saída", "false", "BI Apisul 2.00", 59);
            CodigoOcorrenciaStatusSaidaBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "CodigoOcorrenciaStatusSaidaBIApisul200", "Código ocorrência para status de saída", "", "BI Apisul 2.00", 60);
            TempoPadraoProcessamentoBIApisul200Data = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoBIApisul200Data", "Intervalo(em minutos) entre cada turno de processamento das informações de BI Apisul 2.00 para atualizar data de entrega e saída.", "30", "BI Apisul 2.00", 61);
            // Vehicle position import switch and its interval in minutes, default 30. The tracking
            // endpoints for both environments follow.
            ProcessarIntegracaoPosicaoVeiculoBIApisul200 = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ProcessarIntegracaoPosicaoVeiculoBIApisul200", "Habilita a importação de posições dos veículos configurados", "false", "BI Apisul 2.00", 62);
            TempoPadraoProcessamentoBIApisul200Posicao = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoBIApisul200Posicao", "Intervalo(em minutos) entre cada turno de processamento das informações de BI Apisul 2.00 para atualizar as posições dos veículos.", "30", "BI Apisul 2.00", 63);
            UrlBIApisul200Tracking_Producao = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlBIApisul200Tracking_Producao", "URL BI Apisul 2.00 Tracking produção", "https://tracking-novoapisullog.apisul.com.br/ApisulLog.Integracao.Tracking.Veiculo.svc", "BI Apisul 2.00", 64);
            UrlBIApisul200Tracking_Homologacao = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlBIApisul200Tracking_Homologacao", "URL BI Apisul 2.00 Tracking Homologação", "https://hml-tracking-novoapisullog.apisul.com.br/ApisulLog.Integracao.Tracking.Veiculo.svc", "BI Apisul 2.00", 65);
            // Identifier and key are read as plain Varchar values with empty defaults.
            IdentificadorBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "IdentificadorBIApisul200", "Identificador fornecedor pela Apisul", "", "BI Apisul 2.00", 66);
            ChaveBIApisul200 = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "ChaveBIApisul200", "Chave fornecida pela Apisul", "", "BI Apisul 2.00", 67);
            #endregion

            #region Integracao Pneu
            // Two switches, for measurements and for tire sync on movement, both default false.
            // The interval is in minutes, default 20.
            processarIntegracaoPneu = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoPneu", "Habilita a importação de aferições.", "false", true, "Integração Pneu", 46, 2, 0, true);
            processarIntegracaoPneuSincronizacaoPneu = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoPneuSincronizacaoPneu", "Habilita sincronização de pneu ao movimentar os pneus do veículo.", "false", true, "Integração Pneu", 46, 2, 0, true);
            TempoPadraoProcessamentoIntegracaoPneu = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoIntegracaoPneu", "Intervalo(em minutos) entre cada turno de processamento da importação de aferições.", "20", "Integração Pneu", 46);
            #endregion

            #region SASCAR
            // Window offsets in minutes used to build each delta telemetry query. See the worked
            // example on the properties.
            IntervaloFiltroDeltaTelemetriaDtFinal = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "IntervaloFiltroDeltaTelemetriaDtFinal", "Entre cada turno de processamento das informações do deltatelemetria é necessário informar a data inicial e final de consulta, a data final será preenchida utilizando horário atual menos a quantidade de minutos informadas neste parametro.", "30", "SASCAR", 48);
            IntervaloFiltroDeltaTelemetriaDtInicial = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "IntervaloFiltroDeltaTelemetriaDtInicial", "Entre cada turno de processamento das informações do deltatelemetria é necessário informar a data inicial e final de consulta, a data inicial será preenchida utilizando a data final menos a quantidade de minutos informadas neste parametro.", "30", "SASCAR", 49);
            qtdPacotesConsultaPosicao = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "qtdPacotesConsultaPosicao", "Quantidade de registro que seram retornados pela Sascar a cada interação do serviço ao consultar as posições.", "300", true, "Sascar", 50, 2, 0, true);
            #endregion

            #region AutoTrac
            // The explicit (string)null fixes the argument's type as string for overload
            // resolution, where a bare null could match more than one RetornaValor overload.
            MigrarCodigoAutoTrac = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "MigrarCodigoAutoTrac", "Habilita migração de código de veículo e conta autotrac para novo formato.", "false", false, (string)null, 50, 2, 0, true);
            // Macros requested per iteration, default 500.
            qtdRegistroAutoTracMacros = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "qtdRegistroAutoTracMacros", "Quantidade de registro que seram retornados pela Autotrac a cada interação do serviço ao consultar as macros.", "500", false, (string)null, 51, 2, 0, true);
            #endregion

            #region MacroViaWebAPI
            // The switch defaults to false. Token and URL are passed (string)null as defaults, so
            // both properties may stay null.
            processarMacroViaWebAPI = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarMacroViaWebAPI", "Habilita o processamento de macro via WebAPI.", "false", false, "MacroViaWebAPI", 11, 2, 0, false);
            TokenMacroViaWebAPI = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "TokenMacroViaWebAPI", "Tokem acesso processamento de macro via WebAPI.", (string)null, false, "MacroViaWebAPI", 11, 2, 0, false);
            UrlWSMacroViaWebAPI = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlWSMacroViaWebAPI", "URLWS acesso processamento de macro via WebAPI.", (string)null, false, "MacroViaWebAPI", 11, 2, 0, false);
            #endregion

            #region Gerenciamento Temperatura
            // Switch, default false, and its interval in minutes, default 5.
            ProcessarIntegracaoGerenciamentoTemperatura = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ProcessarIntegracaoGerenciamentoTemperatura", "Habilita atualização dos dados do gerenciamento temperatura.", "false", true, "Gerenciamento Temperatura", 52, 2, 0, true);
            TempoPadraoProcessamentoGerenciamentoTemperatura = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoGerenciamentoTemperatura", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", "Gerenciamento Temperatura", 53);
            #endregion

            #region Opentech
            // Switch, default false. The lookback is in days, default 10. This name string also
            // ends with a space.
            processarIntegracaoOpentechDadosAdicionais = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoOpentechDadosAdicionais", "Habilita a importação de dados adicionais Opentech, tabela 'gerenciamentorisco_opentech'.", "false", "Integração Opentech", 54);
            DiaAnteriorVerificarDadosAdicionais = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorVerificarDadosAdicionais ", "Dias documentos a serem consultado os dados adicionais na Opentech, por padrão está definido em 10 dias.", "10", "Integração Opentech", 55);
            // Two intervals in minutes, for additional data and for alerts, both default 30.
            TempoPadraoProcessamentoOpentechDadosAdicionais = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoOpentechDadosAdicionais", "Intervalo (em minutos) entre cada turno de processamento dos dados adicionais Opentech, por padrão está definido em 30 minutos.", "30", "Integração Opentech", 56);
            TempoPadraoProcessamentoOpentechAlertas = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoOpentechAlertas", "Intervalo (em minutos) entre cada turno de processamento dos alertas, por padrão está definido em 30 minutos.", "30", "Integração Opentech", 57);
            #endregion
        }


    }
}

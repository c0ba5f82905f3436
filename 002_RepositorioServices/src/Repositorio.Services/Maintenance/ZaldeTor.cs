/*
 * Holds the settings of the automatic document-processing service with code 14 and makes sure that
 * service is registered when an instance is built. The constructor runs four steps in order: it
 * checks the maintenance schema, inserts the registration row if the lookup finds none, loads the
 * settings with CarregarParametros, and passes the loaded primeiraExecucao flag to
 * AcaoPrimeiraExecucao. CarregarParametros reads each value through a ConsultaParametro bound to
 * the context given to it or, failing that, the one kept from construction, and it turns list
 * settings into integer lists. A construction failure is logged with the connection password
 * masked and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Util;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Inherits from Enums so enuCodigoServico and enuFormatoCampo can be named without
    /// qualification below.
    /// </summary>
    public class ZaldeTor : Enums
    {
        #region Atributos Globais

        /// <summary>
        /// Fixed to 14 in the constructor. It keys the registration row and every parameter read,
        /// so changing it before a reload makes CarregarParametros read another service's values.
        /// </summary>
        public int CodigoServico;
        /// <summary>
        /// Context supplied by the caller, possibly null. It is reused for the repository and for
        /// parameter reads when CarregarParametros gets no context.
        /// </summary>
        private DbContext ctxExterno;

        public bool processarDadosAuxiliaresGerenciadoraRisco { get; set; }
        public bool processarGNRE { get; set; }
        public int qtdTentativasGNRE { get; set; }
        public bool processarREINF { get; set; }
        public bool processarExtratoCreditosValePedagio { get; set; }
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        /// <summary>
        /// Length of one processing turn. Its unit comes from TipoIntervaloProcessamento, so the
        /// two values only make sense together.
        /// </summary>
        public int TempoPadraoProcessamento { get; set; }
        /// <summary>
        /// Per the parameter description, 1 means minutes and 2 means seconds. With both defaults
        /// at 1, a turn lasts one minute.
        /// </summary>
        public int TipoIntervaloProcessamento { get; set; }
        public int TempoPadraoProcessamentoCTeAguardandoProcessamento { get; set; }
        /// <summary>
        /// Milliseconds, unlike the minute-based intervals around it.
        /// </summary>
        public int TempoPadraoNFeDownloadXML { get; set; }
        public int TempoPadraoSemParar { get; set; }
        public int TempoPadraoREINF { get; set; }
        public int TempoPadraoGNRE { get; set; }
        public int TempoPadraoDadosAuxiliares { get; set; }
        public int TempoPadraoNFe_EventoMDE { get; set; }
        public int TempoPadraoMDFEEncerramento { get; set; }
        public int TempoPadraoPEFEncerramento { get; set; }
        public int TempoPadraoGREncerramento { get; set; }
        public int TempoPadraoDownloadXML { get; set; }
        public int TempoPadraoFilaCancelamento { get; set; }
        public int TempoPadraoAverbacao { get; set; }
        public string EDIWS_RaizUrl { get; set; }
        public bool processarCTe { get; set; }
        public bool processarNFSe { get; set; }
        public bool processarNFe { get; set; }
        public bool processarNFe_EventoMDE { get; set; }
        public bool processarPEF { get; set; }
        public bool processarMDFe { get; set; }
        public bool processarGerenciamentoRisco { get; set; }
        public bool processarValePedagio { get; set; }
        public bool processarEncerramentoAutomaticoMDFE { get; set; }
        public bool processarEncerramentoAutomaticoPEF { get; set; }
        public bool processarEncerramentoAutomaticoGerenciamentoRisco { get; set; }
        /// <summary>
        /// When true, processing is limited to the inclusion types held in the TipoInclusao lists,
        /// per its description.
        /// </summary>
        public bool processarSomenteTipoInclusaoEspecifica { get; set; }
        public bool processarCTeAguardandoProcessamento { get; set; }
        public bool processarSemParar { get; set; }
        /// <summary>
        /// Lists of inclusion-type codes built by CarregarParametros from the stored list values.
        /// Each reload replaces them rather than appending to them.
        /// </summary>
        public List<int> TipoInclusaoCTe { get; set; }
        public List<int> TipoInclusaoNFSe { get; set; }
        public List<int> TipoInclusaoNFe { get; set; }
        public List<int> TipoInclusaoNFe_EventoMDE { get; set; }
        public List<int> TipoInclusaoPEF { get; set; }
        public List<int> TipoInclusaoMDFe { get; set; }
        public List<int> TipoInclusaoGR { get; set; }
        public int DiaAnteriorProcessarDocumento { get; set; }
        public bool DownloadXMLChaveAcesso { get; set; }
        public bool processarFilaCancelamento { get; set; }
        public bool processarAverbacaoCTe { get; set; }
        public bool processarAverbacaoCRT { get; set; }
        public bool processarAverbacaoNFS { get; set; }
        public bool processarAverbacaoMDFe { get; set; }
        public bool processarAverbacaoColeta { get; set; }
        public bool processarAverbacaoRecibo { get; set; }
        public bool processarAverbacaoMIC { get; set; }
        public int QtdCTePorLote { get; set; }
        public int QtdNFePorLote { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        public bool AtualizarInformacoesServico { get; set; }
        public bool processarIntegracaoFUSION { get; set; }
        public int TempoPadraoIntegracaoFusion { get; set; }
        public bool processarImportacaoOcorrenciaFusion { get; set; }
        public string UltimoIdImportadoObtemEventos { get; set; }
        public bool processar99Kote { get; set; }
        public int TempoPadraoIntegracao99Kote { get; set; }
        public int MinutosInclusao { get; set; }
        public bool processarCTe_TrocarNumero { get; set; }
        public bool processarCRT_TrocarNumero { get; set; }
        public bool processarNFe_TrocarNumero { get; set; }
        public bool processarNFSe_TrocarNumero { get; set; }
        public bool processarRecibo_TrocarNumero { get; set; }
        public bool processarManifesto_TrocarNumero { get; set; }
        public List<int> TipoInclusaoCTe_TrocarNumero { get; set; }
        public List<int> TipoInclusaoCRT_TrocarNumero { get; set; }
        public List<int> TipoInclusaoNFe_TrocarNumero { get; set; }
        public List<int> TipoInclusaoNFSe_TrocarNumero { get; set; }
        public List<int> TipoInclusaoRecibo_TrocarNumero { get; set; }
        public List<int> TipoInclusaoManifesto_TrocarNumero { get; set; }
        public bool processarIntegracaoMercadoLivre { get; set; }
        public int TempoPadraoIntegracaoMercadoLivre { get; set; }
        public int QtdDocProcessarVinculoColeta { get; set; }
        
        public bool processarGerenciamentoTemperatura { get; set; }
        public int tempoPadraoGerenciamentoTemperatura { get; set; }

        public bool processarCTe200 { get; set; }

        #endregion

        /// <summary>
        /// Builds the instance in a fixed order: schema check, registration, parameter load,
        /// first-run action. Any exception in these steps is logged and rethrown.
        /// </summary>
        public ZaldeTor(string pEventoWindowsLog, string pEventoWindowsFonte, DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio repo = null;

            try
            {
                ctxExterno = pctxExterno;

                // A literal code rather than an enuCodigoServico value; the registration row and
                // all parameter reads below depend on it.
                CodigoServico = 14;

                ConsultaParametro Parametros = new ConsultaParametro(this.ctxExterno);

                // Called before the repository lookup, so the schema is checked ahead of any
                // registration or parameter access.
                Parametros.VerificarSchemaManutencao();

                // With a caller context, the registration goes through that context; otherwise the
                // repository is built with its parameterless constructor.
                if (this.ctxExterno == null)
                {
                    repo = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    repo = new gerenciamentoservicoRepositorio(this.ctxExterno);
                }

                // ---

                if (repo.Find(CodigoServico) == null)
                {
                    // Inserted only when no row exists for the code. An existing row keeps its
                    // name and description, so later constructions skip this step.
                    repo.Adicionar(
                        new Entidades.Repositorios.gerenciamentoservico()
                        {
                            codigoservico = CodigoServico,
                            descricao = "Serviço processamento de documentos automáticos. Processar Numeracao e Transmitir para sistemas externos.",
                            nome = "Pelvivio-E"
                        });

                    // Saved at once, before any parameter for this code is read.
                    repo.SaveAll();
                }

                // ---

                CarregarParametros();

                // Needs primeiraExecucao, which is set only inside CarregarParametros; without
                // that call it would still be false.
                Parametros.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                // Each part is guarded against null. InnerException.ToString includes the inner
                // exception's type, message and stack.
                string erroMessage = (ex.Message == null ? "" : ex.Message.ToString());
                string erroInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string erroStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                // The regex masks the value after password or pwd in any letter case. It keeps the
                // key as written and drops spaces around the equals sign, and the value ends at
                // the next semicolon or double quote. Example: "Server=s;PWD = abc;Database=d"
                // becomes "Server=s;PWD=******;Database=d". Unlike the key removal in TaltaRix,
                // the key stays visible in the log.
                string conexao = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString, @"(password|pwd)\s*=\s*[^;""]*", "$1=******", RegexOptions.IgnoreCase);

                // Writes one Error entry with sections separated by CRLF, under the log and source
                // names given to the constructor.
                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, "Message: " + erroMessage + ";\r\n InnerException: " + erroInnerException + ";\r\n StackTrace: " + erroStackTrace + ";\r\n Conexao: " + conexao, EventLogEntryType.Error);

                // Rethrown after logging, so the constructor fails instead of returning an
                // instance with unloaded settings.
                throw ex;
            }
        }

        /// <summary>
        /// Reads one parameter inside the transaction's context for the service passed in, which
        /// need not be this instance's code, and returns the value uncast.
        /// </summary>
        public object BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            ConsultaParametro parametroRegocio = new ConsultaParametro(pTransacao.getContext());
            
            return parametroRegocio.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }
        /// <summary>
        /// A given context takes precedence over ctxExterno. Each call reassigns every property it
        /// loads, so a reload replaces earlier values, lists included.
        /// </summary>
        public void CarregarParametros(DbContext pctx = null)
        {
            // Configurações de parametro do serviço de processamento de documentos automáticos

            ConsultaParametro Parametros;

            if (pctx != null)
                Parametros = new ConsultaParametro(pctx);
            else
                Parametros = new ConsultaParametro(ctxExterno);

            // Read before anything else and handed straight to SetAtualizarInformacoesServico,
            // together with four parameter names that this method never reads itself.
            AtualizarInformacoesServico = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            Parametros.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico, new List<string>() { "LimiteThreadAtiva", "TempoPadraoEnvioDocumentoEletronico", "GerenciamentoRiscoTentativaEnvio", "BaixaXMLDownloadNFeDistribuicaoDFe" });

            // Each result is cast directly, so the value must come back boxed as the matching
            // bool, int or string. Any other type throws InvalidCastException and stops the rest
            // of the load.
            logDebug = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            logError = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            logWarning = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            logSQL = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);

            // Consumed by the constructor's AcaoPrimeiraExecucao call once this method returns.
            primeiraExecucao = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            TempoPadraoProcessamento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos/segundos) entre cada turno de processamento do serviço.", "1", 0, 2, 0);
            TipoIntervaloProcessamento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TipoIntervaloProcessamento", "Tipo de intervalo entre cada turno de processamento do serviço, 1 - Minutos ou 2 - Segundos.", "1", 0, 2, 0);
            TempoPadraoProcessamentoCTeAguardandoProcessamento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamentoCTeAguardandoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "60", "CTe Aguardando Processamento", 0);
            // Milliseconds. Per its description, the default 20000 is a 20-second wait between
            // authorising the recipient-manifest event and trying to download the XML.
            TempoPadraoNFeDownloadXML = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoNFeDownloadXML", "Intervalo (em milissegundo) entre a autorização do evento de manifestação destinatário e a tentativa de baixar o xml através da sefaz.", "20000", "DownloadXML", 0);
            // From here, each worker has its own interval in minutes, read with the same argument
            // pattern and its own group label. The defaults range from 1 to 30.
            TempoPadraoSemParar = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoSemParar", "Intervalo (em minutos) entre cada turno de processamento.", "30", true, "Sem Parar", 0, 2, 0, true);

            TempoPadraoREINF = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoREINF", "Intervalo (em minutos) entre cada turno de processamento.", "5", true, "REINF", 0, 2, 0, true);
            TempoPadraoGNRE = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoGNRE", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "GNRE", 0, 2, 0, true);
            TempoPadraoNFe_EventoMDE = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoNFe_EventoMDE", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "Evento MD-e/MDF-e/CT-e Desacordo e Comprovate", 0, 2, 0, true);
            TempoPadraoMDFEEncerramento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoMDFEEncerramento", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "MDF-e Encerramento", 0, 2, 0, true);
            TempoPadraoPEFEncerramento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoPEFEncerramento", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "PEF Encerramento", 0, 2, 0, true);
            TempoPadraoGREncerramento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoGREncerramento", "Intervalo (em minutos) entre cada turno de processamento.", "5", true, "GR Encerramento", 0, 2, 0, true);
            TempoPadraoDownloadXML = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoDownloadXML", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "DownloadXML", 0, 2, 0, true);
            TempoPadraoFilaCancelamento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoFilaCancelamento", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "Cancelamento", 0, 2, 0, true);
            TempoPadraoAverbacao = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoAverbacao", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "Averbacao", 0, 2, 0, true);
            TempoPadraoDadosAuxiliares = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoDadosAuxiliares", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "DadosAuxiliares", 0, 2, 0, true);

            // Defaults to localhost, so it targets the local machine until it is configured.
            EDIWS_RaizUrl = (string)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);

            // The document-type switches default to false, so each kind stays off until it is
            // enabled in the stored parameters.
            processarCTe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarCTe", "Habilita o processamento do CTe.", "false", "CTE", 0);
            processarNFSe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarNFSe", "Habilita o processamento da NFSe.", "false", "NFSE", 0);
            processarNFe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarNFe", "Habilita o processamento do NFe.", "false", "NFE", 0);
            processarNFe_EventoMDE = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarNFe_EventoMDE", "Habilita o processamento dos eventos de MD-e/MDF-e/CT-e desacordo prestação de serviço/comprovante de entrega que foram incluídos automaticamente.", "false", "Evento MD-e/MDF-e/CT-e Desacordo e Comprovate", 0);
            processarPEF = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarPEF", "Habilita o processamento do PEF.", "false", "PEF", 0);
            processarMDFe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarMDFe", "Habilita o processamento do MDFe.", "false", "MDFE", 0);
            processarGerenciamentoRisco = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarGerenciamentoRisco", "Habilita o processamento do Gerenciamento de Risco.", "false", "GR", 0);
            processarValePedagio = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarValePedagio", "Habilita o processamento do Vale Pedágio.", "false", "Vale Pedagio", 0);
            // Defaults to true, the opposite of the switches around it. It pairs with the
            // TipoInclusao lists read below.
            processarSomenteTipoInclusaoEspecifica = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarSomenteTipoInclusaoEspecifica", "Processa somente documentos incluidos com o tipoinclusao parametrizado.", "true", false, 0, true);
            // According to their descriptions, these three closing switches ignore the
            // inclusion-type filter.
            processarEncerramentoAutomaticoMDFE = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarEncerramentoAutomaticoMDFE", "Habilita o encerramento automatico de MDFe, está funcionalidade não leva em conta o campo tipoinclusao.", "false", "MDF-e Encerramento", 0);
            processarEncerramentoAutomaticoPEF = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarEncerramentoAutomaticoPEF", "Habilita o encerramento automatico de PEF, está funcionalidade não leva em conta o campo tipoinclusao.", "false", "PEF Encerramento", 0);
            processarEncerramentoAutomaticoGerenciamentoRisco = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarEncerramentoAutomaticoGerenciamentoRisco", "Habilita o encerramento automatico do Gerenciamento de Risco, está funcionalidade não leva em conta o campo tipoinclusao.", "false", "GR Encerramento", 0);
            // Its description ties the document selection to a company configuration setting held
            // outside this class.
            processarCTeAguardandoProcessamento = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarCTeAguardandoProcessamento", "Habilita o processamento automatico de CT-e aguardando processamento, será levado em conta o parâmetro 'empresa_configuracao.prazocteaguardandoprocessarchaveacesso' para filtrar os documentos.", "false", "CTe Aguardando Processamento", 0);
            processarSemParar = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarSemParar", "Habilita o processamento automatico de importações de crédito TAG.", "false", true, "Sem Parar", 0, 2, 0, true);
            
            // Each list comes back element by element and is converted with Convert.ToInt32. A
            // non-numeric string throws FormatException and stops the load, while a null element
            // becomes 0.
            TipoInclusaoCTe = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoCTe", "Lista de códigos do tipo de inclusão do cte que será processado.", "9", "CTE").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoNFSe = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNFSe", "Lista de códigos do tipo de inclusão da nfse que será processado.", "7", "NFSE").Select(x => Convert.ToInt32(x)).ToList();
            // The only list seeded with several defaults: "8", "11" and "12" convert to [8, 11,
            // 12].
            TipoInclusaoNFe = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNFe", "Lista de códigos do tipo de inclusão da nfe que será processado.", new List<string> { "8", "11", "12" }, "NFE").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoNFe_EventoMDE = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNFe_EventoMDE", "Lista de códigos do tipo de inclusão do evento da MDE/CT-e/MDF-e que será processado.", "2", "Evento MD-e/MDF-e/CT-e Desacordo e Comprovate").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoPEF = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoPEF", "Lista de códigos do tipo de inclusão do pef que será processado.", "2", "PEF").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoMDFe = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoMDFe", "Lista de códigos do tipo de inclusão do mdfe que será processado.", "2", "MDFE").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoGR = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoGR", "Lista de códigos do tipo de inclusão do gerenciamento de risco que será processado.", "3", "GR").Select(x => Convert.ToInt32(x)).ToList();

            // Look-back in days, default 1. Per its description, this selects records from one day
            // ago up to today.
            DiaAnteriorProcessarDocumento = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiaAnteriorProcessarDocumento", "Por padrão este campo será definido com o valor 1, ou seja serão buscados os registros de 1 dia atrás até o dia atual.", "1", 0, 2, 0);
            // Per its description, this enables downloading the XMLs listed in a maintenance
            // table. It shares the DownloadXML group with both download intervals.
            DownloadXMLChaveAcesso = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "DownloadXMLChaveAcesso", "Habilita o download dos xmls informados na tabela 'manutenção.xmldownload'.", "false", true, "DownloadXML", 0, 2, 0, true);
            processarFilaCancelamento = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarFilaCancelamento", "Habilita o processamento da fila de cancelamento dos documentos.", "false", "Cancelamento", 0);
            // One averbacao switch per document kind, all defaulting to false. They share the
            // Averbacao group label with TempoPadraoAverbacao and MinutosInclusao.
            processarAverbacaoCTe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoCTe", "Habilita o processamento das averbações pendentes de conhecimento.", "false", "Averbacao", 0);
            processarAverbacaoCRT = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoCRT", "Habilita o processamento das averbações pendentes de CRT.", "false", "Averbacao", 0);
            processarAverbacaoNFS = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoNFS", "Habilita o processamento das averbações pendentes de nota fiscal de serviço.", "false", "Averbacao", 0);
            processarAverbacaoMDFe = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoMDFe", "Habilita o processamento das averbações pendentes de manifesto eletrônico.", "false", "Averbacao", 0);
            processarAverbacaoColeta = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoColeta", "Habilita o processamento das averbações pendentes de coleta.", "false", "Averbacao", 0);
            processarAverbacaoRecibo = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoRecibo", "Habilita o processamento das averbações pendentes de recibo.", "false", "Averbacao", 0);
            processarAverbacaoMIC = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarAverbacaoMIC", "Habilita o processamento das averbações pendentes do MIC.", "false", "Averbacao", 0);
            processarGNRE = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarGNRE", "Habilita o processamento de GNRE.", "false", "GNRE", 0);
            // Stored under "TentativasGNRE" although the property is qtdTentativasGNRE; the
            // default is 3 attempts.
            qtdTentativasGNRE = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TentativasGNRE", "Quantidade de tentativas para transmitir a GNRE.", "3", "GNRE", 0);
            processarREINF = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarREINF", "Habilita o processamento de REINF.", "false", true, "REINF", 0, 2, 0, true);
            // Batch sizes, 10 documents per submission by default.
            QtdCTePorLote = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QtdCTePorLote", "Quantidade de CT-e por lote de envio a sefaz.", "10", "CTe", 0);
            QtdNFePorLote = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QtdNFePorLote", "Quantidade de NF-e por lote de envio a sefaz.", "10", "NFe", 0);

            // Minutes, default 5. This class stores the value but does not schedule reloads.
            TempoPadraoParametrosRecarregar = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);

            // Off by default. Its interval is TempoPadraoDadosAuxiliares, read earlier under the
            // same DadosAuxiliares group.
            processarDadosAuxiliaresGerenciadoraRisco = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarDadosAuxiliaresGerenciadoraRisco", "Habilita a importação/atualização de dados auxiliares de integração com gerenciadoras de risco.", "false", "DadosAuxiliares", 0);

            // Two switches and one interval share this integration group, and both switches are
            // off by default.
            processarIntegracaoFUSION = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoFUSION", "Habilita a integração da roteirização com a empresa FUSION.", "false", true, "Integração FUSIONDMS", 0, 2, 0, true);
            TempoPadraoIntegracaoFusion = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoIntegracaoFusion", "Intervalo (em minutos) entre cada turno de processamento.", "5", true, "Integração FUSIONDMS", 0, 2, 0, true);
            processarImportacaoOcorrenciaFusion = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarImportacaoOcorrenciaFusion", "Habilita a integração das ocorrência através do método ObtemEventos no WS da Fusion.", "false", true, "Integração FUSIONDMS", 0, 2, 0, true);
            // Loaded in Varchar format with default "0", so the property holds the last received
            // identifier as text.
            UltimoIdImportadoObtemEventos = (string)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UltimoIDImportadoObtemEventos", "ID ultimo registro recebido através do método ObtemEventos no WS da Fusion.", "0", false, "Integração FUSIONDMS", 0, 2, 0, true);

            processar99Kote = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processar99Kote", "Habilita o acionamento do método de fechar pedido do portal 99 Kote", "false", true, "Integração 99 Kote", 0, 2, 0, true);
            TempoPadraoIntegracao99Kote = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadrapIntegracao99Kote", "Intervalo (em minutos) entre cada turno de processamento.", "5", true, "Integração 99 Kote", 0, 2, 0, true);

            // Minutes, default 10, grouped with the Averbacao settings.
            MinutosInclusao = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "MinutosInclusao", "Por padrão este campo será definido com o valor 10 ou seja serão buscados os registros incluidos após 10 minutos.", "10", "Averbacao", 0);

            // A switch, an interval of 1 minute by default, and a batch size of 50 documents per
            // run share this group.
            processarIntegracaoMercadoLivre = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarIntegracaoMercadoLivre", "Habilita o processamento do registro de integração do mercado livre.", "false", true, "Integração Mercado Livre", 0, 2, 0, true);
            TempoPadraoIntegracaoMercadoLivre = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoIntegracaoMercadoLivre", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "Integração Mercado Livre", 0, 2, 0, true);
            QtdDocProcessarVinculoColeta = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QtdDocProcessarVinculoColeta", "Quantidade de documentos a serem vinculados na coleta por execução.", "50", false, "Integração Mercado Livre", 0, 2, 0, true);

            // Off by default, with a 2-minute interval read under the same group.
            processarGerenciamentoTemperatura = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ProcessarGerenciamentoTemperatura", "Habilita o processamento do Gerenciamento de Temperatura.", "false", true, "Gerenciamento Temperatura", 0, 2, 0, true);
            tempoPadraoGerenciamentoTemperatura = (int)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoGerenciamentoTemperatura", "Intervalo (em minutos) entre cada turno de processamento.", "2", true, "Gerenciamento Temperatura", 0, 2, 0, true);

            // Renumbering switches, all off by default. Each one pairs with the matching
            // TipoInclusao..._TrocarNumero list read below.
            processarCTe_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarCTe_TrocarNumero", "Habilita o processamento da troca de numero do conhecimento.", "false", "CTe", 0);
            processarCRT_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarCRT_TrocarNumero", "Habilita o processamento da troca de numero do conhecimento internacional.", "false", "CRT", 0);
            processarNFe_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarNFe_TrocarNumero", "Habilita o processamento da troca de numero da nota fiscal saída.", "false", "NFe", 0);
            processarNFSe_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarNFSe_TrocarNumero", "Habilita o processamento da troca de numero da nota fiscal serviço.", "false", "NFSe", 0);
            processarRecibo_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarRecibo_TrocarNumero", "Habilita o processamento da troca de numero do recibo.", "false", "Recibo", 0);
            processarManifesto_TrocarNumero = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarManifesto_TrocarNumero", "Habilita o processamento da troca de numero do manifesto.", "false", "Manifesto", 0);
            
            // Each renumbering list has a single default code and is converted the same way as the
            // lists above.
            TipoInclusaoCTe_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoCTe_TrocarNumero", "Lista de códigos do tipo de inclusão do conhecimento que será processado.", "9", "CTe").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoCRT_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoCRT_TrocarNumero", "Lista de códigos do tipo de inclusão do conhecimento internacional que será processado.", "2", "CRT").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoNFe_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNFe_TrocarNumero", "Lista de códigos do tipo de inclusão de nota fiscal de saída que será processada.", "9", "NFe").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoNFSe_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoNFSe_TrocarNumero", "Lista de códigos do tipo de inclusão de nota fiscal de serviço que será processado.", "7", "NFSe").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoRecibo_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoRecibo_TrocarNumero", "Lista de códigos do tipo de inclusão do recibo que será processado.", "3", "Recibo").Select(x => Convert.ToInt32(x)).ToList();
            TipoInclusaoManifesto_TrocarNumero = Parametros.RetornaValorLista(CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoManifesto_TrocarNumero", "Lista de códigos do tipo de inclusão do manifesto que será processado.", "4", "Manifesto").Select(x => Convert.ToInt32(x)).ToList();

            // Defaults to true, unlike most processar switches here, which default to false.
            processarCTe200 = (bool)Parametros.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarCTe200", "Novo Formato de Processamento de CT-e.", "true", false, "CTe", 0, 2, 0, true);
        }
    }
}

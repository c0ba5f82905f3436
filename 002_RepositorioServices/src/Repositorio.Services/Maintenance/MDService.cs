/*
 * Prepares the configuration of the MDService service. The constructor ensures the maintenance
 * schema exists, adds a gerenciamentoservico row for its service code when none exists, loads the
 * parameters and only then runs AcaoPrimeiraExecucao with the primeiraExecucao value just read.
 * CarregarParametros reads each setting through ConsultaParametro.RetornaValor with a name,
 * description and default text and casts the returned object to the property type, so the Boolean,
 * Integer and Varchar formats must match the bool, int and string properties. Any constructor
 * failure is written to the Windows event log with the connection string minus its password
 * entries and then rethrown.
 */
using System;
using System.Configuration;
using System.Linq;

using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;



namespace Repositorio.Services.Maintenance
{
    public class MDService : Enums
    {
        /// <summary>
        /// Codigo de registro da parametrização para o serviço.
        /// Se o código informado não existe no cadastro na base de dados, será criado automaticamente.
        /// </summary>
        public int CodigoServico;
        

        public MDService(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            try
            {
                // The code from ENUM_ServicoCodigo.MDService keys both the registration row and
                // every parameter below.
                CodigoServico = (int)ENUM_ServicoCodigo.MDService;
                ConsultaParametro oConsultaParametro = new ConsultaParametro();
                //Validação para criar o schema Manutencao
                oConsultaParametro.VerificarSchemaManutencao();
                //Validação para criar codigo do servico
                using (var vGerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio())
                {
                    // The registration row is created only once; on later starts the existing row
                    // is kept unchanged.
                    gerenciamentoservico rgerenciamentoservico = vGerenciamentoservicoRepositorio.Get(x => x.codigoservico == CodigoServico).FirstOrDefault();
                    if (rgerenciamentoservico == null)
                    {
                        vGerenciamentoservicoRepositorio.Adicionar(new gerenciamentoservico
                        {
                            codigoservico = CodigoServico,
                            descricao = "Serviço para buscar os documentos de Manifestação destinatário e confirmar a operação automaticamente.",
                            nome = "MDService",
                        });
                        vGerenciamentoservicoRepositorio.SaveAll();
                    }
                    //Carrega parametros do serviço
                    this.CarregarParametros();
                }
                //------Ação primeira execução do serviço -----
                oConsultaParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception e)
            {
                // The ConnDB connection string is parsed so that its password and pwd keys can be
                // removed before it appears in the event log.
                var conexao = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
                conexao.Remove("password");
                conexao.Remove("pwd");
                // One text holding message, inner exception, stack trace and cleaned connection
                // string, each ended by a semicolon and a line break.
                var msg = "Message: " + (e.Message == null ? "" : e.Message.ToString()) + ';' + "\r\n" + " InnerException: " + (e.InnerException == null ? "" : e.InnerException.ToString()) + ';' + "\r\n" + " StackTrace: " + (e.StackTrace == null ? "" : e.StackTrace.ToString()) + ';' + "\r\n" + " Conexao: " + conexao.ConnectionString;              
                  EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, msg, System.Diagnostics.EventLogEntryType.Error);
                  // Rethrowing after logging makes construction fail for the caller rather than
                  // return an instance without parameters.
                  throw e;
            }
        }
                


        /// <summary>
        /// Carrega os parametros utilizados do serviço existente na tabela gerenciamentoparametros.
        /// Caso o registro referente ao parametro utilizado no serviço não exista, será criado o mesmo.
        /// </summary>
        public void CarregarParametros()
        {       
            ConsultaParametro oConsultaParametro = new ConsultaParametro();


            //------- Comuns a todos os serviços -------
            logDebug = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 2, 0);
            logError = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            logWarning = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            logSQL = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 2, 0);
            // This parameter passes different trailing arguments from the others; its value
            // decides what AcaoPrimeiraExecucao does in the constructor.
            primeiraExecucao = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            // Besides the settings shared with other services, this service also reads log file
            // settings: logArquivo defaults to false, the file name to logCleanService and the
            // folder to C:\Temp.
            logArquivo = (bool)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logArquivo", "Habilita a gravação do log em arquivo.", "false", 0, 2, 0);
            nomeArquivoLog = (string)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "nomeArquivoLog", "Nome do arquivo de log.", "logCleanService", 0, 2, 0);
            CaminhoLog = (string)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "CaminhoLog", "Local para gravação do log de arquivo.", @"C:\Temp", 0, 2, 0);
            //------- Comuns a todos os serviços -------

            TempoPadraoProcessamento = (int)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "15", 0, 2, 0);
			
            // Web service address read as text; when the parameter is not set yet, the default
            // points to localhost.
            UrlWSDrateviovirtual2 = (string)oConsultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlWSDrateviovirtual2", "Endereço onde está instalado o EDIWS DratevioVirtual2.", @"http://localhost/DrateVio/EDIWS/DrateVioVirtual2.asmx", 0, 2, 0);
        }

        /// <summary>
        /// These properties hold the values read by CarregarParametros during construction and only
        /// change if it is called again or they are set directly.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public bool logArquivo { get; set; }
        public string nomeArquivoLog { get; set; }        
        public string CaminhoLog { get; set; }
        /// <summary>
        /// Interval in minutes between processing turns according to its parameter description,
        /// with default 15.
        /// </summary>
        public int TempoPadraoProcessamento { get; set; }
        public string UrlWSDrateviovirtual2 { get; set; }
    }
}

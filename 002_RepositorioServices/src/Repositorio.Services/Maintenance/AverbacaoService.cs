/*
 * Registers the automatic document averbação service under code 3 when it is not yet in the
 * service-management table. It loads its settings through ConsultaParametro into public
 * properties: the log switches, the first-run flag, the processing interval, the look-back window
 * in days, the minutes-after-inclusion filter and the EDIWS endpoint. The constructor runs the
 * schema check, registration, parameter load and first-run action in that order, because the last
 * step reads primeiraExecucao from the load. Errors are written to the Windows event log with
 * message, inner exception, stack trace and masked connection string, then rethrown.
 */
using Repositorio.DAL.Repositorios;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Ent = Repositorio.Entidades.Repositorios;
using Utl = Repositorio.Util;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Classe para gerenciar o serviço de averbação.
    /// </summary>
    public class AverbacaoService: Enums
    {
        /// <summary>
        /// Código do serviço.
        /// </summary>
        public int CodigoServico;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public AverbacaoService(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            try
            {
                // Code 3 ties this class to its own service row and parameter set; any other class
                // using the same code would read the same parameters.
                CodigoServico = 3;

                var cParametro = new ConsultaParametro();

                cParametro.VerificarSchemaManutencao();

                //Cadastrar Serviço
                using (var ctx = new gerenciamentoservicoRepositorio())
                {
                    // FirstOrDefault returns null when no row matches the predicate, and that is
                    // the only case that adds the registration.
                    if (ctx.Get(x => x.codigoservico == CodigoServico).FirstOrDefault() == null)
                    {
                        ctx.Adicionar(new Ent.gerenciamentoservico
                        {
                            codigoservico = CodigoServico,
                            descricao = "Serviço para averbação de documentos automática.",
                            nome = "AverbacaoService"
                        });
                        // SaveAll runs only after an insert, so an already registered service
                        // causes no write here.
                        ctx.SaveAll();
                    }

                    // Called inside the using block but does not use ctx; it builds its own
                    // ConsultaParametro for the reads.
                    CarregarParametros();
                }

                cParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                var ExMessage = ex.Message == null ? "" : ex.Message.ToString();
                var ExInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var ExTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // The $1 group keeps the matched key, so the log still shows whether password or
                // pwd was present while the value becomes ***.
                var ExConexao = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString ?? "", @"(password|pwd)\s*=[^;]*", "$1=***", RegexOptions.IgnoreCase);

                Utl.EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, $"Message: {ExMessage};\r\n InnerException: {ExInner};\r\n StackTrace: {ExTrace};\r\n Conexao: {ExConexao}", EventLogEntryType.Error);
                throw ex;
            }
        }

        /// <summary>
        /// 1. Recupera os parametros utilizados no serviço.
        /// 2. Se estiver como parametro de atualizaçao, atualiza 
        /// a descrição, o valor padrao e o agrupador de todos os
        /// parametros existentes.
        /// </summary>
        public void CarregarParametros()
        {
            ConsultaParametro cp = new ConsultaParametro();

            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false");
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false");
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            // Integer defaults are passed as text and the result is cast with (int), so the value
            // returned for enuFormatoCampo.Integer must be a boxed int.
            TempoPadraoProcessamento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10");
            // Per the parameter descriptions, the default of 60 means records from 60 days back up
            // to today. MinutosInclusao at 10 means records are taken only once 10 minutes have
            // passed since inclusion.
            DiasAnterior = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "DiasAnterior", "Por padrão este campo será definido com o valor 60, ou seja serão buscados os registros de 60 dias atrás até o dia atual.", "60");
            MinutosInclusao = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "MinutosInclusao", "Por padrão este campo será definido com o valor 10 ou seja serão buscados os registros incluidos após 10 minutos.", "10");
            // The default points at a local address; set UrlAverbacao in the parameters to reach
            // the installed EDIWS averbação service elsewhere.
            UrlAverbacao = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "UrlAverbacao", "Endereço onde está instalado o EDIWS Averbação.", "http://localhost/DrateVio/EDIWS/Averbacao.asmx");
        }

        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        /// <summary>
        /// The interval is in minutes per its description, with a default of 10.
        /// </summary>
        public int TempoPadraoProcessamento { get; set; }
        public int DiasAnterior { get; set; }
        public int MinutosInclusao { get; set; }
        public string UrlAverbacao { get; set; }
    }
}

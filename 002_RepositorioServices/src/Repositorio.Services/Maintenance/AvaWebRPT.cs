/*
 * Registers the PDF-generation service under code 21 when the service-management table has no row
 * with that code. It then reads the log switches, the first-run flag and the temporary directory
 * through ConsultaParametro into public properties. The constructor sets the order: schema check,
 * service registration, parameter loading, then the first-run action, which needs primeiraExecucao
 * already loaded. Any failure on that path is written to the Windows event log with the connection
 * string masked, then rethrown, so no half-built instance is returned.
 */
using System;
using System.Linq;
using Repositorio.DAL.Repositorios;
using Ent = Repositorio.Entidades.Repositorios;
using Utl = Repositorio.Util;
using System.Diagnostics;
using System.Configuration;
using System.Text.RegularExpressions;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Classe para gerenciar o serviço de geração de PDF.
    /// </summary>
    public class AvaWebRPT: Enums
    {
        /// <summary>
        /// Código do serviço.
        /// </summary>
        public int CodigoServico;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="pEventoWindowsLog">Nome do diretório do eventowindows.</param>
        /// <param name="pEventoWindowsFonte">Caso exista será utilizado para descrição detalhada.</param>
        public AvaWebRPT(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            try
            {
                // The code keys both the service row and every parameter read in
                // CarregarParametros, so it is set before either happens.
                CodigoServico = 21;

                var cParametro = new ConsultaParametro();

                // Runs before any query on the service table or the parameters, so both are read
                // only after the maintenance schema has been checked.
                cParametro.VerificarSchemaManutencao();

                //Cadastrar Serviço
                using (var ctx = new gerenciamentoservicoRepositorio())
                {
                    // Inserts only when no row has this code, so constructing the class again
                    // leaves an existing registration, including its description and name,
                    // unchanged.
                    if (ctx.Get(x => x.codigoservico == CodigoServico).FirstOrDefault() == null)
                    {
                        ctx.Adicionar(new Ent.gerenciamentoservico
                        {
                            codigoservico = CodigoServico,
                            descricao = "WebService para gerar PDF.",
                            nome = "AvaWebRPT"
                        });
                        ctx.SaveAll();
                    }

                    CarregarParametros();
                }

                // Uses the primeiraExecucao value just loaded; calling this before
                // CarregarParametros would pass the property's default of false.
                cParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                var ExMessage = ex.Message == null ? "" : ex.Message.ToString();
                var ExInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var ExTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Masks each password or pwd value up to the next semicolon, ignoring case; for
                // example "Server=db;Pwd=abc;" is logged as "Server=db;Pwd=***;".
                var ExConexao = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString ?? "", @"(password|pwd)\s*=[^;]*", "$1=***", RegexOptions.IgnoreCase);

                Utl.EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte,
                    $"Message: {ExMessage};\r\n InnerException: {ExInner};\r\n StackTrace: {ExTrace};\r\n Conexao: {ExConexao}", 
                    EventLogEntryType.Error);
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

            // Each read passes the service code, the field format, the parameter name, a
            // description and a default given as text; the returned object is cast straight to the
            // property's type, so the value returned for that format must be of that type or the
            // cast throws.
            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false");
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false");
            // This read passes three more arguments than the log switches, and its result is what
            // the constructor hands to AcaoPrimeiraExecucao.
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            caminhoDiretorioTemporario = (String)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "caminhoDiretorioTemporario", "Caso preenchido será utilizado para geração do PDF.", "");
        }

        /// <summary>
        /// Filled by CarregarParametros; until it runs the flags are false and the directory path
        /// is null.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public string caminhoDiretorioTemporario { get; set; }
    }
}

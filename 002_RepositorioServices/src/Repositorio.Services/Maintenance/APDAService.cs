/*
 * Builds the settings for service code 4. The constructor first registers the service in the
 * gerenciamentoservico table when no row exists for that code. It then loads the service
 * parameters into the properties through ConsultaParametro and runs the first-execution action
 * with the loaded primeiraExecucao flag. If any step fails, it writes the exception text and the
 * connection string, with its password masked, to the Windows event log and throws the exception
 * again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

using Repositorio.DAL;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Helpers;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;

namespace Repositorio.Services.Maintenance
{
    public class APDAService : Services.Maintenance.Enums
    {
        /// <summary>
        /// The service code is a public field, set once in the constructor, that keys the
        /// control-table lookup and every parameter read.
        /// </summary>
        public int CodigoServico;

        public APDAService(string pEventoWindowsLog, string pEventoWindowsFonte)
        {
            try
            {
                // This must be set before the lookup and CarregarParametros, because both filter
                // on this code.
                CodigoServico = 4;

                ConsultaParametro consultaParametro = new ConsultaParametro();
                // The schema check runs before any repository is created.
                consultaParametro.VerificarSchemaManutencao();

                //Verifica o registro do serviço na tabela de controle e o cria caso não exista.
                using (gerenciamentoservicoRepositorio _gerenciamentoservicoRepositorio = new gerenciamentoservicoRepositorio())
                {
                    //Ve se existe a registro na tabela gerenciamentoservico e insere caso não exista
                    if (_gerenciamentoservicoRepositorio.Get(x => x.codigoservico == this.CodigoServico).FirstOrDefault() == null)
                    {
                        // The row is only staged here; nothing reaches the table until SaveAll
                        // below runs.
                        _gerenciamentoservicoRepositorio.Adicionar(new gerenciamentoservico()
                        {
                            codigoservico = CodigoServico
                            ,
                            descricao = "Serviço para processamento de documentos emitidos no Avacorp."
                            ,
                            nome = "APDAService"
                        });

                        _gerenciamentoservicoRepositorio.SaveAll();
                    }

                    // Parameters must load before AcaoPrimeiraExecucao, because that call receives
                    // the primeiraExecucao value set here.
                    CarregarParametros();
                }

                // Ação para primeira execução do serviço.
                consultaParametro.AcaoPrimeiraExecucao(this.CodigoServico, this.primeiraExecucao);
            }
            catch (Exception ex)
            {
                // Each part falls back to an empty string when null, so the formatted event text
                // never contains a null argument.
                string cMensagemErro = ex.Message == null ? "" : ex.Message.ToString();
                string cInnerExceptionErro = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string cStackTraceErro = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // Masks the value of any password or pwd key, case-insensitively, up to the next
                // semicolon, and keeps the key as written. For example, "Server=db;Pwd =abc;"
                // becomes "Server=db;Pwd=****;".
                string conexao = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString
                    , @"(password|pwd)\s*=[^;]*", "$1=****", RegexOptions.IgnoreCase);
                string cMensagemEvento = String.Format(
                    "Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}",
                    cMensagemErro,
                    cInnerExceptionErro,
                    cStackTraceErro,
                    conexao);

                // The event goes to the log and source passed to the constructor, so those names
                // must be usable even when everything else failed.
                Repositorio.Util.EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, cMensagemEvento, EventLogEntryType.Error);

                // The caller still sees the failure after it has been recorded, so no half-built
                // service object is returned.
                throw ex;
            }
        }

        /// <summary>
        /// Carrega os parametros do serviço.
        /// </summary>
        public void CarregarParametros()
        {
            // Each RetornaValor call passes this service's code, the value type, the parameter
            // name, a description and a default text.
            ConsultaParametro consultaParametro = new ConsultaParametro();

            // Habilita o debug no log do seviço.
            logDebug = (bool)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 2, 0);

            // Habilita o error no log do seviço.
            logError = (bool)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);

            // Habilita o warning no log do seviço.
            logWarning = (bool)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);

            // Habilita o sql no log do seviço.
            logSQL = (bool)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 2, 0);

            // Parametro de primeira execução do serviço.
            primeiraExecucao = (bool)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            // Interval between processing turns, with a default text of "10".
            TempoPadraoProcessamento = (int)consultaParametro.RetornaValor(
                 CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", 0, 2, 0);

            // Every entry returned by RetornaValorLista is converted with Convert.ToInt32. An
            // entry that cannot be converted makes this throw, and during construction that lands
            // in the constructor's catch block.
            TipoInclusaoProcessar =
                consultaParametro.RetornaValorLista(
                     CodigoServico, enuFormatoCampo.Integer, "TipoInclusaoProcessar", "Lista dos códigos dos tipos de inclusão que seram processados.", "4"
                                                                            ).Select(x => Convert.ToInt32(x)).ToList();

            EDIWS_RaizUrl = (string)consultaParametro.RetornaValor(
                             CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);
        }

        #region "Variáveis de manipulação"

        public bool logDebug { get; set; }

        public bool logError { get; set; }

        public bool logWarning { get; set; }

        public bool logSQL { get; set; }

        /// <summary>
        /// Read by the constructor right after loading and handed to AcaoPrimeiraExecucao.
        /// </summary>
        public bool primeiraExecucao { get; set; }

        public int TempoPadraoProcessamento { get; set; }

        /// <summary>
        /// Holds the integer codes of the inclusion types to process, filled only by
        /// CarregarParametros.
        /// </summary>
        public List<int> TipoInclusaoProcessar { get; set; }

        public string EDIWS_RaizUrl { get; set; }

        #endregion "Variáveis de manipulação"
    }
}

/*
 * Registers and configures maintenance service 12, which handles simple invoice documents. The
 * constructor checks the maintenance schema, adds a gerenciamentoservico row for this code if none
 * exists, then loads every parameter through CarregarParametros. Only after that does it pass the
 * loaded primeiraExecucao flag to AcaoPrimeiraExecucao. Any failure is written to the Windows
 * event log and rethrown.
 */
using Repositorio.Util;
using Repositorio.DAL.Repositorios;
using System;
using System.Configuration;
using System.Data.Common;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;



namespace Repositorio.Services.Maintenance
{
    public class AvaProcessaDocumentoPendente : Enums
    {
        #region Parametros

        /// <summary>
        /// These flags stay false until CarregarParametros fills them from the stored parameters.
        /// </summary>
        public Boolean logDebug { get; set; }
        public Boolean logError { get; set; }
        public Boolean logWarning { get; set; }
        public Boolean logSQL { get; set; }
        public Boolean primeiraExecucao { get; set; }
        public Int32 TempoPadraoProcessamento { get; set; }
        public Int32 DiasAnterior { get; set; }
        public Int32 MinutosInclusao { get; set; }

        #endregion

        /// <summary>
        /// The same value keys the gerenciamentoservico row and every parameter lookup, so changing
        /// it moves the service to a different set of stored settings.
        /// </summary>
        public Int32 CodigoServico = 12; // Código do serviço, deve estar em banco para funcionar.

        /// <summary>
        /// Inicializa a execução do serviço.
        /// </summary>
        public AvaProcessaDocumentoPendente(String pEventoWindowsLog, String pEventoWindowsFonte)
        {
            try
            {
                this.CodigoServico = 12;
                ConsultaParametro cp = new ConsultaParametro();
                // This runs before any repository access so the later queries do not fail on a
                // missing schema.
                cp.VerificarSchemaManutencao(); // Evitar erros caso o schema de manutenção ainda não exista.

                using (gerenciamentoservicoRepositorio repGerenciamento = new gerenciamentoservicoRepositorio())
                {
                    // The row is added only when no row has this code, so constructing the service
                    // again does not create duplicates.
                    if (repGerenciamento.Get(x => x.codigoservico == CodigoServico).FirstOrDefault() == null)
                    {
                        repGerenciamento.Adicionar(new gerenciamentoservico()
                        {
                            codigoservico = this.CodigoServico,
                            descricao = "Serviço para processamento de notas fiscais simples.",
                            nome = "AvaProcessaDocumentoPendente"
                        });
                        // The service row is saved before the parameters are loaded for the same
                        // code.
                        repGerenciamento.SaveAll();
                    }

                    this.CarregarParametros();
                }

                // This call must follow CarregarParametros, because before that primeiraExecucao
                // still holds its default of false.
                cp.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (System.Exception ex)
            {
                // These null checks give String.Format empty text instead of null values.
                String Mensagem = ex.Message == null ? "" : ex.Message.ToString();
                String InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                String StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                // The "ConnDB" connection string is parsed so that both password key spellings can
                // be removed before it is written to the event log.
                DbConnectionStringBuilder ConexaoBuilder = new DbConnectionStringBuilder() { ConnectionString = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
                ConexaoBuilder.Remove("Password");
                ConexaoBuilder.Remove("Pwd");
                String Conexao = ConexaoBuilder.ConnectionString;

                EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", Mensagem, InnerException, StackTrace, Conexao), EventLogEntryType.Error);
                // The error is rethrown after logging, so the caller learns that construction
                // failed.
                throw ex;
            }
        }

        public void CarregarParametros()
        {
            ConsultaParametro cp = new ConsultaParametro();

            // Each default is passed as text together with a format, and the returned object is
            // cast directly. A value of another type makes the cast throw.
            this.logDebug = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 2, 0);
            this.logError = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
            this.logWarning = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
            this.logSQL = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 2, 0);
            // This call passes false and true where the other calls pass 0 and 0.
            this.primeiraExecucao = (Boolean)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
            this.TempoPadraoProcessamento = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", 0, 2, 0);
            // A value of 60 searches back 60 days up to the current day.
            this.DiasAnterior = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "DiasAnterior", "Por padrão este campo será definido com o valor 60, ou seja serão buscados os registros de 60 dias atrás até o dia atual.", "60", 0, 2, 0);
            this.MinutosInclusao = (Int32)cp.RetornaValor(this.CodigoServico, enuFormatoCampo.Integer, "MinutosInclusao", "Por padrão este campo será definido com o valor 10 ou seja serão buscados os registros incluidos após 10 minutos.", "10", 0, 2, 0);            
        }
    }
}

/*
 * Registers the table-maintenance service under code 2 and loads its parameters, using either its
 * own database contexts or a DbContext supplied by the caller. The optional context is kept in
 * ctxExterno and passed to ConsultaParametro and to the service repository, so the schema check,
 * registration and parameter reads can all share it. CarregarParametros first reads and applies
 * the AtualizarInformacoesServico flag, then the log switches, the first-run flag and the
 * processing and reload intervals. As in the other services, a failure is logged to the Windows
 * event log with a masked connection string and rethrown.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Text.RegularExpressions;
using Repositorio.DAL.Repositorios;
using Ent = Repositorio.Entidades.Repositorios;
using Utl = Repositorio.Util;
using System.Data.Entity;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Classe para gerenciar o serviço de manutenção de tabelas.
    /// </summary>
    public class CleanService: Enums
    {
        /// <summary>
        /// Código do serviço.
        /// </summary>
        public int CodigoServico;
        /// <summary>
        /// Null when the caller passed no context; it is kept for the life of the instance so later
        /// CarregarParametros calls without an argument reuse it.
        /// </summary>
        private DbContext ctxExterno;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="pEventoWindowsLog">Nome do diretório do eventowindows.</param>
        /// <param name="pEventoWindowsFonte">Caso exista será utilizado para descrição detalhada.</param>
        public CleanService(string pEventoWindowsLog, string pEventoWindowsFonte, DbContext pctxExterno = null)
        {
            gerenciamentoservicoRepositorio ctx = null;
            try
            {
                // Stored before ConsultaParametro is built so that the parameter queries use the
                // caller's context when one was given.
                ctxExterno = pctxExterno;
                CodigoServico = 2;
                var cParametro = new ConsultaParametro(ctxExterno);

                cParametro.VerificarSchemaManutencao();

                // Without a supplied context the repository uses its parameterless constructor;
                // with one it is built over ctxExterno, so the registration happens in the
                // caller's context.
                if (ctxExterno == null)
                {
                    ctx = new gerenciamentoservicoRepositorio();
                }
                else
                {
                    ctx = new gerenciamentoservicoRepositorio(ctxExterno);
                }

                //Cadastrar Serviço
                if (ctx.Find(CodigoServico) == null)
                {
                    ctx.Adicionar(new Ent.gerenciamentoservico
                    {
                        codigoservico = CodigoServico,
                        descricao = "Serviço para manuteção de tabelas.",
                        nome = "AvaCleanService"
                    });
                    ctx.SaveAll();
                }

                // Called with no argument, so the parameter reads fall back to ctxExterno.
                CarregarParametros();

                // Must follow CarregarParametros, which is what sets primeiraExecucao.
                cParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
            }
            catch (Exception ex)
            {
                var ExMessage = ex.Message == null ? "" : ex.Message.ToString();
                var ExInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                var ExTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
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
        public void CarregarParametros(DbContext pctx = null)
        {
            ConsultaParametro cp;

            // An explicit pctx takes precedence over the context given at construction; passing
            // null uses ctxExterno, which may itself be null.
            if (pctx != null)
            {
                cp = new ConsultaParametro(pctx);
            } else { 
                cp = new ConsultaParametro(ctxExterno); 
            }

            // Read before the other parameters because its value is handed to
            // SetAtualizarInformacoesServico before they are read.
            AtualizarInformacoesServico = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);

            // Passes the flag together with a list of three parameter names, none of which this
            // class reads into a property.
            cp.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico, new System.Collections.Generic.List<string> {
                "logArquivo",
                "nomeArquivoLog",
                "CaminhoLog"
            });

            // Unlike logError and logWarning, the debug and SQL switches pass three extra numeric
            // arguments to RetornaValor after the default.
            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            // Both intervals are in minutes per their descriptions, defaulting to 15 between
            // processing turns and 5 between parameter reloads.
            TempoPadraoProcessamento = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "15");
            TempoPadraoParametrosRecarregar = (int)cp.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5");
        }

        /// <summary>
        /// Filled by CarregarParametros, which can be called again to refresh them, optionally over
        /// a different context.
        /// </summary>
        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public int TempoPadraoProcessamento { get; set; }
        public int TempoPadraoParametrosRecarregar { get; set; }
        public bool AtualizarInformacoesServico { get; set; }
    }
}

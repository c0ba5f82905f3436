using System;
using System.Data.Entity;
using System.Diagnostics;
using System.Configuration;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Ent = Repositorio.Entidades.Repositorios;
using Utl = Repositorio.Util;

namespace Repositorio.Services.Maintenance
{
    /// <summary>
    /// Classe para gerenciar os parâmetros da API SolreZo.
    /// </summary>
    public class SolreZo : Enums
    {
        /// <summary>
        /// Código do serviço.
        /// </summary>
        public int CodigoServico;
        private DbContext ctxExterno;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="pEventoWindowsLog">Nome do diretório do eventowindows.</param>
        /// <param name="pEventoWindowsFonte">Caso exista será utilizado para descrição detalhada.</param>
        /// <param name="pctxExterno">Contexto opcional para execução dos comandos.</param>
        /// <param name="pLogIncluir">Grava no log a carga dos parâmetros; false quando a chamada não deve usar o LogIncluir no início por conta da transação.</param>
        /// <param name="pLog">Log a utilizar; quando nulo é criado um para o serviço SolreZo.</param>
        public SolreZo(string pEventoWindowsLog, string pEventoWindowsFonte, DbContext pctxExterno = null, bool pLogIncluir = true, LogIncluir pLog = null)
        {
            gerenciamentoservicoRepositorio ctx = null;
            try
            {
                ctxExterno = pctxExterno;
                CodigoServico = (int)enuCodigoServico.SolreZo;
                var cParametro = new ConsultaParametro(ctxExterno);

                cParametro.VerificarSchemaManutencao();

                ctx = ctxExterno == null ? new gerenciamentoservicoRepositorio() : new gerenciamentoservicoRepositorio(ctxExterno);

                //Cadastrar Serviço
                if (ctx.Find(CodigoServico) == null)
                {
                    ctx.Adicionar(new Ent.gerenciamentoservico
                    {
                        codigoservico = CodigoServico,
                        descricao = "API REST SolreZo.",
                        nome = "SolreZo"
                    });
                    ctx.SaveAll();
                }

                CarregarParametros();

                cParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);

                if (pLogIncluir)
                {
                    (pLog ?? new LogIncluir(enuCodigoServico.SolreZo, pEventoWindowsLog, pEventoWindowsFonte, ctxExterno))
                        .GravarLog(enuTipoLog.Debug, ToString() + ".CarregarParametros", "Parâmetros carregados.");
                }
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
            finally
            {
                if (ctx != null)
                {
                    ctx.Dispose();
                }
            }
        }

        /// <summary>
        /// Busca um determinado valor de parâmetro.
        /// </summary>
        /// <param name="pServico">Serviço no qual o parâmetro está definido.</param>
        /// <param name="pFormatoCampo">Formato do campo que será retornado.</param>
        /// <param name="pNomeParametro">Nome do parâmetro a ser buscado.</param>
        /// <param name="pValorPadrao">Valor padrão quando o parâmetro não foi encontrado.</param>
        public object BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
        {
            ConsultaParametro cp = new ConsultaParametro(pTransacao.getContext());
            return cp.RetornaValor((int)pServico, pFormatoCampo, pNomeParametro, pValorPadrao);
        }

        /// <summary>
        /// 1. Recupera os parametros utilizados na API.
        /// 2. Se estiver como parametro de atualizaçao, atualiza
        /// a descrição, o valor padrao e o agrupador de todos os
        /// parametros existentes.
        /// </summary>
        public void CarregarParametros(DbContext pctx = null)
        {
            ConsultaParametro cp = new ConsultaParametro(pctx ?? ctxExterno);

            AtualizarInformacoesServico = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
            cp.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico);

            logDebug = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
            logError = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true");
            logWarning = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true");
            logSQL = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
            primeiraExecucao = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);

            URLEDIWS = (string)cp.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "URLEDIWS", "Endereço raiz onde está instalado o EDIWS (terminado em /).", "http://localhost/", "EDIWS", 0);
            ApiFinanceiro = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ApiFinanceiro", "Habilita a API Financeiro.", "false", "APIs", 0);
            ApiCobranca = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ApiCobranca", "Habilita a cobrança na API Financeiro.", "false", "APIs", 0);
            ApiDocumento = (bool)cp.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ApiDocumento", "Habilita a API Documento.", "false", "APIs", 0);
        }

        public bool logDebug { get; set; }
        public bool logError { get; set; }
        public bool logWarning { get; set; }
        public bool logSQL { get; set; }
        public bool primeiraExecucao { get; set; }
        public bool AtualizarInformacoesServico { get; set; }
        public string URLEDIWS { get; set; }
        public bool ApiFinanceiro { get; set; }
        public bool ApiCobranca { get; set; }
        public bool ApiDocumento { get; set; }
    }
}

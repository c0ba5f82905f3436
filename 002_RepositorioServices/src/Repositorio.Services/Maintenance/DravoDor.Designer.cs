namespace Repositorio.Services.Maintenance
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using Repositorio.DAL;
	using Repositorio.DAL.Contexto;
	using Repositorio.DAL.Repositorios;
	using Repositorio.DAL.Repositorios.Base;
	using Repositorio.Entidades;
	using Repositorio.Entidades.Repositorios;

	/// <summary>
	/// Serviço para gerar a auditoria detalhada.
	/// </summary>
    public partial class DravoDor : Enums
	{
		public int CodigoServico;
        readonly System.Data.Entity.DbContext ctxExterno = null;

		/// <summary>
		/// Construtor
		/// </summary>
        public DravoDor(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
		{
			gerenciamentoservicoRepositorio repositorioGerenciamentoServico = null;
			try
			{
                ctxExterno = pctxExterno;
                CodigoServico = (int)enuCodigoServico.DravoDor;

                ConsultaParametro consultaParametro = new ConsultaParametro(ctxExterno);
                consultaParametro.VerificarSchemaManutencao();

                if (ctxExterno == null)
                    repositorioGerenciamentoServico = new gerenciamentoservicoRepositorio();
                else
                    repositorioGerenciamentoServico = new gerenciamentoservicoRepositorio(ctxExterno);

					if (repositorioGerenciamentoServico.Find(CodigoServico) == null)
					{
						repositorioGerenciamentoServico.Adicionar(new gerenciamentoservico() { codigoservico = CodigoServico, descricao = "Serviço para gerar a auditoria detalhada.", nome = "DravoDor" });
						repositorioGerenciamentoServico.SaveAll();
					}

					CarregarParametros();
					consultaParametro.AcaoPrimeiraExecucao(CodigoServico, primeiraExecucao);
			}
			catch (Exception exception)
			{
				string message = exception.Message == null ? "" : exception.Message.ToString();
				string innerException = exception.InnerException == null ? "" : exception.InnerException.ToString();
				string stackTrace = exception.StackTrace == null ? "" : exception.StackTrace.ToString();
				System.Data.Common.DbConnectionStringBuilder builderConexao = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString };
				builderConexao.Remove("Password");
				builderConexao.Remove("Pwd");
				string conexao = builderConexao.ConnectionString;
				Util.EventoWindows.GravarEvento(pEventoWindowsLog, pEventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", message, innerException, stackTrace, conexao), EventLogEntryType.Error);
				throw exception;
			}
		}

		/// <summary>
		/// Método para buscar um parâmetro, com a transação.
		/// </summary>
		/// <param name="pTransacao">Transação.</param>
		/// <param name="pFormatoCampo">Tipo do campo.</param>
		/// <param name="pNomeParametro">Nome do parâmetro</param>
		/// <param name="pValorPadrao">Valor padrăo caso năo encotre o parâmetro.</param>
		/// <returns>Retorna um objeto com o valor do parâmetro localizado.</returns>
		public dynamic BuscarParametro(Transacao pTransacao, enuCodigoServico pServico, enuFormatoCampo pFormatoCampo, string pNomeParametro, string pValorPadrao = null)
		{
			ConsultaParametro consultaParametro = new ConsultaParametro(pTransacao.getContext());
			return consultaParametro.RetornaValor(CodigoServico, pFormatoCampo, pNomeParametro, pValorPadrao);
		}

		/// <summary>
		/// Método para carregar os parâmetros.
		/// </summary>
		public void CarregarParametros(System.Data.Entity.DbContext pctx = null)
		{
			ConsultaParametro consultaParametro;

			if (pctx != null)
				consultaParametro = new ConsultaParametro(pctx);
			else
				consultaParametro = new ConsultaParametro(ctxExterno);

			AtualizarInformacoesServico = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "AtualizarInformacoesServico", "Atualiza as descrições e agrupadores dos parâmetros do serviço.", "true", false, 0, true);
			consultaParametro.SetAtualizarInformacoesServico(CodigoServico, AtualizarInformacoesServico);

			logDebug = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 1, 5);
			logError = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
			logWarning = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
			logSQL = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 1, 5);
			primeiraExecucao = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
			TempoPadraoProcessamento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "10", 0, 2, 0);

			VersaoDratevio = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "VersaoDratevio", "Versão do sistema dratevio, utilizado para atualizar a estrutura de auditoria.", "", false, 0, true);
			executarHorarioEspecifico = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "executarHorarioEspecifico", "Executa o procedimento de auditoria somente no horário especificado.", "false", "ExecutarHorarioEspecifico", 0);
			horarioEspecifico = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "horarioEspecifico", "Horário para executar o procedimento de auditoria (formato h24:mm), utilizado somente quando o parâmetro executarHorarioEspecifico for igual a true.", "2:00", "ExecutarHorarioEspecifico", 0);
			excluirRegistroAuditoriaCopia = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "excluirRegistroAuditoriaCopia", "Excluir registro schema autoria_copia após replicar informações.", "true", false, 0, true);
			ProcessoSimultaneoDeRegistro = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ProcessoSimultaneoDeRegistro", "Quando ativo processa dados pendentes de várias tabelas ao mesmo tempo.", "false", 0, 2, 0);
			GravarComandoSQLOrigem = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "GravarComandoSQLOrigem", "Quando ativo gravar o comando SQL que originou a auditoria no banco de dados.", "false", 0, 2, 0);
			TempoPadraoParametrosRecarregar = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);
		}

		#region parametros

		/// <summary>
		/// Parametro logDebug
		/// </summary>
		public bool logDebug { get; set; }

		/// <summary>
		/// Parametro logError
		/// </summary>
		public bool logError { get; set; }

		/// <summary>
		/// Parametro logWarning
		/// </summary>
		public bool logWarning { get; set; }

		/// <summary>
		/// Parametro logSQL
		/// </summary>
		public bool logSQL { get; set; }

		/// <summary>
		/// Parametro primeiraExecucao
		/// </summary>
		public bool primeiraExecucao { get; set; }

		/// <summary>
		/// Parametro TempoPadraoProcessamento
		/// </summary>
		public int TempoPadraoProcessamento { get; set; }

		/// <summary>
		/// Parametro VersaoDratevio
		/// </summary>
		public string VersaoDratevio { get; set; }

		/// <summary>
		/// Parametro executarHorarioEspecifico
		/// </summary>
		public bool executarHorarioEspecifico { get; set; }

		/// <summary>
		/// Parametro horarioEspecifico
		/// </summary>
		public string horarioEspecifico { get; set; }

		/// <summary>
		/// Parametro excluirRegistroAuditoriaCopia
		/// </summary>
		public bool excluirRegistroAuditoriaCopia { get; set; }

		/// <summary>
		/// Parametro ProcessoSimultaneoDeRegistro
		/// </summary>
		public bool ProcessoSimultaneoDeRegistro { get; set; }

		/// <summary>
		/// Parametro GravarComandoSQLOrigem
		/// </summary>
		public bool GravarComandoSQLOrigem { get; set; }

		/// <summary>
		/// Parametro TempoPadraoParametrosRecarregar
		/// </summary>
		public int TempoPadraoParametrosRecarregar { get; set; }

		/// <summary>
		/// Parametro AtualizarInformacoesServico
		/// </summary>
		public bool AtualizarInformacoesServico { get; set; }

		#endregion parametros
	}
}

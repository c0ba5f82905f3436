namespace Repositorio.Services.Maintenance
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Linq.Expressions;
	using Repositorio.DAL;
	using Repositorio.DAL.Contexto;
	using Repositorio.DAL.Repositorios;
	using Repositorio.DAL.Repositorios.Base;
	using Repositorio.Entidades;
	using Repositorio.Entidades.Repositorios;

	/// <summary>
	/// Serviço para gerar fila de e-mail.
	/// </summary>
	public partial class MelbeLixAutomatico : Enums
	{
		public int CodigoServico;

		/// <summary>
		/// Construtor
		/// </summary>
		public MelbeLixAutomatico(string pEventoWindowsLog, string pEventoWindowsFonte)
		{
			
			try
			{
				CodigoServico = (int)enuCodigoServico.MelbeLixAutomatico;

				ConsultaParametro consultaParametro = new ConsultaParametro();
				consultaParametro.VerificarSchemaManutencao();

				using (gerenciamentoservicoRepositorio repositorioGerenciamentoServico = new gerenciamentoservicoRepositorio())
				{
					if ((from servico in repositorioGerenciamentoServico.Get(x => x.codigoservico == CodigoServico) select servico).FirstOrDefault() == null)
					{
						repositorioGerenciamentoServico.Adicionar(new gerenciamentoservico() { codigoservico = CodigoServico, descricao = "Serviço para gerar fila de e-mail.", nome = "MelbeLixAutomatico" });
						repositorioGerenciamentoServico.SaveAll();
					}

					CarregarParametros();
				}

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
		/// Método para carregar os parâmetros.
		/// </summary>
		public void CarregarParametros()
		{
			ConsultaParametro consultaParametro = new ConsultaParametro();

			logDebug = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logDebug", "Habilita a gravação de mensagens de depuração no log.", "false", 0, 2, 0);
			logError = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logError", "Habilita a gravação de erros no log.", "true", 0, 2, 0);
			logWarning = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logWarning", "Habilita a gravação de mensagens de advertência no log.", "true", 0, 2, 0);
			logSQL = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "logSQL", "Habilita a gravação de comandos SQL no Log.", "false", 0, 2, 0);
			primeiraExecucao = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "primeiraExecucao", "Parametro utilizado para executar determinada ação na primeira execução do serviço.", "true", false, 0, true);
			TempoPadraoProcessamento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "1", 0, 2, 0);
			CaminhoBase = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "CaminhoBase", "Caminho padrão para gerar arquivos.", "", 0, 2, 0);
			CaminhoSistema = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "CaminhoSistema", "Caminho do sistema JetClass.", @"C:\JetClass", 0, 2, 0);
			EmailRetorno = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EmailRetorno", "", "", 0, 2, 0);
			TipoArquivoDigital = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TipoArquivoDigital", "Padrão 0, Código do tipo de arquivo digital quando informado irá incluir todo arquivo gerado na tabela 'arquivodigital'.", "0", 0, 2, 0);
			AvaWebRPT_Url = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AvaWebRPT_Url", "Url do WS AvaWebRPT.", "http://localhost/dratevio/ediws/WebRPT.asmx", 0, 2, 0);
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
		/// Parametro CaminhoBase
		/// </summary>
		public string CaminhoBase { get; set; }

		/// <summary>
		/// Parametro CaminhoSistema
		/// </summary>
		public string CaminhoSistema { get; set; }

		/// <summary>
		/// Parametro EmailRetorno
		/// </summary>
		public string EmailRetorno { get; set; }

		/// <summary>
		/// Parametro TipoArquivoDigital
		/// </summary>
		public int TipoArquivoDigital { get; set; }

		/// <summary>
		/// Parametro AvaWebRPT_Url
		/// </summary>
		public string AvaWebRPT_Url { get; set; }

		#endregion
	}
}

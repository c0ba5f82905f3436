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
	/// Serviço para geração do Xml de distribuição.
	/// </summary>
	public partial class Pelvivio_XMLDISTRIBUICAOService : Enums
	{
		public int CodigoServico;
		readonly System.Data.Entity.DbContext ctxExterno = null;

		/// <summary>
		/// Construtor
		/// </summary>
		public Pelvivio_XMLDISTRIBUICAOService(string pEventoWindowsLog, string pEventoWindowsFonte, System.Data.Entity.DbContext pctxExterno = null)
		{
			gerenciamentoservicoRepositorio repositorioGerenciamentoServico = null;
			try
			{
				ctxExterno = pctxExterno;
				CodigoServico = (int)enuCodigoServico.Ava_XMLDISTRIBUICAOService;

				ConsultaParametro consultaParametro = new ConsultaParametro(ctxExterno);
				consultaParametro.VerificarSchemaManutencao();

				if(ctxExterno == null )
					repositorioGerenciamentoServico = new gerenciamentoservicoRepositorio();
				else
					repositorioGerenciamentoServico = new gerenciamentoservicoRepositorio(ctxExterno);

				if ((from servico in repositorioGerenciamentoServico.Get(x => x.codigoservico == CodigoServico) select servico).FirstOrDefault() == null)
				{
					repositorioGerenciamentoServico.Adicionar(new gerenciamentoservico() { codigoservico = CodigoServico, descricao = "Serviço para geração do xml de distribuição.", nome = "Ava-XMLDISTRIBUICAOService" });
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
			TempoPadraoProcessamento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoProcessamento", "Intervalo (em minutos) entre cada turno de processamento do serviço.", "5", 0, 2, 0);
			TempoPadraoParametrosRecarregar = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoParametrosRecarregar", "Intervalo (em minutos) para recarregar os parametros do serviço.", "5", 0, 2, 0);
			ExcluirItemFilaAposProcessado = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "ExcluirItemFilaAposProcessado", "Excluir item da tabela manutencao.filaxmldistribuicao após o processamento.", "false", 0, 2, 0);
			DrateVioCaminhoSistema = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "DrateVioCaminhoSistema", "Local onde está instalado o sistema Dratevio.", "", 0, 2, 0);
			PelvivioWebRPT_Url = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "AvaWebRPT_Url", "Url do WS AvaWebRPT.", "http://localhost/dratevio/ediws/WebRPT.asmx", 0, 2, 0);
			TempoCompactacaoArquivo = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoCompactacaoArquivo", "Intervalo (em segundos) de espera para compactação do arquivo.", "5", true, "FTP", 0, 2, 0, true);
			FTP_Enviar = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "FTP_Enviar", "Enviar conjunto de xml para o ftp.", "false", true, "FTP", 0, 2, 0, true);
			FTP_Endereco = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "FTP_Endereco", "Endereço do FTP.", "", true, "FTP", 0, 2, 0, true);
			FTP_Usuario = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "FTP_Usuario", "Usuário para logar no FTP.", "", true, "FTP", 0, 2, 0, true);
			FTP_Senha = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "FTP_Senha", "Senha para logar no FTP.", "", true, "FTP", 0, 2, 0, true);
			FTP_XMLPORARQUIVOCOMPACTADO = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "FTP_XMLPORARQUIVOCOMPACTADO", "Quantidade de xml por arquivo enviado para o FTP.", "30", true, "FTP", 0, 2, 0, true);
			FTP_ManterZIPPastaTemporaria = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "FTP_ManterZIPPastaTemporaria", "Manter arquivo compactado na pasta temporária após envio ao FTP.", "false", true, "FTP", 0, 2, 0, true);
			FTP_TipoEnvio = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "FTP_TipoEnvio", "Tipo de envio 1 - FTP ou 2 - SFTP","1","FTP",0);
			FTP_PastaDestino = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "FTP_PastaDestino", "Pasta onde serão salvos os arquivos no FTP", "", true, "FTP", 0, 2, 0, true);
			FTP_Porta = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "FTP_Porta", "Porta FTP", "", true, "FTP", 0, 2, 0, true);
			FTP_IncluirDiretorioBase = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "FTP_IncluirDiretorioBase", "Inclui diretório Base no arquivo zipado", "true", true, "FTP", 0, 2, 0, true);
			XMLDistribuicao_Salvar = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "XMLDistribuicao_Salvar", "Habilita gravação do xml de distribuição em pasta.", "false", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			XMLDistribuicao_Caminho = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "XMLDistribuicao_Caminho", "Local para gravação do xml de distribuição.", @"C:\XMLDISTRIBUICAO", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			XMLDistribuicao_PastaPorDocumento = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "XMLDistribuicao_PastaPorDocumento", "Organizar xml em pastas por documento", "true", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			XMLDistribuicao_PastaPorCliente = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "XMLDistribuicao_PastaPorCliente", "Organizar xml em pastas por cliente.", "true", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			XMLDistribuicao_PastaPorCliente_CTe = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "XMLDistribuicao_PastaPorCliente_CTe", "Organizar CTe por: 1 - Remetente; 2 - Destinatário; 3 - Pagador Frete.", "1", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			XMLDistribuicao_PastaPorEmitente = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "XMLDistribuicao_PastaPorEmitente", "Organizar xml em pastas por emitente", "false", true, "DIRETORIO(PASTA)", 0, 2, 0, true);
			PDF_Salvar = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "PDF_Salvar", "Habilita gravação do PDF do documento em pasta.", "false", true, "PDF", 0, 2, 0, true);
			PDF_Caminho = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "PDF_Caminho", "Local para gravação do PDF.", @"C:\COPIAPDF", true, "PDF", 0, 2, 0, true);
			PDF_PastaPorDocumento = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "PDF_PastaPorDocumento", "Organizar PDF em pastas por documento", "true", true, "PDF", 0, 2, 0, true);
			PDF_PastaPorCliente = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "PDF_PastaPorCliente", "Organizar PDF em pastas por cliente.", "true", true, "PDF", 0, 2, 0, true);
			PDF_PastaPorCliente_CTe = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "PDF_PastaPorCliente_CTe", "Organizar CTe por: 1 - Remetente; 2 - Destinatário; 3 - Pagador Frete.", "1", true, "PDF", 0, 2, 0, true);
			PDF_PastaPorEmitente = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "PDF_PastaPorEmitente", "Organizar PDF em pastas por emitente", "false", true, "PDF", 0, 2, 0, true);
			processarSACFilaDownload = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarSACFilaDownload", "Habilita processamento fila de download do SAC.", "true", true, "SAC Download", 0, 2, 0, true);
			TempoPadraoSACFilaDownload = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoSACFilaDownload", "Intervalo (em minutos) entre cada turno de processamento.", "1", true, "SAC Download", 0, 2, 0, true);
			QuantidadeLimiteThreadPDF = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "QuantidadeLimiteThreadPDF", "Quantidade de threads simultanias para geração de PDF.", "5", true, "SAC Download", 0, 2, 0, true);
			processarSincronizacaoArmazenamento = (bool)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Boolean, "processarSincronizacaoArmazenamento", "Habilita processamento da sincronização de armazenamento de arquivos.", "true", true, "ARMAZENAMENTO", 0, 2, 0, true);
			TempoPadraoSincronizacaoArmazenamento = (int)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Integer, "TempoPadraoSincronizacaoArmazenamento", "Intervalo (em minutos) entre cada turno de processamento.", "5", true, "ARMAZENAMENTO", 0, 2, 0, true);
			EDIWS_RaizUrl = (string)consultaParametro.RetornaValor(CodigoServico, enuFormatoCampo.Varchar, "EDIWS_RaizUrl", "Endereço onde está instalado o EDIWS.", "http://localhost/", 0, 2, 0);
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
		/// Parametro TempoCompactacaoArquivo
		/// </summary>
		public int TempoCompactacaoArquivo { get; set; }

		/// <summary>
		/// Parametro ExcluirItemFilaAposProcessado
		/// </summary>
		public bool ExcluirItemFilaAposProcessado { get; set; }

		/// <summary>
		/// Parametro DrateVioCaminhoSistema
		/// </summary>
		public string DrateVioCaminhoSistema { get; set; }

		/// <summary>
		/// Parametro AvaWebRPT_Url
		/// </summary>
		public string PelvivioWebRPT_Url { get; set; }

		/// <summary>
		/// Parametro FTP_Enviar
		/// </summary>
		public bool FTP_Enviar { get; set; }

		/// <summary>
		/// Parametro FTP_Endereco
		/// </summary>
		public string FTP_Endereco { get; set; }

		/// <summary>
		/// Parametro FTP_Usuario
		/// </summary>
		public string FTP_Usuario { get; set; }

		/// <summary>
		/// Parametro FTP_Senha
		/// </summary>
		public string FTP_Senha { get; set; }

		/// <summary>
		/// Parametro FTP_ManterZIPPastaTemporaria
		/// </summary>
		public bool FTP_ManterZIPPastaTemporaria { get; set; }
		
		/// <summary>
		/// Parametro FTP_XMLPORARQUIVOCOMPACTADO
		/// </summary>
		public int FTP_XMLPORARQUIVOCOMPACTADO { get; set; }

		/// <summary>
		/// Parametro FTP_TipoEnvio
		/// </summary>
		public int FTP_TipoEnvio { get; set; }

		/// <summary>
		/// Parametro FTP_PastaDestino
		/// </summary>
		public string FTP_PastaDestino { get; set; }
		
		/// <summary>
		/// Parametro FTP_Porta
		/// </summary>
		public string FTP_Porta { get; set; }

		/// <summary>
		/// Parametro XMLDistribuicao_Salvar
		/// </summary>
		public bool XMLDistribuicao_Salvar { get; set; }

		/// <summary>
		/// Parametro FTP_IncluirDiretorioBase
		/// </summary>
		public bool FTP_IncluirDiretorioBase { get; set; }

		/// <summary>
		/// Parametro XMLDistribuicao_PastaPorDocumento
		/// </summary>
		public bool XMLDistribuicao_PastaPorDocumento { get; set; }

		/// <summary>
		/// Parametro XMLDistribuicao_PastaPorCliente
		/// </summary>
		public bool XMLDistribuicao_PastaPorCliente { get; set; }

		/// <summary>
		/// Parametro XMLDistribuicao_PastaPorCliente_CTe
		/// </summary>
		public int XMLDistribuicao_PastaPorCliente_CTe { get; set; }


		/// <summary>
		/// Parametro XMLDistribuicao_Caminho
		/// </summary>
		public string XMLDistribuicao_Caminho { get; set; }


		/// <summary>
		/// Parametro XMLDistribuicao_PastaPorEmitente
		/// </summary>
		public bool XMLDistribuicao_PastaPorEmitente { get; set; }

		/// <summary>
		/// Parametro PDF_Salvar
		/// </summary>
		public bool PDF_Salvar { get; set; }

		/// <summary>
		/// Parametro PDF_Caminho
		/// </summary>
		public string PDF_Caminho { get; set; }

		/// <summary>
		/// Parametro PDF_PastaPorDocumento
		/// </summary>
		public bool PDF_PastaPorDocumento { get; set; }

		/// <summary>
		/// Parametro PDF_PastaPorCliente
		/// </summary>
		public bool PDF_PastaPorCliente { get; set; }

		/// <summary>
		/// Parametro PDF_PastaPorCliente_CTe
		/// </summary>
		public int PDF_PastaPorCliente_CTe { get; set; }

		/// <summary>
		/// Parametro PDF_PastaPorEmitente
		/// </summary>
		public bool PDF_PastaPorEmitente { get; set; }

		/// <summary>
		/// Parametro TempoPadraoParametrosRecarregar
		/// </summary>
		public int TempoPadraoParametrosRecarregar { get; set; }

		/// <summary>
		/// Parametro AtualizarInformacoesServico
		/// </summary>
		public bool AtualizarInformacoesServico { get; set; }

		/// <summary>
		/// Parametro processarSACFilaDownload
		/// </summary>
		public bool processarSACFilaDownload { get; set; }

		/// <summary>
		/// Parametro TempoPadraoSACFilaDownload
		/// </summary>
		public int TempoPadraoSACFilaDownload { get; set; }

		/// <summary>
		/// Parametro QuantidadeLimiteThreadPDF
		/// </summary>
		public int QuantidadeLimiteThreadPDF { get; set; }

		/// <summary>
		/// Parametro processarSincronizacaoArmazenamento
		/// </summary>
		public bool processarSincronizacaoArmazenamento { get; set; }

		/// <summary>
		/// Parametro TempoPadraoSincronizacaoArmazenamento
		/// </summary>
		public int TempoPadraoSincronizacaoArmazenamento { get; set; }

		/// <summary>
		/// Parametro EDIWS_RaizUrl
		/// </summary>
		public string EDIWS_RaizUrl { get; set; }

		#endregion parametros
	}
}

using System;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
namespace Repositorio.Services.SolreZo
{

	/// <summary>
	/// Thin wrapper over the NFSe web service proxy. Every call is forwarded unchanged, and a
	/// failure is logged and turned into a return value, so no exception from the proxy reaches the
	/// caller.
	/// </summary>
	public class NFSe : IDisposable
	{
		private string EventoWindowsLog;
		private string EventoWindowsFonte;
		private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
		private LogIncluir log;
		private global::Services.WS.NFSe.NFSe nfseWS;

		public NFSe(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
		{
			this.EventoWindowsLog = pEventoWindowsLog;
			this.EventoWindowsFonte = pEventoWindowsFonte;

			// When no parameter object is given, one is built from the event log name and source
			// alone, so ParametroSistema is never null after this block.
			if (pParametroSistema == null)
			{
				ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
			}
			else
			{
				ParametroSistema = pParametroSistema;
			}

			// This must come after ParametroSistema is resolved, because the log levels are read
			// from it.
			log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null,
				true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

			// One proxy per instance. The timeout and URL set here apply to every call below.
			nfseWS = new global::Services.WS.NFSe.NFSe();
			nfseWS.Timeout = 600000;

			string URLWebService = ParametroSistema.URLEDIWS;
			// This check keeps the default proxy URL when no base is configured. It also keeps
			// Substring from running on an empty string, where Length - 1 is -1 and would throw.
			if (!string.IsNullOrEmpty(URLWebService))
			{
				// The join works with or without a trailing slash: a base of "srv/app" or
				// "srv/app/" both give "srv/app/DrateVio/EDIWS/NFSe.asmx".
				if (URLWebService.Substring(URLWebService.Length - 1, 1) != "/")
				{
					URLWebService = URLWebService + @"/";
				}
				nfseWS.Url = URLWebService + @"DrateVio/EDIWS/NFSe.asmx";
			}

		}

		/// <summary>
		/// Processar o envio  de NFSe por meio do WS
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe Enviar(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// Created up front so the catch block has an object to fill in. On success it is
			// replaced by the service's own result.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				retorno = nfseWS.Enviar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
				return retorno;
			}
			catch (Exception exc)
			{
				// The error is written to the log as well as returned, so a caller that ignores
				// Mensagem still leaves a trace.
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".Enviar", exc, true, EventoWindowsLog, EventoWindowsFonte);

				// Each part is reduced to a string, empty when absent. The proxy URL is included
				// so the message shows which endpoint was called.
				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				// Callers detect the failure through SituacaoProcessamento.Item2 and read the
				// details from Mensagem. Nothing is rethrown.
				retorno.SituacaoProcessamento = global::Services.WS.NFSe.SituacaoProcessamento.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Processar o cancelamento de NFSe por meio do WS
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <param name="pMotivo"></param>
		/// <param name="pCodigoUsuario"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe Cancelar(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero, string pMotivo, Int32 pCodigoUsuario)
		{
			// Same contract as Enviar: on failure, a filled result with
			// SituacaoProcessamento.Item2 and a formatted Mensagem.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				retorno = nfseWS.Cancelar(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, pMotivo, pCodigoUsuario);
				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".Cancelar", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				retorno.SituacaoProcessamento = global::Services.WS.NFSe.SituacaoProcessamento.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Processar a reimpressão de NFSe por meio do WS
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe Reimprimir(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// Same contract as Enviar: on failure, a filled result with
			// SituacaoProcessamento.Item2 and a formatted Mensagem.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				retorno = nfseWS.Reimprimir(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".Reimprimir", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				retorno.SituacaoProcessamento = global::Services.WS.NFSe.SituacaoProcessamento.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Processar a importação de NFSe já Autorizada a partir da tabela TXTNFSeTerceiroMigrate por meio do WS
		/// </summary>
		/// <param name="pID"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe ImportarXMLNFSeTerceiroMigrate(long pID)
		{
			// Both the success path and the failure path reach the single return after the catch.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				retorno = nfseWS.ImportarXMLNFSeTerceiroMigrate(pID);
				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ImportarXMLNFSeTerceiroMigrate", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				retorno.SituacaoProcessamento = global::Services.WS.NFSe.SituacaoProcessamento.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);
			}

			return retorno;
		}

		public global::Services.WS.NFSe.RetornoNFSe ProcessarRetornoNFSe(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// On failure this method flags SituacaoNFSe with SituacaoArquivo.Item2 rather than
			// SituacaoProcessamento, so callers must check that field.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				retorno = nfseWS.ProcessarRetornoNFSe(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarRetornoNFSe", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				retorno.SituacaoNFSe = global::Services.WS.NFSe.SituacaoArquivo.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Buscar todos os arquivos de retornos que estão na pasta Retorno e processar
		/// os mesmos lendo o conteúdo de XML e Atualizando o banco de dados trazendo os
		/// dados da NFSe emitida.
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pCodigoUsuario"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe[] BuscarRetornoDiretorio(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pCodigoUsuario)
		{
			// There is no partial result on failure. The caller gets null, and the details exist
			// only in the log.
			try
			{
				global::Services.WS.NFSe.RetornoNFSe[] retorno = nfseWS.BuscarRetornoDiretorio(pGrupo, pEmpresa, pFilial, pUnidade, pCodigoUsuario);
				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".BuscarRetornoDiretorio", exc, true, EventoWindowsLog, EventoWindowsFonte);

				return null;
			}
		}

		/// <summary>
		/// Processar a exportação do DANFSE conforme o tipo de DANFSE cadastrado na
		/// tabela TXTEmpresaUF ou no Diretorio DANFSE1 para tipo PDF ou HTML.
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public global::Services.WS.NFSe.RetornoNFSe ExportarDANFSe(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// As in ProcessarRetornoNFSe, a failure is reported through SituacaoNFSe rather than
			// SituacaoProcessamento.
			global::Services.WS.NFSe.RetornoNFSe retorno = new global::Services.WS.NFSe.RetornoNFSe();
			try
			{
				return nfseWS.ExportarDANFSe(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExportarDANFSe", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = nfseWS.Url == null ? "" : nfseWS.Url;

				retorno.SituacaoNFSe = global::Services.WS.NFSe.SituacaoArquivo.Item2;
				retorno.Mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Processar a geração do DANFSE usando o objeto DANFSe e retornar um byte[]
		/// para o HTML apresentado na tela do CRM.. para evitar também uma instanciação
		/// grande do objeto DANFSE em ASP.NET
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public byte[] GerarDANFSe(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// Returns null on failure, so callers must test for null before using the bytes.
			try
			{
				return nfseWS.GerarDANFSe(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".GerarDANFSe", exc, true, EventoWindowsLog, EventoWindowsFonte);
				return null;
			}
		}

		/// <summary>
		/// Usado para envio de XML e exportação de arquivo para Digitador enviar assinado
		/// para o site da prefeitura.
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public string PegarXmlEnvioPrefeitura(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// Returns null on failure, which cannot be told apart from the service itself
			// returning null.
			try
			{
				return nfseWS.PegarXmlEnvioPrefeitura(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".PegarXmlEnvioPrefeitura", exc, true, EventoWindowsLog, EventoWindowsFonte);
				return null;
			}
		}

		/// <summary>
		/// Usado para envio de XML e exportação de arquivo para Digitador enviar assinado
		/// para o site da prefeitura usando a Chave do RPS.
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pChaveRPS"></param>
		/// <returns></returns>
		public string PegarXmlEnvioPrefeituraPorChaveRPS(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, string pChaveRPS)
		{
			// Returns null on failure; the details exist only in the log.
			try
			{
				return nfseWS.PegarXmlEnvioPrefeituraPorChaveRPS(pGrupo, pEmpresa, pFilial, pChaveRPS);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".PegarXmlEnvioPrefeituraPorChaveRPS", exc, true, EventoWindowsLog, EventoWindowsFonte);
				return null;
			}
		}

		/// <summary>
		/// Buscar XML para envio a G2KA
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pUnidade"></param>
		/// <param name="pDiferenciadorNumero"></param>
		/// <param name="pSerie"></param>
		/// <param name="pNumero"></param>
		/// <returns></returns>
		public string PegarXmlEnvioG2KA(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, Int32 pUnidade,
					Int32 pDiferenciadorNumero, Int32 pSerie, Int32 pNumero)
		{
			// Returns null on failure; the details exist only in the log.
			try
			{
				return nfseWS.PegarXmlEnvioG2KA(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".PegarXmlEnvioG2KA", exc, true, EventoWindowsLog, EventoWindowsFonte);
				return null;
			}
		}

		/// <summary>
		/// Only the proxy is released here.
		/// </summary>
		public void Dispose()
		{
			if (nfseWS != null)
				nfseWS.Dispose();
		}
	}
}

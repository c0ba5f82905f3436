/*
 * Wraps the EFD-Reinf SOAP web service proxy so callers get a result object instead of an
 * exception. The constructor settles the system parameters, builds a logger from their log
 * switches and points the proxy at the EDI web service base URL. Each public method then forwards
 * its arguments unchanged to the proxy method of the same name. When that call throws, the error
 * is logged and a RetornoWSDrateVio with sucesso set to false and a diagnostic mensagem is
 * returned. Dispose releases the proxy.
 */
using System;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
namespace Repositorio.Services.SolreZo
{

	public class Reinf : IDisposable
	{
		private string EventoWindowsLog;
		private string EventoWindowsFonte;
		/// <summary>
		/// Source of the log switches and of URLEDIWS; either supplied by the caller or built in
		/// the constructor.
		/// </summary>
		private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
		private LogIncluir log;
		/// <summary>
		/// Proxy used by all three calls; its Timeout and Url are set once in the constructor, and
		/// Url is read again when an error message is built.
		/// </summary>
		private global::Services.WS.REINF.EFDReinf eFDReinf;

		public Reinf(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
		{
			this.EventoWindowsLog = pEventoWindowsLog;
			this.EventoWindowsFonte = pEventoWindowsFonte;

			// A null argument is replaced by a parameter object built from the event log names
			// alone, so the logger and URL steps below always have parameters to read.
			if (pParametroSistema == null)
			{
				ParametroSistema = new Repositorio.Services.Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
			}
			else
			{
				ParametroSistema = pParametroSistema;
			}

			log = new LogIncluir(enuCodigoServico.SolreZo, EventoWindowsLog, EventoWindowsFonte, null,
				true, ParametroSistema.logDebug, ParametroSistema.logError, ParametroSistema.logWarning, ParametroSistema.logSQL);

			eFDReinf = new global::Services.WS.REINF.EFDReinf();
			// 600000 milliseconds, ten minutes, allowed for each web service call.
			eFDReinf.Timeout = 600000;

			// With a null or empty URLEDIWS the proxy's Url is left as it was when the proxy was
			// created.
			string URLWebService = ParametroSistema.URLEDIWS;
			if (!string.IsNullOrEmpty(URLWebService))
			{
				// Adds a slash only when missing: a base ending in "ws" becomes
				// "ws/DrateVio/EDIWS/EFDReinf.asmx", and a base already ending in "ws/" gets no
				// second slash.
				if (URLWebService.Substring(URLWebService.Length - 1, 1) != "/")
				{
					URLWebService = URLWebService + @"/";
				}
				eFDReinf.Url = URLWebService + @"DrateVio/EDIWS/EFDReinf.asmx";
			}
		}

		/// <summary>
		/// Processar o envio do Lote Reinf pelo HubEDI
		/// </summary>
		/// <param name="chaveAcessoWS"></param>
		/// <param name="grupo"></param>
		/// <param name="empresa"></param>
		/// <param name="uf"></param>
		/// <param name="tipoDocumento"></param>
		/// <param name="numeroLote"></param>
		/// <param name="codigoUsuario"></param>
		/// <returns></returns>
		public global::Services.WS.REINF.RetornoWSDrateVio ProcessaLoteReinf(String chaveAcessoWS, int grupo, int empresa,
							String uf, int tipoDocumento, Int64 numeroLote, Int64 codigoUsuario)
		{
			// Created before the call so the catch block has an object to fill; on success it is
			// replaced by the proxy's own result.
			global::Services.WS.REINF.RetornoWSDrateVio retorno = new global::Services.WS.REINF.RetornoWSDrateVio();
			try
			{
				retorno = eFDReinf.ProcessaLoteReinf(chaveAcessoWS, grupo, empresa, uf, tipoDocumento, numeroLote, codigoUsuario);

				return retorno;
			}
			catch (Exception exc)
			{
				// The source name is the full type name plus the method name, since this class
				// does not override ToString.
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessaLoteReinf", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				// The inner exception is rendered with ToString, so its type, message and stack
				// trace all go into the text.
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = eFDReinf.Url == null ? "" : eFDReinf.Url;

				// Callers detect failure by sucesso being false; mensagem ends with the endpoint
				// URL the call went to.
				retorno.sucesso = false;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Processar o envio da Declaração Reinf pelo HubEDI
		/// </summary>
		/// <param name="chaveAcessoWS"></param>
		/// <param name="grupo"></param>
		/// <param name="empresa"></param>
		/// <param name="idDeclaracao"></param>
		/// <param name="codigoUsuario"></param>
		/// <returns></returns>
		public global::Services.WS.REINF.RetornoWSDrateVio ProcessaDeclaracaoReinf(string chaveAcessoWS, int grupo, int empresa, long idDeclaracao, long codigoUsuario)
		{
			global::Services.WS.REINF.RetornoWSDrateVio retorno = new global::Services.WS.REINF.RetornoWSDrateVio();
			try
			{
				// Same forwarding and error handling as ProcessaLoteReinf, keyed by a declaration
				// id instead of a lot number.
				retorno = eFDReinf.ProcessaDeclaracaoReinf(chaveAcessoWS, grupo, empresa, idDeclaracao, codigoUsuario);

				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessaDeclaracaoReinf", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = eFDReinf.Url == null ? "" : eFDReinf.Url;

				retorno.sucesso = false;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Processar a Consulta de processamento do arquivo Reinf de Fechamento
		/// </summary>
		/// <param name="chaveAcessoWS"></param>
		/// <param name="grupo"></param>
		/// <param name="empresa"></param>
		/// <param name="idDeclaracao"></param>
		/// <param name="codigoUsuario"></param>
		/// <returns></returns>
		public global::Services.WS.REINF.RetornoWSDrateVio ConsultaRetornoFechamento(string chaveAcessoWS, int grupo, int empresa, long idDeclaracao, long codigoUsuario)
		{
			global::Services.WS.REINF.RetornoWSDrateVio retorno = new global::Services.WS.REINF.RetornoWSDrateVio();
			try
			{
				// Queries the processing result of the closing file for the given declaration;
				// errors are reported the same way as in the other two methods.
				retorno = eFDReinf.ConsultaRetornoFechamento(chaveAcessoWS, grupo, empresa, idDeclaracao, codigoUsuario);

				return retorno;
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaRetornoFechamento", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = eFDReinf.Url == null ? "" : eFDReinf.Url;

				retorno.sucesso = false;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
											" InnerException: {1};\r\n" +
											" StackTrace: {2};\r\n" +
											" StackTrace: {3}",
											Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Releases the proxy created in the constructor; the logger and parameter object are left
		/// untouched.
		/// </summary>
		public void Dispose()
		{
			if (eFDReinf != null)
				eFDReinf.Dispose();
		}
	}
}

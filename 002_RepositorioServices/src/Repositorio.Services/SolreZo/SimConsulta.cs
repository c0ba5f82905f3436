/*
 * Exposes the SimConsulta lookup web service (NFe situation, unemployment insurance by PIS or CPF,
 * ANTT registration) through methods that turn failures into a result object. The constructor
 * takes or builds the system parameters, creates a logger from their log switches, and sets the
 * proxy's timeout and its URL under the EDI web service base address. Each query method forwards
 * its arguments unchanged to the proxy method of the same name and returns that result. If the
 * call throws, the error is logged and a new RetornoWSSimConsulta with erro set to true and a
 * diagnostic mensagem is returned instead.
 */
using System;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
namespace Repositorio.Services.SolreZo
{

	public class SimConsulta : IDisposable
	{
		private string EventoWindowsLog;
		private string EventoWindowsFonte;
		/// <summary>
		/// Supplies the logger switches and URLEDIWS; comes from the caller or is built in the
		/// constructor.
		/// </summary>
		private Repositorio.Services.Maintenance.SolreZo ParametroSistema;
		private LogIncluir log;
		/// <summary>
		/// Proxy shared by all five queries; its Url is also quoted in every error message.
		/// </summary>
		private global::Services.WS.SimConsulta.SimConsulta simconsulta;

		public SimConsulta(Repositorio.Services.Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
		{
			this.EventoWindowsLog = pEventoWindowsLog;
			this.EventoWindowsFonte = pEventoWindowsFonte;

			// Without caller parameters a new object is built from the event log names only, so
			// the steps below always have parameters to read.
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

			simconsulta = new global::Services.WS.SimConsulta.SimConsulta();
			// 600000 milliseconds, ten minutes, per call, which covers slow external lookups.
			simconsulta.Timeout = 600000;

			// Null or empty base URL leaves the proxy pointing at the Url it was created with.
			string URLWebService = ParametroSistema.URLEDIWS;
			if (!string.IsNullOrEmpty(URLWebService))
			{
				// Ensures exactly one slash before the fixed path: "ws" and "ws/" both lead to
				// "ws/DrateVio/EDIWS/SimConsulta.asmx".
				if (URLWebService.Substring(URLWebService.Length - 1, 1) != "/")
				{
					URLWebService = URLWebService + @"/";
				}
				simconsulta.Url = URLWebService + @"DrateVio/EDIWS/SimConsulta.asmx";
			}
		}

		/// <summary>
		/// Consultar a situação de uma NFe completa
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pChaveAcesso"></param>
		/// <param name="pForcarDownload"></param>
		/// <returns></returns>
		public global::Services.WS.SimConsulta.RetornoWSSimConsulta ConsultaSimNFeCompleta(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, string pChaveAcesso, bool pForcarDownload)
		{
			// No result object exists before the call; one is created only in the catch block, so
			// a successful call returns the proxy's object as is.
			try
			{
				return simconsulta.ConsultaSimNFeCompleta(pGrupo, pEmpresa, pFilial, pChaveAcesso, pForcarDownload);
			}
			catch (Exception exc)
			{
				// Logged under the full type name plus method name, since ToString is not
				// overridden here.
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaSimNFeCompleta", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				// The inner exception's ToString includes its type, message and stack trace,
				// giving more detail than the outer Message alone.
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = simconsulta.Url == null ? "" : simconsulta.Url;

				// Only erro and mensagem are set on this new object; its other fields keep their
				// defaults, so callers should check erro before reading them.
				global::Services.WS.SimConsulta.RetornoWSSimConsulta retorno = new global::Services.WS.SimConsulta.RetornoWSSimConsulta();
				retorno.erro = true;
				// The fourth value is the proxy URL, showing which endpoint the failed call
				// targeted.
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
												" InnerException: {1};\r\n" +
												" StackTrace: {2};\r\n" +
												" UrlWebService: {3}",
												Message, InnerException, StackTrace, strURLWebService);

				return retorno;
			}
		}

		/// <summary>
		/// Consultar a situação de uma NFe Resumida
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pChaveAcesso"></param>
		/// <returns></returns>
		public global::Services.WS.SimConsulta.RetornoWSSimConsulta ConsultaSimNFeResumida(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, string pChaveAcesso)
		{
			try
			{
				// Same forwarding and error handling as ConsultaSimNFeCompleta, without the forced
				// download flag.
				return simconsulta.ConsultaSimNFeResumida(pGrupo, pEmpresa, pFilial, pChaveAcesso);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaSimNFeResumida", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = simconsulta.Url == null ? "" : simconsulta.Url;

				global::Services.WS.SimConsulta.RetornoWSSimConsulta retorno = new global::Services.WS.SimConsulta.RetornoWSSimConsulta();
				retorno.erro = true;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
												" InnerException: {1};\r\n" +
												" StackTrace: {2};\r\n" +
												" UrlWebService: {3}",
												Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Consultar a situação de Seguro Desemprego pelo PIS
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pPIS"></param>
		/// <returns></returns>
		public global::Services.WS.SimConsulta.RetornoWSSimConsulta ConsultaSimSeguroDesemprego(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, string pPIS)
		{
			try
			{
				// Looks up unemployment insurance status by PIS; failure is reported through erro
				// and mensagem like the NFe queries.
				return simconsulta.ConsultaSimSeguroDesemprego(pGrupo, pEmpresa, pFilial, pPIS);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaSimSeguroDesemprego", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = simconsulta.Url == null ? "" : simconsulta.Url;

				global::Services.WS.SimConsulta.RetornoWSSimConsulta retorno = new global::Services.WS.SimConsulta.RetornoWSSimConsulta();
				retorno.erro = true;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
												" InnerException: {1};\r\n" +
												" StackTrace: {2};\r\n" +
												" UrlWebService: {3}",
												Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Consultar a situação de Seguro Desemprego pelo CPF
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pFilial"></param>
		/// <param name="pCPF"></param>
		/// <returns></returns>
		public global::Services.WS.SimConsulta.RetornoWSSimConsulta ConsultaSimSeguroDesempregoCPF(Int32 pGrupo, Int32 pEmpresa, Int32 pFilial, string pCPF)
		{
			try
			{
				// CPF variant of the PIS lookup above, with identical error handling.
				return simconsulta.ConsultaSimSeguroDesempregoCPF(pGrupo, pEmpresa, pFilial, pCPF);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaSimSeguroDesempregoCPF", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = simconsulta.Url == null ? "" : simconsulta.Url;

				global::Services.WS.SimConsulta.RetornoWSSimConsulta retorno = new global::Services.WS.SimConsulta.RetornoWSSimConsulta();
				retorno.erro = true;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
												" InnerException: {1};\r\n" +
												" StackTrace: {2};\r\n" +
												" UrlWebService: {3}",
												Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Consultar dados do cadastro da ANTT - Agência Nacional de Transportes Terrestres
		/// </summary>
		/// <param name="pGrupo"></param>
		/// <param name="pEmpresa"></param>
		/// <param name="pCnpjCpf"></param>
		/// <returns></returns>
		public global::Services.WS.SimConsulta.RetornoWSSimConsulta ConsultaANTT(Int32 pGrupo, Int32 pEmpresa, string pCnpjCpf)
		{
			try
			{
				// Takes no filial, unlike the other queries; the CNPJ or CPF text is passed to the
				// proxy as given.
				return simconsulta.ConsultaANTT(pGrupo, pEmpresa, pCnpjCpf);
			}
			catch (Exception exc)
			{
				log.GravarLog(enuTipoLog.Error, this.ToString() + ".ConsultaANTT", exc, true, EventoWindowsLog, EventoWindowsFonte);

				string Message = exc.Message == null ? "" : exc.Message.ToString();
				string InnerException = exc.InnerException == null ? "" : exc.InnerException.ToString();
				string StackTrace = exc.StackTrace == null ? "" : exc.StackTrace.ToString();
				string strURLWebService = simconsulta.Url == null ? "" : simconsulta.Url;

				global::Services.WS.SimConsulta.RetornoWSSimConsulta retorno = new global::Services.WS.SimConsulta.RetornoWSSimConsulta();
				retorno.erro = true;
				retorno.mensagem = string.Format("Erro SolreZo, Message: {0};\r\n" +
												" InnerException: {1};\r\n" +
												" StackTrace: {2};\r\n" +
												" UrlWebService: {3}",
												Message, InnerException, StackTrace, strURLWebService);
				return retorno;
			}
		}

		/// <summary>
		/// Releases the proxy created in the constructor; the logger and parameter object are not
		/// disposed here.
		/// </summary>
		public void Dispose()
		{
			if (simconsulta != null)
				simconsulta.Dispose();
		}
	}
}

/*
 * Sends one invoice by loading it through its composite key, finding the customer's integration
 * record and web service URL, and handing them to the matching sender class, all inside one
 * database transaction. The constructor builds the logger once from TaltaRix parameters, so
 * ExecutarEnviarFatura can be called repeatedly on the same instance. Failures come back to the
 * caller as a RetornoWS with erro true instead of an exception. This covers missing records, an
 * unsupported integration type and exceptions from the lookups.
 */
using Repositorio.Entidades.SolreZo.Exportacao.EnviarFatura;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

using System;
using System.Linq;

namespace Repositorio.Services.SolreZo.EnviarFatura
{
	public class Exportacao
	{
		private string EventoWindowsLog;
		private string EventoWindowsFonte;

		private Maintenance.SolreZo ParametroSistema;
		private Maintenance.TaltaRix ParametroTaltaRix;

		private LogIncluir log;
		
		/// <summary>
		/// A null pParametroSistema is replaced by a newly built SolreZo instance. The TaltaRix
		/// parameters are always loaded here; their log flags decide which log levels the logger
		/// records.
		/// </summary>
		public Exportacao(Maintenance.SolreZo pParametroSistema, string pEventoWindowsLog, string pEventoWindowsFonte)
		{
			EventoWindowsLog = pEventoWindowsLog;
			EventoWindowsFonte = pEventoWindowsFonte;

			if (pParametroSistema == null)
				ParametroSistema = new Maintenance.SolreZo(EventoWindowsLog, EventoWindowsFonte, null, false, null);
			else
				ParametroSistema = pParametroSistema;

			ParametroTaltaRix = new Maintenance.TaltaRix(EventoWindowsLog, EventoWindowsFonte, null);

			log = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, null, true, ParametroTaltaRix.logDebug, ParametroTaltaRix.logError, ParametroTaltaRix.logWarning, ParametroTaltaRix.logSQL);
		}
		
		/// <summary>
		/// Lookups run in a fixed order, each depending on the one before: the invoice, then the
		/// integration matched by the invoice's cliente, then the URL matched by the integration's
		/// id and ambiente. A missing record at any step throws, and the catch turns it into an
		/// error result.
		/// </summary>
		public RetornoWS ExecutarEnviarFatura(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pSequencia)
		{
			RetornoWS retorno = new RetornoWS();
            cadastrointegracao cadastroIntegracao = null;
            fatura fatura = null;
            try
			{
                using (DAL.Contexto.Transacao tran = new DAL.Contexto.Transacao())
                {
                    // Hands the logger's GravaLog method to the transaction as its procedure-log
                    // callback before any repository uses the context.
                    tran.SetProcedureLog(log.GravaLog);
                    
                    using (var repFatura = new DAL.Repositorios.faturaRepositorio(tran.getContext()))
                    {
                        fatura = repFatura.Get(x => x.grupo == pGrupo && x.empresa == pEmpresa && x.filial == pFilial && x.unidade == pUnidade && x.sequencia == pSequencia).FirstOrDefault();
                    }
                    
                    if (fatura == null)
                    {
                        throw new Exception("Fatura (grupo:" + pGrupo + ", empresa:" + pEmpresa + ", filial:" + pFilial + ", unidade:" + pUnidade + ", sequencia:" + pSequencia + " não encontrada");
                    }

                    using (var repCadIntegracao = new DAL.Repositorios.cadastrointegracaoRepositorio(tran.getContext()))
                    {
                        // '/', '.' and '-' are removed from the stored CNPJ before comparison, so
                        // a stored 12.345.678/0001-90 matches a cliente of 12345678000190. If
                        // several records match, the first is taken.
                        cadastroIntegracao = repCadIntegracao.Get(x => x.cnpj.Replace("/","").Replace(".","").Replace("-","") == fatura.cliente && x.processo == 15).FirstOrDefault();
                    }

                    if (cadastroIntegracao == null)
                    {
                        throw new Exception("Não foi possível localizar uma integração de envio de fatura para o cliente " + fatura.cliente + ".");
                    }

                    url url = null;
                    using (var repUrl = new DAL.Repositorios.urlRepositorio(tran.getContext()))
                    {
                        // The URL must have tipo 1 and the same ambiente as the integration; a
                        // record whose urlws is empty counts as not found.
                        url = repUrl.Get(x => x.idcadastrointegracao == cadastroIntegracao.id && x.tipo == 1 && cadastroIntegracao.ambiente == x.ambiente).FirstOrDefault();
                    }
                    if (url == null || string.IsNullOrEmpty(url.urlws))
                    {
                        throw new Exception("Processo Abortado! Não foi possível deternimar a URL do WS.");
                    }

                    String pUrl = url.urlws;

                    // Only tipointegracao 41 has a sender here. Returning from inside the using
                    // block still disposes tran.
                    if (cadastroIntegracao.tipointegracao == 41)
                    {
                        Belnenor pTipoIntegracao = new Belnenor(log, EventoWindowsLog, EventoWindowsFonte);
                        return pTipoIntegracao.EnviarFatura(tran, cadastroIntegracao, pUrl, (Ambiente)cadastroIntegracao.ambiente, fatura);
                    }
                    // Any other integration type falls through to this error result without
                    // contacting a service.
                    retorno.erro = true;
                    retorno.mensagem = string.Format("Processo Abortado! Tipo de integração não homologado.");
                }			
            }
			catch (Exception e)
			{
                // Once the integration is known, the error is logged under its id. Before that
                // point the exception object is logged with the event-log settings instead.
                if (cadastroIntegracao != null)
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarEnvioViagem", e.Message,
                                null, 998, cadastroIntegracao.id, 35);

                }
                else
                {
                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarEnvioViagem", e, true, EventoWindowsLog, EventoWindowsFonte);
                }
				

				string Message = e.Message == null ? "" : e.Message.ToString();
				string InnerException = e.InnerException == null ? "" : e.InnerException.ToString();
				string StackTrace = e.StackTrace == null ? "" : e.StackTrace.ToString();
				retorno.erro = true;
				retorno.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};",
																Message, InnerException, StackTrace);
			}

			return retorno;
		}
	}
}

/*
 * Runs the background jobs of the document-processing service. One job links stored integration
 * records to documents through a database function. Another reports delivered quotation orders to
 * a SOAP web service. A third asks the PEF web service to import one day of financial transactions
 * for each configured administrator. The looping methods repeat while bNonStop is set, and each
 * pass opens a fresh Transacao and a LogIncluir bound to its context. A loop also stops when its
 * ParametroSistema switch is off, or when an exception escapes a pass, in which case it goes only
 * to the Windows event log. RemoveThreadListaMercadoLivre prunes the shared
 * ControleExecucaoThreadMercadoLivre list of worker threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using DrateVio.Helpers;
using Newtonsoft.Json;
using Services.WS.CotacaoEletronica;
using Repositorio.DAL.Repositorios.Base;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
	public partial class ProcessamentoDocumentoEletronico
	{
		#region Processamento para Vinculo Documento Mercado Livre com Pedido Indos

		/// <summary>
		/// Picks records with situacao 2 and situacaovinculodocumento 1. Each one is handled by
		/// calling the processing function in batches of
		/// ParametroSistema.QtdDocProcessarVinculoColeta until it reports no pending document. The
		/// record then gets situacaovinculodocumento 2, or 3 if the function returns an error or
		/// throws.
		/// </summary>
		private void ExecutarIntegracaoMercadoLivreVinculoColeta(Transacao pTransacao, LogIncluir plog)
		{
			try
			{
				using (var integracaomercadolivreDAL = new integracaomercadolivreRepositorio(pTransacao.getContext()))
				{
					// ToList loads the whole set first, so the Atualizar and SaveAll calls made
					// inside the loop do not run while this query is still being read.
					foreach (var itemIntegracaoMercadoLivre in integracaomercadolivreDAL.Get(
											x => x.situacao == 2 && x.situacaovinculodocumento == 1
											).ToList())
					{
						using (var DAL = new integracaomercadolivre_detalhedocumentoRepositorio(pTransacao.getContext()))
						{
							// Skipped records keep situacaovinculodocumento 1, so they are picked
							// up again the next time this method runs.
							if (DAL.BuscarPendenteDownload(itemIntegracaoMercadoLivre.id).Count() > 0)   // tem Documento com DownloadXML Pendente
								continue;  //proximo Item do Loop
						}
						using (var DAL = new fnc_integracaomercadolivre_processarFuncao(pTransacao.getContext()))
						{
							try
							{
								bool processarNovo = true;

								// One iteration runs per batch. docpendente true means more
								// documents remain, so another batch is requested. On an error the
								// flag stays false and the loop ends.
								while (processarNovo == true)
								{
									processarNovo = false;
									var vintegracao = DAL.Executar(1, itemIntegracaoMercadoLivre.id, ParametroSistema.QtdDocProcessarVinculoColeta);
									if (vintegracao.erro == true)
									{
										plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarIntegracaoMercadoLivreVinculoColeta", vintegracao.mensagem, "fnc_integracaomercadolivre_processar", integracaomercadolivre: itemIntegracaoMercadoLivre.id);
										// Re-reads the record by id and writes only the
										// situacaovinculodocumento column.
										var itmrpos = integracaomercadolivreDAL.Get(x => x.id == itemIntegracaoMercadoLivre.id).FirstOrDefault();
										itmrpos.situacaovinculodocumento = 3; //erro
										integracaomercadolivreDAL.Atualizar(itmrpos, new string[] { "situacaovinculodocumento" });
										integracaomercadolivreDAL.SaveAll();
									}
									else
									{
										processarNovo = vintegracao.docpendente;
										if (!processarNovo)
										{
											var itmrpos = integracaomercadolivreDAL.Get(x => x.id == itemIntegracaoMercadoLivre.id).FirstOrDefault();
											itmrpos.situacaovinculodocumento = 2; //concluido
											integracaomercadolivreDAL.Atualizar(itmrpos, new string[] { "situacaovinculodocumento" });
											integracaomercadolivreDAL.SaveAll();
										}
									}
								}
							}
							catch (System.Exception exe)
							{
								// An exception for one record marks only that record as error (3);
								// the foreach carries on with the next record.
								plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarIntegracaoMercadoLivreVinculoColeta", exe, false, EventoWindowsLog, EventoWindowsFonte);
								var itmrerr = integracaomercadolivreDAL.Get(x => x.id == itemIntegracaoMercadoLivre.id).FirstOrDefault();
								itmrerr.situacaovinculodocumento = 3; //erro
								integracaomercadolivreDAL.Atualizar(itmrerr, new string[] { "situacaovinculodocumento" });
								integracaomercadolivreDAL.SaveAll();
							}
						}
					}
				}

			}
			catch (System.Exception exe)
			{
				// Reached when the record query fails or when the inner catch's own update throws.
				// The rest of the pass is abandoned and only logged.
				plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarIntegracaoMercadoLivreVinculoColeta", exe, false, EventoWindowsLog, EventoWindowsFonte);
			}
		}
		#endregion

		/// <summary>
		/// Iterates over a ToList copy so that entries can be removed from
		/// ControleExecucaoThreadMercadoLivre during the loop. Finished threads are dropped, with a
		/// debug log when plog is given. While bNonStop is false, live threads are joined, which
		/// blocks until each ends, and are then dropped. When plog is null, errors are swallowed
		/// without any log.
		/// </summary>
		private void RemoveThreadListaMercadoLivre(LogIncluir plog)
		{
			try
			{
				foreach (var cEmissao in ControleExecucaoThreadMercadoLivre.ToList())
				{
					if (!cEmissao.thrd.IsAlive)
					{
						if (plog != null)
							plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaMercadoLivre", cEmissao.processo, cEmissao.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
						ControleExecucaoThreadMercadoLivre.Remove(cEmissao);
					}
					else if (!bNonStop)
					{
						cEmissao.thrd.Join();
						ControleExecucaoThreadMercadoLivre.Remove(cEmissao);
					}
				}
			}
			catch (System.Exception e)
			{
				if (plog != null)
					plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaMercadoLivre", exe: e, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
			}
		}

		#region 99Kote
		/// <summary>
		/// Each pass uses its own Transacao, disposed before sleeping, so no context survives
		/// between passes. processar99Kote is checked only after a pass, so at least one pass runs
		/// even when the switch is off.
		/// </summary>
		public void ThreadNNKote()
		{
			try
			{
				while (bNonStop)
				{
					using (Transacao pTransacao = new Transacao())
					{
						var pLog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
						pTransacao.SetProcedureLog(pLog.GravaLog);
						Processar99KoteNotasEntregues(pTransacao, pLog);
					}

					if (!ParametroSistema.processar99Kote)
						break;

					if (bNonStop)
						Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoIntegracao99Kote));
				}
			}
			catch (Exception e)
			{
				EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte,
					null, EventLogEntryType.Error, e);
			}
		}

		/// <summary>
		/// Efetua a busca e integração das notas que foram entregues no portal para o 99Kote
		/// </summary>
		/// 
		public void Processar99KoteNotasEntregues(Transacao pTransacao, LogIncluir plog)
		{
			// The defaults 1, 1 and 0 are what the outer catch hands to
			// RegistraQtdDeTentativasNNKote if it fails before any order is read. After that they
			// hold the ids of the last order reached.
			int lGrupo = 1, lEmpresa = 1, lPropostaCotacao = 0;

			try
			{
				using (var fncKote = new fnc_cotacaoeletronica_retorna_pedidosentregueFuncao(pTransacao.getContext()))
				{
					var retorno = fncKote.Executar();
					foreach (var pedido in retorno)
					{

						// .Value throws on a null grupo, empresa or idPropostaCotacaoEletronica.
						// That exception lands in the outer catch, which ends the pass and counts
						// an attempt against the previous order's ids, or against the defaults.
						lGrupo = pedido.grupo.Value;
						lEmpresa = pedido.empresa.Value;
						lPropostaCotacao = pedido.idPropostaCotacaoEletronica.Value;

						using (CotacaoEletronica COURLWS = new CotacaoEletronica())
						{
							// The service path is appended directly to cUrlWebService, so that
							// value has to end with a separator.
							COURLWS.Url = cUrlWebService + "DrateVio/EDIWS/CotacaoEletronica.asmx";

							try
							{
								RetornoWSCotacaoEletronico cRetorno = COURLWS.AtualizarPedidoParaEntregue(pedido.codigoPedido);

								// Only SituacaoEnvio.Item2 counts as a failure. Any other status
								// is taken as success, and nothing is recorded for the order.
								if (cRetorno.SituacaoEnvio == SituacaoEnvio.Item2)
								{
									var msgerro = string.Format("Falha ao atualizar como entregue a Cotação Eletrônica: {0} do Grupo: {1}, Empresa: {2}, Mensagem: {3}."
																, pedido.idPropostaCotacaoEletronica
																, pedido.grupo
																, pedido.empresa
																, cRetorno.Mensagem);

									plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".Processar99KoteNotasEntregues", msgerro, null, 14, pedido.grupo, pedido.empresa, pedido.filial, pedido.unidade, null, null, pedido.idPropostaCotacaoEletronica, null);
									// A failed order only has its attempt counter raised; the loop
									// moves on to the next order.
									RegistraQtdDeTentativasNNKote(true, pTransacao, plog, lPropostaCotacao, lGrupo, lEmpresa);
								}
							}
							catch (System.Exception exe)
							{
								plog.GravarLog(enuTipoLog.Error, this.ToString() + ".Processar99KoteNotasEntregues", exe: exe, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte,
											   modulo: 14, grupo: pedido.grupo, empresa: pedido.empresa, filial: pedido.filial, unidade: pedido.unidade, diferenciadorNumeroOrdemCompra: pedido.diferenciadorNumeroOrdemCompra, numeroOrdemCompra: pedido.numeroOrdemCompra);
								plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, (long)0, enuRotinaEmissaoAutomatica.IntegracaoNNKote, this.ToString() + ".Processar99KoteNotasEntregues", exe, 1, 14, pedido.grupo, pedido.empresa, pedido.filial, pedido.unidade, pedido.diferenciadorNumeroOrdemCompra, null, pedido.numeroOrdemCompra);

								RegistraQtdDeTentativasNNKote(true, pTransacao, plog, lPropostaCotacao, lGrupo, lEmpresa);
							}
						}
					}
				}
			}
			catch (System.Exception exe)
			{
				plog.GravarLog(enuTipoLog.Error, this.ToString() + ".Processar99KoteNotasEntregues", exe, true, EventoWindowsLog, EventoWindowsFonte);
				RegistraQtdDeTentativasNNKote(true, pTransacao, plog, lPropostaCotacao, lGrupo, lEmpresa);
			}
		}

		/// <summary>
		/// Adds one to qtdtentativasentregaautomatico of proposal pIdProposta and saves only that
		/// column. It does nothing when pErro is false or the proposal is not found. Any failure is
		/// logged as a warning with an empty message and is not rethrown.
		/// </summary>
		private void RegistraQtdDeTentativasNNKote(bool pErro, Transacao pTransacao, LogIncluir plog, long pIdProposta, int pGrupo, int pEmpresa)
		{
			if (pErro)
			{
				try
				{

					using (var cotacaoeletonicaDal = new cotacaoeletronica_propostaRepositorio(pTransacao.getContext()))
					{
						var itCotacaoEletronica = cotacaoeletonicaDal.Find(pIdProposta);
						if (itCotacaoEletronica != null)
						{
							itCotacaoEletronica.qtdtentativasentregaautomatico = itCotacaoEletronica.qtdtentativasentregaautomatico + 1;
							cotacaoeletonicaDal.Atualizar(itCotacaoEletronica, new string[] { "qtdtentativasentregaautomatico" });
							cotacaoeletonicaDal.SaveAll();
						}
					}
				}
				catch (Exception)
				{
					plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".RegistraQtdDeTentativasNNKote", "", null, 14, pGrupo, pEmpresa, null, null, null, null, pIdProposta, null);
				}
			}
		}

		#endregion

		/// <summary>
		///  Obtém as transacoes financeiras executadas no cartão do cliente
		///  Executa de 24 em 24H
		/// </summary>

		#region Integração Transacões Financeiras PEF
		public void ExecutarProcedimentoPEF_TransacaoFinanceira(List<administradorapef_configuracao> pLstAdmCfg)
		{
			try
			{
				while (bNonStop)
				{
					using (Transacao pTransacao = new Transacao())
					{
						var pLog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());

						pTransacao.SetProcedureLog(pLog.GravaLog);

						try
						{
							// pLstAdmCfg from the caller is used only on the first pass. It is set
							// to null at the end of each pass, so later passes reload the rows
							// with codigo 178 from the database.
							if (pLstAdmCfg == null)
							{
								// Resgata as definições
								using (var pefDAL = new administradorapef_configuracaoRepositorio(pTransacao.getContext()))
								{
									pLstAdmCfg = pefDAL.Get(x => x.codigo == 178).ToList();
								}
							}

							// Controla a execução uma vez ao dia

							// Determina a URL
							string url = null;
							using (aboutjetclassRepositorio administradoraDAL = new aboutjetclassRepositorio(pTransacao.getContext()))
							{
								// The URL comes from the first aboutjetclass row. With no row or
								// an empty urlwsimpressao, the return below leaves the whole
								// method, ending the loop and not just this pass.
								var regcfg = administradoraDAL.GetAll().FirstOrDefault();
								if (regcfg != null)
								{
									url = regcfg.urlwsimpressao;
								}
							}

							if (String.IsNullOrEmpty(url))
							{
								pLog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarIntegracaoIntegracaoPneu", "Processo Abortado! Não foi possível determinar a url do SolreZo");
								return;
							}
							else
							{
								// Adds a trailing slash when it is missing; a value ending in ws
								// becomes ws/.
								if (url.Substring(url.Length - 1, 1) != "/")
									url = url + "/";

								foreach (var item in pLstAdmCfg)
								{
									// Data do ultimo processamento
									DateTime dtProcesamento = DateTime.Now.AddDays(-1);
									if (item.dtultimaconsultatransacaofinanceira != null)
									{
										// The day to process is the one after the last recorded
										// day, or yesterday when none is recorded. A day of today
										// or later is skipped. Example: last day 10 and today 12
										// gives day 11; on the next pass, 12 >= 12 is skipped
										// until day 13. Each configuration therefore advances at
										// most one day per pass.
										dtProcesamento = item.dtultimaconsultatransacaofinanceira.Value.AddDays(1);
									}

									if (dtProcesamento.Date >= DateTime.Now.Date)
										continue;

									// The stored day advances only when the import succeeds. After
									// a failure the same day is retried on the next pass.
									if (!ProcessarPEFTransacaoFinanceira(item.grupo, item.empresa, item.codigo, dtProcesamento, url, pTransacao, pLog))
										continue;

									using (var pefDAL = new administradorapef_configuracaoRepositorio(pTransacao.getContext()))
									{
										// Re-reads the configuration by key and writes only
										// dtultimaconsultatransacaofinanceira. The in-memory item
										// keeps its old date, but the list is reloaded on the next
										// pass.
										var regConfig = pefDAL.Get(x => x.grupo == item.grupo &&
										   x.empresa == item.empresa && x.codigo == item.codigo).FirstOrDefault();
										if (regConfig != null)
										{
											regConfig.dtultimaconsultatransacaofinanceira = dtProcesamento;
											pefDAL.Atualizar(regConfig, new string[] { "dtultimaconsultatransacaofinanceira" });
											pefDAL.SaveAll();
										}
									}
								}
							}
						}
						catch (System.Exception exe)
						{
							pLog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoPEF_TransacaoFinanceira", exe: exe, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
						}
					}

					// processarPEF is checked after the pass, so one pass always runs.
					if (!ParametroSistema.processarPEF)
						break;

					if (bNonStop)
						Thread.Sleep(BuscaTempoPadrao(60));

					pLstAdmCfg = null;
				}
			}
			catch (Exception e)
			{
				EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte,
					null, EventLogEntryType.Error, e);
			}
		}


		/// <summary>
		/// Calls ImportarConciliacaoFinanceira on the PEF SOAP service for one grupo, empresa,
		/// administrator code and date, with a 600000 ms (ten-minute) timeout. Returns true only
		/// when SituacaoEnvio is SOk. A non-OK status is logged as a warning and an exception as an
		/// error; both return false, so the caller keeps the previous processed date.
		/// </summary>
		public bool ProcessarPEFTransacaoFinanceira(int pGrupo, int pEmpresa, int pAdministradoraPef, DateTime pDataConsulta, string pUrlWS, Transacao pTransacao, LogIncluir plog)
		{
			try
			{
				using (global::Services.WS.PEF.PEF cAWS = new global::Services.WS.PEF.PEF())
				{
					cAWS.Url = cUrlWebService + "DrateVio/EDIWS/PEF.asmx";
					cAWS.Timeout = 600000;
					// Definição de Campos fixos de processamento
					var infoWs = cAWS.ImportarConciliacaoFinanceira(1, 
																    pGrupo,
                                                                    pEmpresa,
                                                                    pAdministradoraPef, 
																    pDataConsulta); 

					if (infoWs.SituacaoEnvio != global::Services.WS.PEF.SituacaoEnvio.SOk)
					{
						plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarPEF", infoWs.MensagemCompleta, null, 133, pGrupo, pEmpresa);
						return false;
					}
				}
				return true;
			}
			catch (System.Exception e)
			{
				plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarPEFTransacaoFinanceira", exe: e, modulo: 133, grupo: pGrupo, empresa: pEmpresa, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
				return false;
			}
		}

		#endregion


	}
}

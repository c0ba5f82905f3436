/*
 * Imports third-party CT-e XML documents for one integration record from the MultiCTe web service,
 * version 1. It picks the production or homologation URL and asks ObterProtocolos for the
 * identifiers of a single day, either a stored specific date or today. It then fetches the XML
 * with ObterXML in batches of 10 and passes each authorization or cancellation document to
 * IncluirXmlDocumentoEletronico. Failures are logged through plog. In specific-date mode, the
 * finally block advances the stored date after a successful run.
 */
using System;
using System.Xml;
using System.Net.Mail;
using System.Collections.Generic;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using System.Linq;
using static Repositorio.Services.Maintenance.Enums;
using System.Text.RegularExpressions;
using Services.WS.MultiCTe.CTe.Versao1;
using System.Globalization;
using System.Web;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
		#region MULTICTE

		#region Versão 1

		/// <summary>
		/// pTransacao supplies the context for both the filial lookup and the date update, and plog
		/// receives every warning and error. Nothing is returned, so the outcome shows only in the
		/// log and in the stored date.
		/// </summary>
		private void ProcessarImportacaoMULTICTE_ImportarXMLCTe_Versao1(integracaoxmlemitidoterceiro_xml pIntegXmlEmitxml, Transacao pTransacao, LogIncluir plog)
		{
			String descricaolog = "";
			// Becomes true only after ObterProtocolos succeeds, and any failed ObterXML batch or
			// outer exception sets it back to false. The finally block reads it to decide whether
			// to touch the stored date.
			Boolean importacaoConcluida = false;

			try
			{
				String urlWebService = "";

				// An ambienteemissao of 1 selects the production URL; any other value selects
				// homologation.
				if (pIntegXmlEmitxml.ambienteemissao == 1)
					urlWebService = pIntegXmlEmitxml.urlwebserviceproducao;
				else
					urlWebService = pIntegXmlEmitxml.urlwebservicehomologacao;

				// Returning here leaves importacaoConcluida false, so the finally block leaves the
				// stored date untouched.
				if (String.IsNullOrEmpty(urlWebService))
				{
					descricaolog = String.Format("URL do webservice não definida.");
					plog.GravarLog(enuTipoLog.AVISO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id);
					return;
				}

				using (CTe objWS = new CTe())
				{
					// Removes a "/definitions?singlewsdl" suffix in any letter case, so a
					// configured WSDL address is turned into the service endpoint.
					objWS.Url = Regex.Replace(urlWebService, @"([/]definitions[?]singlewsdl)", "", RegexOptions.IgnoreCase);
					objWS.Timeout = ParametroSistema.TimeOutClientWebService;

					String dataprocessar = "";

					CultureInfo culture = new CultureInfo("pt-BR");

					// The same formatted date is passed as both start and end to ObterProtocolos,
					// so each run covers exactly one day.
					if (pIntegXmlEmitxml.consultardataespecifica == 1)
					{
						if (pIntegXmlEmitxml.dtdataespecifica == null)
						{
							descricaolog = String.Format("Data específica para importação não definida.");
							plog.GravarLog(enuTipoLog.AVISO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id);
							return;
						}

						// The pt-BR culture with "dd/MM/yyyy" gives a two-digit day, a two-digit
						// month and a four-digit year separated by slashes.
						dataprocessar = pIntegXmlEmitxml.dtdataespecifica.Value.ToString("dd/MM/yyyy", culture);
					}
					else
						dataprocessar = DateTime.Now.ToString("dd/MM/yyyy", culture);

					filial filial = null;

					using (filialRepositorio fRep = new filialRepositorio(pTransacao.getContext()))
					{
						// The cnpj of the filial found here identifies the caller in every web
						// service call below.
						filial = fRep.Find(pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial);
					}

					RetornoOfArrayOfintuHEDJ7Dj objProtocolo;

					try
					{
						// A thrown exception here is logged with the URL and ends the run while
						// importacaoConcluida is still false.
						objProtocolo = objWS.ObterProtocolos(filial.cnpj, pIntegXmlEmitxml.senha, dataprocessar, dataprocessar, null);
					}
					catch (Exception ex)
					{
						descricaolog = String.Format("Url WebService: {0},", urlWebService);

						plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.AcessoWebService", descricaolog, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id, pexception: ex, pnomesite: EventoWindowsLog, pnomepagina: EventoWindowsFonte);
						return;
					}

					if (!objProtocolo.Status)
					{
						descricaolog = String.Format("Ocorreu um erro ao ObterProtocolos, Status: {0}, Mensagem: {1}.", objProtocolo.Status, objProtocolo.Mensagem);
						plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id);
						return;
					}

					// Set before the batches run, so a run with zero identifiers still counts as
					// complete and moves the date forward.
					importacaoConcluida = true;

					// Transforma o array em uma lista em que cada posição contem outra lista com variáveis de 0 a 10
					var lListaIdentificadores = new List<List<int>>();

					// para processar em pacotes de 10 por vez
					var lItemDeIdentificadores = new List<int>();

					// Groups the identifiers into batches of at most 10. For example, 23
					// identifiers give batches of 10, 10 and 3, the last added by the check after
					// the loop.
					foreach (int lInt in objProtocolo.Objeto)
					{
						lItemDeIdentificadores.Add(lInt);
						if (lItemDeIdentificadores.Count() == 10)
						{
							lListaIdentificadores.Add(lItemDeIdentificadores);
							lItemDeIdentificadores = new List<int>();
						}
					}

					// Adiciona a última lista que fica pendente caso o número de identificadores seja inferior e 10
					if (lItemDeIdentificadores.Count() > 0)
					{
						lListaIdentificadores.Add(lItemDeIdentificadores);
					}

					// Each batch is requested separately. A failed batch is logged and marks the
					// import incomplete, and the remaining batches still run.
					foreach (var lLoteIdDeProtocolos in lListaIdentificadores)
					{
						var objRetorno = objWS.ObterXML(filial.cnpj, pIntegXmlEmitxml.senha, lLoteIdDeProtocolos.ToArray());
						if (!objRetorno.Status)
						{
							descricaolog = String.Format("Ocorreu um erro ao ObterXML, Status: {0}, Mensagem: {1}.", objRetorno.Status, objRetorno.Mensagem);
							plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id);
							importacaoConcluida = false;
							continue;
						}

						// Each returned item is handled inside its own try, so one malformed XML
						// does not stop the rest of the batch.
						foreach (var lerro in objRetorno.Objeto)
						{
							try
							{

								// Authorizations and cancellations both go through the same
								// inclusion, with type 11 and the Chave as file name, and any
								// other TipoXML is skipped. Item failures are only logged and do
								// not reset importacaoConcluida.
								if (lerro.TipoXML == TipoXML.Autorizacao)
								{
									try
									{
										var doc = new XmlDocument();
										doc.LoadXml(lerro.XML);
										IncluirXmlDocumentoEletronico(pTransacao: pTransacao, plog: plog, pGrupo: pIntegXmlEmitxml.grupo, pEmpresa: pIntegXmlEmitxml.empresa, pFilial: pIntegXmlEmitxml.filial, pXML: doc, pNomeArquivo: lerro.Chave, pTipoInclusaoXmlDocumentoEletronico: 11);
									}
									catch (Exception ex)
									{
										// The ".Emissao" suffix distinguishes authorization
										// failures from the ".Cancelamento" ones below.
										plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.Emissao", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id, pexception: ex, pnomesite: EventoWindowsLog, pnomepagina: EventoWindowsFonte);
									}
								}

								if (lerro.TipoXML == TipoXML.Cancelamento)
								{
									try
									{
										var doc = new XmlDocument();
										doc.LoadXml(lerro.XML);
										IncluirXmlDocumentoEletronico(pTransacao: pTransacao, plog: plog, pGrupo: pIntegXmlEmitxml.grupo, pEmpresa: pIntegXmlEmitxml.empresa, pFilial: pIntegXmlEmitxml.filial, pXML: doc, pNomeArquivo: lerro.Chave, pTipoInclusaoXmlDocumentoEletronico: 11);
									}
									catch (Exception ex)
									{
										plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe.Cancelamento", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id, pexception: ex, pnomesite: EventoWindowsLog, pnomepagina: EventoWindowsFonte);
									}
								}
							}
							catch (Exception ex)
							{
								plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id, pexception: ex, pnomesite: EventoWindowsLog, pnomepagina: EventoWindowsFonte);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Catches anything not handled by the inner blocks and marks the run incomplete so
				// the date stays where it is.
				plog.GravarLog(enuTipoLog.ERRO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", null, null, null, pIntegXmlEmitxml.grupo, pIntegXmlEmitxml.empresa, pIntegXmlEmitxml.filial, pidintegracaoxmlemitido_terceiro_xml: pIntegXmlEmitxml.id, pexception: ex, pnomesite: EventoWindowsLog, pnomepagina: EventoWindowsFonte);
				importacaoConcluida = false;
			}
			finally
			{
				// Runs on every exit, including the early returns. Because importacaoConcluida is
				// true only past the protocol check, the date moves only after a completed run.
				if (pIntegXmlEmitxml.consultardataespecifica == 1 && importacaoConcluida)
				{
					// Verifica se a data está setada como 1, isso é para o funcionamento automático
					using (integracaoxmlemitidoterceiro_xmlRepositorio iRep = new integracaoxmlemitidoterceiro_xmlRepositorio(pTransacao.getContext()))
					{
						// The record is read again through a new repository on the same context,
						// and that copy, not the parameter, is the one changed.
						integracaoxmlemitidoterceiro_xml integracaoxmlemitidoterceiro_xml = iRep.Find(pIntegXmlEmitxml.id);
						if (integracaoxmlemitidoterceiro_xml != null)
						{
							if (integracaoxmlemitidoterceiro_xml.dtdataespecifica != null)
							{
								// Catching up happens one day per successful run. For example, a
								// date three days before today is advanced three times, and on the
								// run where it equals today the mode is switched off.
								if (integracaoxmlemitidoterceiro_xml.dtdataespecifica < DateTime.Today)
								{
									descricaolog = String.Format("Data específica incrementada: {0}.", integracaoxmlemitidoterceiro_xml.dtdataespecifica.Value.AddDays(1).ToString("dd/MM/yyyy"));
									plog.GravarLog(enuTipoLog.ATENCAO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, integracaoxmlemitidoterceiro_xml.grupo, integracaoxmlemitidoterceiro_xml.empresa, integracaoxmlemitidoterceiro_xml.filial, pidintegracaoxmlemitido_terceiro_xml: integracaoxmlemitidoterceiro_xml.id);
									integracaoxmlemitidoterceiro_xml.dtdataespecifica = integracaoxmlemitidoterceiro_xml.dtdataespecifica.Value.AddDays(1);
								}
								else
								{
									descricaolog = String.Format("Data específica desmarcada.");
									plog.GravarLog(enuTipoLog.ATENCAO, ToString() + ".ProcessarImportacaoMULTICTE_ImportarXMLCTe", descricaolog, null, null, integracaoxmlemitidoterceiro_xml.grupo, integracaoxmlemitidoterceiro_xml.empresa, integracaoxmlemitidoterceiro_xml.filial, pidintegracaoxmlemitido_terceiro_xml: integracaoxmlemitidoterceiro_xml.id);

									//Se chegou até aqui e a data é igual a hoje, significa que já terminou, então marca como não consulta data específica
									integracaoxmlemitidoterceiro_xml.consultardataespecifica = 2;
									integracaoxmlemitidoterceiro_xml.dtdataespecifica = null;
								}
								// Only these two columns are marked for update, and SaveAll
								// persists them through the shared transaction context.
								iRep.Atualizar(integracaoxmlemitidoterceiro_xml, new string[] { "consultardataespecifica", "dtdataespecifica" });
								iRep.SaveAll();
							}
						}
					}
				}
			}
		}

		#endregion

		#endregion
	}
}

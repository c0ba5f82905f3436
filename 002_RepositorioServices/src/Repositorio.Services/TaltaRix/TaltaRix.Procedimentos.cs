/*
 * Runs the TaltaRix service's background work: license checks, cleanup of old export files,
 * registering employees with the external payroll (folha) web service, NFS-e XML generation, and
 * the export and procedure types that have no routine in this installation. The looping procedures
 * repeat while bNonStop holds. Each pass opens a new Transacao and binds a LogIncluir to its
 * context through SetProcedureLog. A failure that escapes a pass goes to the Windows event log and
 * ends the procedure, while a failure for a single item is written through plog and the loop moves
 * on. The generators report problems through the erro and mensagem fields of the retGerarArquivo
 * they return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.TaltaRix
{
    /// <summary>
    /// Procedimentos que o ExecutarProcedimento inicia e que nenhuma das outras partes da classe traz.
    /// </summary>
    public partial class TaltaRix
    {
        #region Procedimento - ExecutarProcedimentoProcessarVerificarLicenca

        /// <summary>
        /// Consulta no TelnetoIntegra as licenças novas e renova as que vencem nos próximos dias (um turno; o
        /// ExecutarProcedimento a inicia de novo a cada execução do serviço).
        /// </summary>
        public void ExecutarProcedimentoProcessarVerificarLicenca()
        {
            // Any exception from opening the transaction, reading aboutjetclass or either license
            // step ends up in the Windows event log rather than in plog, and nothing is rethrown.
            try
            {
                using (var t = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                    // Registers plog's GravaLog with the transaction; the same t and plog are then
                    // handed to both license steps.
                    t.SetProcedureLog(plog.GravaLog);

                    aboutjetclass about;
                    using (var repAbout = new aboutjetclassRepositorio(t.getContext()))
                    {
                        // Only the first aboutjetclass row is used, and an empty table gives null,
                        // so the check below skips all license work. The repository is disposed
                        // right after the read while t stays open.
                        about = repAbout.GetAll().FirstOrDefault();
                    }

                    // Both the integration URL and the client id must be set; if either is missing
                    // the procedure returns without contacting the service.
                    if (about != null && !string.IsNullOrEmpty(about.urlwspraxiointegra) && about.idclientepraxiointegra != null)
                    {
                        // New licenses are fetched before renewals are checked, and both steps run
                        // inside the same transaction.
                        ProcessarConsultarNovasLicenca(t, plog, about);
                        ProcessarVerificarLicenca(t, plog, about);
                    }
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        #endregion

        #region Procedimento - ExecutarProcedimentoRemoverArquivoAntigo

        /// <summary>
        /// Exclui os arquivos de exportação (enviados ou com erro) e os arquivos de pré-exportação com erro incluídos
        /// há mais de DiaAnteriorRemoverArquivo dias, a cada TempoPadraoProcessamentoRemocaoArquivos horas.
        /// </summary>
        public void ExecutarProcedimentoRemoverArquivoAntigo()
        {
            // Catches only what escapes a whole pass, such as a failure creating the transaction
            // or a negative sleep interval; errors for single actions are handled inside.
            try
            {
                while (bNonStop)
                {
                    // A fresh transaction is opened for each pass and disposed before the sleep
                    // below, so no context is held during the wait.
                    using (var t = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                        t.SetProcedureLog(plog.GravaLog);
                        // The cut-off is fixed once per pass and shared by all actions. For
                        // example, DiaAnteriorRemoverArquivo = 30 passes "now minus 30 days" as
                        // the limit to every repository call.
                        DateTime dtLimite = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorRemoverArquivo);

                        // Walks every enumAcaoRemoverArquivo value, each in its own try, so one
                        // failing delete does not stop the others.
                        foreach (enumAcaoRemoverArquivo acao in Enum.GetValues(typeof(enumAcaoRemoverArquivo)))
                        {
                            try
                            {
                                int qtdRemovida;
                                // Pre-export files with errors are deleted through their own
                                // repository; every other action goes to the export-binary
                                // repository.
                                if (acao == enumAcaoRemoverArquivo.Preexportacaoarquivo_composicao_arquivo_Com_Erro)
                                {
                                    using (var rep = new preexportacaoarquivo_composicao_arquivoRepositorio(t.getContext()))
                                    {
                                        qtdRemovida = rep.ExcluirAntigosComErro(dtLimite);
                                    }
                                }
                                else
                                {
                                    using (var rep = new exportacaoarquivo_arquivobinarioRepositorio(t.getContext()))
                                    {
                                        // The Enviados_Com_Sucesso action deletes by situation
                                        // Enviado; any other value that reaches this branch
                                        // deletes by Errado.
                                        qtdRemovida = rep.ExcluirAntigos(acao == enumAcaoRemoverArquivo.Exportacaoarquivo_arquivobinario_Enviados_Com_Sucesso
                                            ? (int)Maintenance.Exportacao.ExportacaoArquivoSituacao.Enviado
                                            : (int)Maintenance.Exportacao.ExportacaoArquivoSituacao.Errado, dtLimite);
                                    }
                                }
                                // Logs the count for each action at Debug level, e.g.
                                // "Preexportacaoarquivo_composicao_arquivo_Com_Erro: 12 arquivo(s)
                                // removido(s)." when 12 rows go.
                                plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ExecutarProcedimentoRemoverArquivoAntigo", string.Format("{0}: {1} arquivo(s) removido(s).", acao, qtdRemovida));
                            }
                            catch (Exception ex)
                            {
                                // The action name is appended to the source, so each failing
                                // action can be told apart in the log.
                                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimentoRemoverArquivoAntigo." + acao, null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                            }
                        }
                    }

                    // With ProcessarRemoverArquivosAntigos off, the procedure runs exactly one
                    // pass and returns.
                    if (!ParametroSistema.ProcessarRemoverArquivosAntigos)
                    {
                        break;
                    }

                    // bNonStop is checked again here, so a stop requested during the pass does not
                    // wait a full interval before the loop condition ends it.
                    if (bNonStop)
                    {
                        // The parameter counts hours: 6 gives TimeSpan(6, 0, 0), a six-hour wait.
                        // A negative value makes Thread.Sleep throw, which lands in the outer
                        // catch.
                        Thread.Sleep(new TimeSpan(ParametroSistema.TempoPadraoProcessamentoRemocaoArquivos, 0, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        #endregion

        #region Procedimento - ProcessarIntegrarCadastroGlobus

        /// <summary>
        /// Cadastra na folha do Globus os funcionários (vínculo funcionário) ainda sem código no sistema externo, com os
        /// documentos do cadastro; o código interno que o Globus devolve fica em cadastro.codigosistemaexterno.
        /// </summary>
        public void ProcessarIntegrarCadastroGlobus(Transacao pTransacao, LogIncluir plog)
        {
            // A failure loading the links or creating the web service client and repositories is
            // logged once here; errors for single employees are caught per item.
            try
            {
                List<cadastro_vinculo> lstFuncionarios;
                using (var repVinculo = new cadastro_vinculoRepositorio(pTransacao.getContext()))
                {
                    // All links with funcionario == 1 are read into a list before the web service
                    // is opened, so the loop does not hold a live query.
                    lstFuncionarios = repVinculo.Get(x => x.funcionario == 1).ToList();
                }

                using (var ws = new global::Services.WS.Globus.Folha.IntegracaoFolha())
                using (var repCadastro = new cadastroRepositorio(pTransacao.getContext()))
                using (var repContinua = new cadastro_continuaRepositorio(pTransacao.getContext()))
                using (var repFilial = new filialRepositorio(pTransacao.getContext()))
                {
                    // The authentication header is set once and reused for every
                    // IntegrarDocumentos call in the loop.
                    ws.AutenticacaoWebServiceValue = new global::Services.WS.Globus.Folha.AutenticacaoWebService
                    {
                        Token = ParametroSistema.ProcessarIntegrarCadastroGlobus_Token,
                        ShortCode = ParametroSistema.ProcessarIntegrarCadastroGlobus_ShortCode,
                        NomeMetodo = "IntegrarDocumentos"
                    };

                    foreach (var vinculo in lstFuncionarios)
                    {
                        try
                        {
                            // Finds the cadastro whose codigo equals the link's cnpjcpfcodigo;
                            // several links sharing a code reach the same cadastro.
                            cadastro oCadastro = repCadastro.Get(x => x.codigo == vinculo.cnpjcpfcodigo).FirstOrDefault();
                            // Skips people with no cadastro and those who already have
                            // codigosistemaexterno, so a rerun only sends the ones still without
                            // it. A duplicate link is skipped once the first link has saved the
                            // code.
                            if (oCadastro == null || !string.IsNullOrEmpty(oCadastro.codigosistemaexterno))
                            {
                                continue;
                            }

                            // The filial flagged as matriz for the link's grupo and empresa
                            // supplies Filial and CNPJ; if none is found, Filial is 0 and CNPJ is
                            // null.
                            filial oMatriz = repFilial.Get(x => x.grupo == vinculo.grupo && x.empresa == vinculo.empresa && x.matriz == 1).FirstOrDefault();
                            // License data may be absent, and then the null-conditional reads
                            // below send null CNH fields. VencimentoCNH is also null when
                            // DateTime.TryParse rejects the stored text.
                            cadastro_continua oHabilitacao = repContinua.Find(vinculo.cnpjcpfcodigo);
                            DateTime dtVencimentoCNH;

                            var documentos = new global::Services.WS.Globus.Folha.DocumentosVO
                            {
                                // Both Matricula and NumeroCPF carry cnpjcpfcodigo.
                                Empresa = vinculo.empresa,
                                Filial = oMatriz == null ? 0 : oMatriz.codigo,
                                CNPJ = oMatriz?.cnpj,
                                Matricula = vinculo.cnpjcpfcodigo,
                                NumeroCPF = vinculo.cnpjcpfcodigo,
                                NumeroRG = oCadastro.identidade,
                                OrgaoEmissorRG = oCadastro.orgaoexpedicaoidentidade,
                                UfRG = oCadastro.ufexpedicaoidentidade,
                                NumeroCNH = oHabilitacao?.numeroregistrocarteirahabilitacao,
                                CategoriaCNH = oHabilitacao?.categoriacarteirahabilitacao,
                                VencimentoCNH = oHabilitacao != null && DateTime.TryParse(oHabilitacao.dtvencimentocarteirahabilitacao, out dtVencimentoCNH) ? dtVencimentoCNH : (DateTime?)null
                            };

                            // If this call throws, the update below is skipped and the error is
                            // logged for this employee only.
                            var retorno = ws.IntegrarDocumentos(documentos);

                            // Stores the returned CodigoInternoFuncionario as text. Only this
                            // column is updated and saved for each employee, so earlier successes
                            // are kept even if a later employee fails.
                            oCadastro.codigosistemaexterno = retorno.CodigoInternoFuncionario.ToString();
                            repCadastro.Atualizar(oCadastro, "codigosistemaexterno");
                            repCadastro.SaveAll();
                        }
                        catch (Exception ex)
                        {
                            // The cnpjcpfcodigo suffix identifies the employee whose integration
                            // failed.
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegrarCadastroGlobus." + vinculo.cnpjcpfcodigo, null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegrarCadastroGlobus", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        #endregion

        #region Pré-exportação - GerarArquivoXML

        /// <summary>
        /// XML do documento da composição de pré-exportação: o XML de envio da NFS-e à prefeitura, pelo EDIWS.
        /// </summary>
        private retGerarArquivo GerarArquivoXML(Transacao pTransacao, LogIncluir plog, preexportacaoarquivo_composicao pPreExportacaoArqComp)
        {
            retGerarArquivo ret = new retGerarArquivo();
            // Only NFS documents are generated; any other tipodocumento returns erro with a
            // message naming the type, and the web service is never called.
            if (pPreExportacaoArqComp.tipodocumento != (int)enuTipoDocEmissao.NFS)
            {
                ret.erro = true;
                ret.mensagem = string.Format("Processo Abortado! Geração de XML do tipo de documento {0} não homologada.", pPreExportacaoArqComp.tipodocumento);
                return ret;
            }

            try
            {
                using (var nfse = new global::Services.WS.NFSe.NFSe())
                {
                    // Trailing slashes are trimmed from EDIWS_RaizUrl before the service path is
                    // appended, so a root with or without "/" gives a single separator.
                    nfse.Url = ParametroSistema.EDIWS_RaizUrl.TrimEnd('/') + "/DrateVio/EDIWS/NFSe.asmx";
                    // Each key field is read with .Value, so a null one throws
                    // InvalidOperationException, which the catch turns into an erro result;
                    // numerosequencia is cast to int.
                    string xml = nfse.PegarXmlEnvioPrefeitura(pPreExportacaoArqComp.grupo.Value, pPreExportacaoArqComp.empresa.Value, pPreExportacaoArqComp.filial.Value, pPreExportacaoArqComp.unidade.Value,
                        pPreExportacaoArqComp.diferenciadornumero.Value, pPreExportacaoArqComp.serie.Value, (int)pPreExportacaoArqComp.numerosequencia.Value);

                    // A null or empty reply leaves conteudoarquivo null, which then sets erro,
                    // tamanho 0 and arquivovazio. Otherwise the XML is encoded as UTF-8 bytes.
                    ret.conteudoarquivo = string.IsNullOrEmpty(xml) ? null : System.Text.Encoding.UTF8.GetBytes(xml);
                    ret.erro = ret.conteudoarquivo == null;
                    ret.mensagem = ret.erro ? "Processo Abortado! O EDIWS não devolveu o XML da NFS-e." : "Sucesso!";
                    // The file name is "NFS-e_" followed by chaveacesso, with extension xml, and
                    // it is set even when erro is true.
                    ret.nomearquivo = string.Format("NFS-e_{0}", pPreExportacaoArqComp.chaveacesso);
                    ret.extensao = "xml";
                    ret.tamanho = ret.conteudoarquivo == null ? 0 : ret.conteudoarquivo.Length;
                    ret.arquivovazio = ret.conteudoarquivo == null;
                }
            }
            catch (Exception ex)
            {
                // Fields assigned before the exception keep their values; erro and mensagem are
                // overwritten with the failure.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".GerarArquivoXML", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                ret.erro = true;
                ret.mensagem = string.Format("Processo Abortado! Ocorreu erro ao gerar o XML, Message: {0}", ex.Message);
            }
            return ret;
        }

        #endregion

        #region Procedimentos e tipos de exportação sem rotina nesta instalação

        /// <summary>
        /// Exportação de documento genérica (Latromi): sem gerador nesta instalação, volta como erro do horário.
        /// </summary>
        private retGerarArquivo GerarArquivoLatromi(Transacao pTransacao, LogIncluir plog, fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            return TipoExportacaoNaoHomologado(pRegistro);
        }

        /// <summary>
        /// Exportação de documento genérica (Caquedi): sem gerador nesta instalação, volta como erro do horário.
        /// </summary>
        private retGerarArquivo GerarArquivoCaquedi(Transacao pTransacao, LogIncluir plog, fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            return TipoExportacaoNaoHomologado(pRegistro);
        }

        /// <summary>
        /// Exportação de documento genérica (Função): sem gerador nesta instalação, volta como erro do horário.
        /// </summary>
        private List<retGerarArquivo> GerarArquivoFuncao(Transacao pTransacao, LogIncluir plog, fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            // Callers of Funcao and Menu take a list, so the single error result is wrapped in a
            // one-element list.
            return new List<retGerarArquivo> { TipoExportacaoNaoHomologado(pRegistro) };
        }

        /// <summary>
        /// Exportação de documento genérica (Menu): sem gerador nesta instalação, volta como erro do horário.
        /// </summary>
        private List<retGerarArquivo> GerarArquivoMenu(Transacao pTransacao, LogIncluir plog, fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            return new List<retGerarArquivo> { TipoExportacaoNaoHomologado(pRegistro) };
        }

        /// <summary>
        /// Builds the error result shared by the generators that have no routine: erro is set, the
        /// message names tipoexportacao, and nomearquivo is taken from the schedule row.
        /// </summary>
        private retGerarArquivo TipoExportacaoNaoHomologado(fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            return new retGerarArquivo
            {
                erro = true,
                mensagem = string.Format("Processo Abortado! Tipo de exportação {0} não homologado.", pRegistro.tipoexportacao),
                nomearquivo = pRegistro.nomearquivo
            };
        }

        /// <summary>
        /// Envio de posição de veículo pelo cadastro de integração: sem rotina nesta instalação.
        /// </summary>
        public void ExecutarProcedimentoEnvioPosicaoVeiculo()
        {
            // Logs a warning once and returns; unlike the loop procedures it never waits or
            // repeats.
            ProcedimentoNaoHomologado("ExecutarProcedimentoEnvioPosicaoVeiculo");
        }

        /// <summary>
        /// Processamento de consultas agendadas: sem rotina nesta instalação.
        /// </summary>
        public void ExecutarProcedimentoProcessarQuery()
        {
            ProcedimentoNaoHomologado("ExecutarProcedimentoProcessarQuery");
        }

        /// <summary>
        /// Integração de envio de viagem: envia à plataforma do cadastro de integração (SolreZo.EnvioViagem.Exportacao) as
        /// viagens de integracaoviagem ainda sem id externo, a cada TempoPadraoProcessamento minutos.
        /// </summary>
        public void ExecutarProcedimentoProcessarIntegrarEnvioViagem()
        {
            // An exception from any step, including the send of a single viagem, leaves the loop,
            // ends the procedure and is written to the Windows event log.
            try
            {
                while (bNonStop)
                {
                    List<long> lstPendentes;
                    using (var t = new Transacao())
                    using (var rep = new integracaoviagemRepositorio(t.getContext()))
                    {
                        // Collects only ids with no idviagemexterno; the transaction is closed
                        // before any send starts.
                        lstPendentes = rep.Get(x => x.idviagemexterno == null).Select(x => x.id).ToList();
                    }
                    // A new Exportacao is built on each pass, with null as its first argument and
                    // the event-log settings.
                    var exportacao = new SolreZo.EnvioViagem.Exportacao(null, EventoWindowsLog, EventoWindowsFonte);
                    // Sends the pending ids one at a time in list order; an empty list sends
                    // nothing and the pass just waits.
                    lstPendentes.ForEach(x => exportacao.ExecutarEnvioViagem(x));

                    // With ProcessarIntegrarEnvioViagem off, the procedure runs a single pass.
                    if (!ParametroSistema.ProcessarIntegrarEnvioViagem)
                    {
                        break;
                    }

                    if (bNonStop)
                    {
                        // Waits the interval that BuscaTempoPadrao returns for
                        // TempoPadraoProcessamento, with 1 as its second argument.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, 1));
                    }
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        private void ProcedimentoNaoHomologado(string pProcedimento)
        {
            // Opens a transaction only to give LogIncluir a context; the warning names this class
            // and the procedure passed in.
            using (var t = new Transacao())
            {
                new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext())
                    .GravarLog(enuTipoLog.Warning, this.ToString() + "." + pProcedimento, "Processo Abortado! Procedimento não homologado nesta instalação.");
            }
        }

        #endregion
    }
}

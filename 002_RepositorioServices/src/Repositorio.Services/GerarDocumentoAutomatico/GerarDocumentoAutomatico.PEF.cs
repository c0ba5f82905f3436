/*
 * Runs queued work for automatic document generation: it processes exclusions of inbound invoice
 * emissions, polls for pending WMS XML imports, and generates PEF documents from collections. Each
 * thread entry opens a Transacao, builds a LogIncluir on that transaction's context, registers it
 * with SetProcedureLog, then passes both to the matching Processar method. Processar methods catch
 * their own exceptions and log them through LogIncluir. The thread methods catch anything that
 * still escapes and write it to the Windows event log. The WMS thread repeats its pass while
 * bNonStop holds, sleeping between passes.
 */
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using Repositorio.Services.Maintenance;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        public void ProcessarNotaFiscalEntradaFilaEmissao_Exclusao(xmlemissaonotafiscalentrada pXmlEmi, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Runs the exclusion database function for this queue row's user code and
                // sequence. The result carries an erro flag and a mensagem that both branches log.
                fnc_xmlemissaonotafiscalentrada_processar_exclusao retorno = new fnc_xmlemissaonotafiscalentrada_processar_exclusaoFuncao(pTransacao.getContext()).Executar(pXmlEmi.codigousuario, pXmlEmi.sequencia);
                // A failed exclusion is logged as a Warning, not an Error. It also writes its
                // message back to the queue row so the outcome can be seen there.
                if (retorno.erro)
                {
                    string sMensagem = string.Format("Ocorreu um erro: {0}", retorno.mensagem);
                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissao_Exclusao", sMensagem
                        , sequenciaentrada: pXmlEmi.sequencia
                        , chaveacesso: pXmlEmi.chaveacesso);

                    // Reloads the row by sequencia through a new repository on the same context
                    // instead of editing pXmlEmi. It then sets situacaoexcluir to 2 and copies the
                    // function's message.
                    xmlemissaonotafiscalentradaRepositorio xmlemissaonotafiscalentradaRepositorio = new xmlemissaonotafiscalentradaRepositorio(pTransacao.getContext());
                    xmlemissaonotafiscalentrada xmlemissaonotafiscalentrada = xmlemissaonotafiscalentradaRepositorio.Find(pXmlEmi.sequencia);
                    xmlemissaonotafiscalentrada.situacaoexcluir = 2;
                    xmlemissaonotafiscalentrada.mensagem = retorno.mensagem;
                    // Only the two named columns are passed to Atualizar. SaveAll then persists
                    // the change within the caller's transaction context.
                    xmlemissaonotafiscalentradaRepositorio.Atualizar(xmlemissaonotafiscalentrada, "situacaoexcluir", "mensagem");
                    xmlemissaonotafiscalentradaRepositorio.SaveAll();
                    xmlemissaonotafiscalentradaRepositorio.Dispose();
                }
                else
                {
                    // On success the function's message is logged as-is at Debug level.
                    string sMensagem = string.Format("{0}", retorno.mensagem);
                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissao_Exclusao", sMensagem
                        , sequenciaentrada: pXmlEmi.sequencia
                        , chaveacesso: pXmlEmi.chaveacesso);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the function call or the row update end up here and are logged
                // as Error. The handler also passes the configured event log name and source.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissao_Exclusao"
                       , sequenciaentrada: pXmlEmi.sequencia
                       , chaveacesso: pXmlEmi.chaveacesso
                       , excecao: ex
                       , EventoWindowsLog: EventoWindowsLog
                       , EventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Importar automatico WMS
        /// </summary>
        private void ThreadNFWMS(int pGrupo, int pEmpresa)
        {
            try
            {
                // bNonStop is checked before each pass and again before sleeping. Clearing it
                // therefore stops the loop after the current pass without waiting out another
                // sleep.
                while (bNonStop)
                {
                    // Each pass gets its own Transacao and LogIncluir. Both are disposed before
                    // the thread sleeps.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        ProcessarNFWMS(pGrupo, pEmpresa, pTransacao, plog);
                    }

                    if (bNonStop)
                    {
                        // The interval comes from ParametroSistema.TempoPadraoProcessamentoWms,
                        // read as minutes by BuscaTempoPadrao. For example, a value of 5 gives a
                        // sleep of 5 minutes.
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoWms));
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything reaching this handler ends the loop and the thread after being written
                // to the event log. ProcessarNFWMS catches its own errors, so this handler only
                // sees failures outside it.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        public void ProcessarNFWMS(int pGrupo, int pEmpresa, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Asks the pending-import function for this group and company, leaving the other
                // three filters null. ToList materializes every pending row before any import
                // runs.
                foreach (fnc_xmlimportacaoautomaticawms_verificapendencia xmls in new fnc_xmlimportacaoautomaticawms_verificapendenciaFuncao(pTransacao.getContext()).Executar(pGrupo, pEmpresa, null, null, null).ToList())
                {
                    // The catch sits outside the loop, so an exception thrown here skips the
                    // remaining pending rows until the next pass.
                    ImportarXML_NotaFiscalWMS(xmls, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                // Logs the failure with group and company, since no single pending row is
                // identified at this level.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNFWMS"
                   , grupo: pGrupo
                   , empresa: pEmpresa
                   , excecao: ex
                   , EventoWindowsLog: EventoWindowsLog
                   , EventoWindowsFonte: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Converts a minute count into a TimeSpan for the polling sleep.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int TempoMinuto)
        {
            // Starts as a zero duration, which is what the caller gets if construction fails. A
            // zero TimeSpan makes Thread.Sleep return at once.
            TimeSpan retorno = new TimeSpan();
            try
            {
                retorno = new TimeSpan(0, TempoMinuto, 0);
            }
            catch (Exception ex)
            {
                // Each part of the exception is replaced with an empty string when null before it
                // is formatted into the event message.
                string mensagem = ex.Message == null ? "" : ex.Message.ToString();
                string excessao = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string excStack = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                // Writes under a fixed log name literal instead of the EventoWindowsLog and
                // EventoWindowsFonte fields that the other methods use.
                EventoWindows.GravarEvento("ZaldeTor",
                       "BuscaTempoPadrao", string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}",
                       mensagem, excessao, excStack), EventLogEntryType.Error);
            }

            return retorno;
        }

        /// <summary>
        /// Unlike the WMS thread, this one makes a single pass over the given list and then ends.
        /// </summary>
        private void ThreadPEF(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    pTransacao.SetProcedureLog(plog.GravaLog);
                    ProcessarPEF(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, pTransacao, plog);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Generates a PEF for each entry of the list. Entries with dratevioi equal to 2 are first
        /// checked for an existing manifest.
        /// </summary>
        public void ProcessarPEF(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (gerardocumentoautomaticoRepositorio gerardocumentoautomaticoRepositorio = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    foreach (gerardocumentoautomatico gerardocaut in pGerarDocumentoAutomatico)
                    {
                        // Verifica se ja existe manifesto gerado a partir da coleta
                        if (gerardocaut.dratevioi == 2)
                        {
                            using (gerardocumentoautomatico_manifestoRepositorio gerardocumentoautomatico_manifestoRepositorio = new gerardocumentoautomatico_manifestoRepositorio(pTransacao.getContext()))
                            {
                                // Looks for a manifest with the same sequencia and a numero above
                                // 1000000. If none is found, the PEF is generated. Otherwise the
                                // entry is skipped with a log message.
                                gerardocumentoautomatico_manifesto gerardocumentoautomatico_manifesto = gerardocumentoautomatico_manifestoRepositorio.Get(x => x.sequencia == gerardocaut.sequencia && x.numero > 1000000).FirstOrDefault();
                                if (gerardocumentoautomatico_manifesto == null)
                                {
                                    GerarPefApartirColeta(gerardocaut, pTransacao, plog);
                                }
                                else
                                {
                                    string mensagem = string.Format("Coleta número: {0}, Mensagem: Não é possível gerar o pef automaticamente pois existe manifesto gerado a partir desta coleta que não esta impresso.", gerardocaut.numero);
                                    // The skip is logged at Information level with the document's
                                    // full key, from tipodocumento through numero.
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarPEF", mensagem
                                         , tipodocumento: gerardocaut.tipodocumento
                                         , grupo: gerardocaut.grupo
                                         , empresa: gerardocaut.empresa
                                         , filial: gerardocaut.filial
                                         , unidade: gerardocaut.unidade
                                         , diferenciadornumero: gerardocaut.diferenciadornumero
                                         , serie: gerardocaut.serie
                                         , numero: gerardocaut.numero);


                                    // Also records the skip in the automatic-document log under
                                    // busca_pefAvaliar_rotina with the issuing user's code. This
                                    // keeps the reason attached to the entry's sequence.
                                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.busca_pefAvaliar_rotina, this.ToString() + ".ProcessarPEF", mensagem, gerardocaut.usuariocodigoemissor, tipodocumento: gerardocaut.tipodocumento
                                        , grupo: gerardocaut.grupo
                                        , empresa: gerardocaut.empresa
                                        , filial: gerardocaut.filial
                                        , unidade: gerardocaut.unidade
                                        , diferenciadornumero: gerardocaut.diferenciadornumero
                                        , serie: gerardocaut.serie
                                        , numero: gerardocaut.numero);
                                }
                            }
                        }
                        else
                        {
                            // Entries with any other dratevioi value generate the PEF directly,
                            // without the manifest check.
                            GerarPefApartirColeta(gerardocaut, pTransacao, plog);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the catch wraps the whole loop, an exception for one entry stops
                // processing of the rest of the list. The failure is logged with the group,
                // company, branch and unit passed in.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarPEF"
                    , grupo: pGrupo
                    , empresa: pEmpresa
                    , filial: pFilial
                    , unidade: pUnidade
                    , excecao: ex
                    , EventoWindowsLog: EventoWindowsLog
                    , EventoWindowsFonte: EventoWindowsFonte);
            }
        }
    }
}

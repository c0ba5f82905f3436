/*
 * Sends averbacaoseguro records to the Averbacao web service one at a time, after filtering out
 * records that should not be sent, and tracks the worker threads that run these batches.
 * ThreadAverbacao opens its own Transacao and LogIncluir and passes both into the public
 * ProcessarAverbacao. That method builds one web service client, loads the company configuration
 * and feeds each record to the private overload. The overload runs three guarded stages in order:
 * the retry check on an earlier error reply, the manifest check for emission events, and the web
 * service call. Every early exit and every caught failure there registers an attempt through
 * RegistraQtdDeTentativasAverbacao, and a web service reply registers one unless its tipolog is
 * Debug. RemoveThreadListaAverbacao prunes finished ControleEmissao entries from
 * ControleExecucaoThreadAverbacao and, when bNonStop is false, waits for the running ones.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Text.RegularExpressions;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.MapaCarga;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Services.ProcessamentoManifesto;
using Repositorio.Util;
using Repositorio.Services.Averbacao;
using DrateVio.Helpers;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Runs one batch inside a fresh Transacao that lives for the whole run, so the log, the
        /// configuration lookup and every record share one context. Anything that escapes,
        /// including a failure while building the transaction or the log, goes to the Windows event
        /// log, because no LogIncluir may exist yet at that point.
        /// </summary>
        private void ThreadAverbacao(int pGrupo, int pEmpresa, int pFilial, List<String> plstReprocessar, List<averbacaoseguro> pAverbacao)
        {
            try
            {
                using (Transacao transacaoAverb = new Transacao())
                {
                    LogIncluir log = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacaoAverb.getContext());
                    // Hands the log's GravaLog to the transaction as its log procedure before any
                    // record is processed, so it is in place for the whole batch.
                    transacaoAverb.SetProcedureLog(log.GravaLog);

                    ProcessarAverbacao(pGrupo, pEmpresa, pFilial, plstReprocessar, pAverbacao, transacaoAverb, log);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// Builds the web service client once per batch from the URL and the system parameters for
        /// inclusion minutes and previous-day processing, then reuses it for every record. The
        /// configuration is looked up by group and company. An empty pAverbacao makes no web
        /// service call at all.
        /// </summary>
        public void ProcessarAverbacao(int pGrupo, int pEmpresa, int pFilial, List<String> plstReprocessar, List<averbacaoseguro> pAverbacao, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                Averbacao.Averbacao pWsAverbacao = new Averbacao.Averbacao(cUrlWebService, ParametroSistema.MinutosInclusao, ParametroSistema.DiaAnteriorProcessarDocumento);

                empresa_configuracao pEmpresa_configuracao = null;
                // A missing configuration leaves pEmpresa_configuracao null. Reading its key then
                // throws inside each record's web service stage, which logs the failure and counts
                // it as an attempt.
                using (empresa_configuracaoRepositorio repEmpresaConf = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                {
                    pEmpresa_configuracao = repEmpresaConf.Find(pGrupo, pEmpresa);
                }

                // Each record handles its own errors in the overload, so one failing record does
                // not stop the loop. Only an error outside the loop, such as in the client
                // constructor or the configuration lookup, reaches the catch below and ends the
                // batch.
                foreach (averbacaoseguro averbseg in pAverbacao)
                {
                    ProcessarAverbacao(averbseg, plstReprocessar, pEmpresa_configuracao, pWsAverbacao, pTransacao, plog);
                }

            }
            catch (Exception ex)
            {
                // Only group and company identify the failure here, since no single record is tied
                // to it.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAverbacao", null, null, 146, pGrupo, pEmpresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Decides whether one record is sent and then sends it. Each stage has its own try/catch
        /// that logs to both GravarLog and GravarLogDocumentoAutomatico with the record's document
        /// key. The outer catch handles failures raised inside those handlers themselves, such as
        /// an error while logging.
        /// </summary>
        private void ProcessarAverbacao(averbacaoseguro averbseg, List<String> lstReprocessar, empresa_configuracao pEmpresa_configuracao, Averbacao.Averbacao pWsAverbacao, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                try
                {
                    string codigoErro = "";
                    bool reprocessar = false;
                    // Only records already marked Inconsistente that have a stored reply are
                    // checked. New records, and inconsistent ones without a reply, go straight on
                    // to the next stages.
                    if (averbseg.situacao == (int)enuSituacaoIntegracaoAverbacao.Inconsistente && !String.IsNullOrEmpty(averbseg.xmlretorno))
                    {
                        #region "verificando se é para reprocessar o errolote"

                            // With no retry codes configured, no earlier error can qualify, so the
                            // record stops here and the attempt is counted.
                            if (lstReprocessar.Count() == 0)
                            {
                                string mensagem = string.Format("Documento em situação de erro, não existem códigos configurados para efetuar nova tentativa, averbação interrompida.");
                                plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarAverbacao.VerificarCodigoEnvioAnterior", mensagem, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null);
                                RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
                                return;
                            }

                            //na retribuição nem todos os campos são preenchidos, então posso limpar os caracteres especiais
                            averbseg.xmlretorno = averbseg.xmlretorno.Replace("\r", "");
                            // Stripping CR and LF matters because the patterns below use '.'
                            // without Singleline, and '.' does not cross a line feed. With them
                            // removed, a block split over several lines still matches. The cleaned
                            // text is written back to the record itself.
                            averbseg.xmlretorno = averbseg.xmlretorno.Replace("\n", "");
                            // Detailed error blocks are tried first, and plain ERRO blocks are
                            // read only when no ERRODETALHE block exists. '<ERRO>' cannot match
                            // inside '<ERRODETALHE>' because the '>' must follow ERRO directly.
                            // Matching ignores case.
                            Match s = Regex.Match(averbseg.xmlretorno, "<ERRODETALHE>.*?<CODIGO>(.*?)</CODIGO>.*?</ERRODETALHE>", RegexOptions.IgnoreCase);
                            if (!s.Success)
                            {
                                s = Regex.Match(averbseg.xmlretorno, "<ERRO>.*?<CODIGO>(.*?)</CODIGO>.*?</ERRO>", RegexOptions.IgnoreCase);
                            }
                            // Walks every code in order and stops at the first one that is listed.
                            // Example: with blocks holding codes 100 and 200 and lstReprocessar =
                            // ["200"], 100 misses, NextMatch yields 200, and reprocessar becomes
                            // true. Comparison is exact string equality, so whitespace inside
                            // CODIGO prevents a match.
                            while (s.Success)
                            {
                                codigoErro = s.Groups[1].Value;
                                if (lstReprocessar.Contains(codigoErro))
                                {
                                    reprocessar = true;
                                    break;
                                }
                                s = s.NextMatch();
                            }
                            // Reached when no code matched, or when the reply had no recognizable
                            // block at all; in the second case codigoErro is still empty in the
                            // message.
                            if (!reprocessar)
                            {
                                string mensagem = string.Format("Documento em situação de erro código {0}, este código não está configurar para efetuar nova tentativa, averbação interrompida.", codigoErro);
                                plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarAverbacao.VerificarCodigoEnvioAnterior", mensagem, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null);
                                RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
                                return;
                            }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the later stages, this handler does not return. After logging and
                    // counting the attempt, the record still goes on to the manifest check and the
                    // web service call.
                    string msg = ex.Message == null ? "" : ex.Message.ToString();
                    string msgInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    // Joins the exception text, inner exception and stack trace on separate lines
                    // for GravarLogDocumentoAutomatico, with null parts as empty strings.
                    // GravarLog receives the exception object instead.
                    string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                    msg, msgInner, StackTrace);
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAverbacao.VerificarCodigoEnvioAnterior",
                          null, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor, this.ToString() + ".ProcessarAverbacao.VerificarCodigoEnvioAnterior", mensagem,
                                                     (int)averbseg.usuarioemissor, averbseg.tipodocumento, averbseg.grupo, averbseg.empresa, averbseg.filialdocumento, averbseg.unidadedocumento,
                                                      averbseg.diferenciadornumerodocumento, averbseg.seriedocumento, (long?)averbseg.numerodocumento, averbseg.cnpjcpfcodigoemissordocumento, averbseg.dtemissaodocumento);
                    RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa


                }
                #region "Verificando tipodocumento permitido para averbar"
                try
                {
                    // Only emission events are checked; records for other events go straight to
                    // the web service.
                    if (averbseg.evento == (int)enuTipoEventoAverbacao.Emissao)
                    {
                        List<int> lTipoDocumentoPermitido = new List<int>();
                        lTipoDocumentoPermitido.Add((int)enuTipoDocumento.MDF);
                        lTipoDocumentoPermitido.Add((int)enuTipoDocumento.RNTRC);
                        lTipoDocumentoPermitido.Add((int)enuTipoDocumento.Leite);
                        lTipoDocumentoPermitido.Add((int)enuTipoDocumento.MDFAquaviario);

                        // tipodocumento is nullable. A null value makes .Value throw, which the
                        // catch below logs and counts, and the record is not sent.
                        if (lTipoDocumentoPermitido.Contains(averbseg.tipodocumento.Value))
                        {
                            using (manifesto_composicaoRepositorio composicaoRepositorio = new manifesto_composicaoRepositorio(pTransacao.getContext()))
                            {
                                // Matches on the full document key. Any composition row for this
                                // document means it belongs to a manifest, and the first row found
                                // supplies the manifest number for the message.
                                manifesto_composicao documentoEmManifesto = composicaoRepositorio
                                    .Get(x => x.tipodocumento == averbseg.tipodocumento &&
                                                            x.grupo == averbseg.grupo &&
                                                            x.empresa == averbseg.empresa &&
                                                            x.filialdocumento == averbseg.filialdocumento &&
                                                            x.unidadedocumento == averbseg.unidadedocumento &&
                                                            x.diferenciadornumerodocumento == averbseg.diferenciadornumerodocumento &&
                                                            x.seriedocumento == averbseg.seriedocumento &&
                                                            x.numerodocumento == averbseg.numerodocumento)
                                    .FirstOrDefault();

                                if (documentoEmManifesto != null)
                                {
                                    string mensagem = string.Format("Documento manifestado (manifesto número: {0}) não será averbado, Averbação seguro grupo: {1}, empresa: {2}, sequencia: {3}.", documentoEmManifesto.numero, averbseg.grupo, averbseg.empresa, averbseg.sequencia);
                                    plog.GravarLog(enuTipoLog.Information, this.ToString() + ".ProcessarAverbacao.VerificarDocumentoComposicao", mensagem, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null);
                                    RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
                                    return;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message == null ? "" : ex.Message.ToString();
                    string msgInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                    msg, msgInner, StackTrace);
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAverbacao.VerificarDocumentoComposicao",
                          null, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor, this.ToString() + ".ProcessarAverbacao.VerificarDocumentoComposicao", mensagem,
                                                     (int)averbseg.usuarioemissor, averbseg.tipodocumento, averbseg.grupo, averbseg.empresa, averbseg.filialdocumento, averbseg.unidadedocumento,
                                                      averbseg.diferenciadornumerodocumento, averbseg.seriedocumento, (long?)averbseg.numerodocumento, averbseg.cnpjcpfcodigoemissordocumento, averbseg.dtemissaodocumento);
                    RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
                    // This handler returns, so a failure in the manifest check never falls through
                    // to sending the document.
                    return;
                }
                #endregion
                try
                {
                    // Addresses the service by the company's access key plus group, company and
                    // sequencia. The returned object tells this code both whether to count an
                    // attempt and how to log.
                    var pRetornoAverbacao = pWsAverbacao.AverbarDocumento(pEmpresa_configuracao.chaveacessowebservicedocumentoeletronico, averbseg.grupo, averbseg.empresa, averbseg.sequencia);
                    // A Debug reply is not counted as an attempt; a reply with any other tipolog
                    // is.
                    if (pRetornoAverbacao.tipolog != enuTipoLog.Debug)
                    {
                        RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa                   
                    }
                    if (pRetornoAverbacao.gravarlog)
                    {
                        plog.GravarLog((enuTipoLog)pRetornoAverbacao.tipolog, pRetornoAverbacao.rotina, pRetornoAverbacao.mensagem, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null);
                        // Warnings and errors are also written to the automatic-document log
                        // against this document. Other log types go only to GravarLog.
                        if (pRetornoAverbacao.tipolog == enuTipoLog.Warning || pRetornoAverbacao.tipolog == enuTipoLog.Error)
                        {
                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor, pRetornoAverbacao.rotina, pRetornoAverbacao.mensagem,
                                                     (int)averbseg.usuarioemissor, averbseg.tipodocumento, averbseg.grupo, averbseg.empresa, averbseg.filialdocumento, averbseg.unidadedocumento,
                                                      averbseg.diferenciadornumerodocumento, averbseg.seriedocumento, (long?)averbseg.numerodocumento, averbseg.cnpjcpfcodigoemissordocumento, averbseg.dtemissaodocumento);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string msg = ex.Message == null ? "" : ex.Message.ToString();
                    string msgInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                    string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                    string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                    msg, msgInner, StackTrace);
                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAverbacao.ChamarWebServiceAverbacao",
                          null, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor, this.ToString() + ".ProcessarAverbacao.ChamarWebServiceAverbacao", mensagem,
                                                     (int)averbseg.usuarioemissor, averbseg.tipodocumento, averbseg.grupo, averbseg.empresa, averbseg.filialdocumento, averbseg.unidadedocumento,
                                                      averbseg.diferenciadornumerodocumento, averbseg.seriedocumento, (long?)averbseg.numerodocumento, averbseg.cnpjcpfcodigoemissordocumento, averbseg.dtemissaodocumento);
                    RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
                }
            }
            catch (Exception ex)
            {
                // Reached when a stage's own handler throws, for example while logging or
                // registering the attempt. It logs under the plain method name and tries to
                // register the attempt once more.
                string msg = ex.Message == null ? "" : ex.Message.ToString();
                string msgInner = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                msg, msgInner, StackTrace);
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarAverbacao",
                      null, null, 146, averbseg.grupo, averbseg.empresa, null, null, null, null, averbseg.sequencia, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);

                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ZaldeTor, this.ToString() + ".ProcessarAverbacao", mensagem,
                                                 (int)averbseg.usuarioemissor, averbseg.tipodocumento, averbseg.grupo, averbseg.empresa, averbseg.filialdocumento, averbseg.unidadedocumento,
                                                  averbseg.diferenciadornumerodocumento, averbseg.seriedocumento, (long?)averbseg.numerodocumento, averbseg.cnpjcpfcodigoemissordocumento, averbseg.dtemissaodocumento);
                RegistraQtdDeTentativasAverbacao(true, pTransacao, plog, averbseg); //registra tentativa
            }


        }
        /// <summary>
        /// Accepts a null plog. Every log call is guarded, so with a null plog it prunes without
        /// logging and any error is swallowed.
        /// </summary>
        private void RemoveThreadListaAverbacao(LogIncluir plog)
        {
            try
            {
                // Iterates a ToList() copy so entries can be removed from
                // ControleExecucaoThreadAverbacao during the loop without breaking the
                // enumeration.
                foreach (ControleEmissao c in ControleExecucaoThreadAverbacao.ToList())
                {
                    if (c.thrd.IsAlive == false)
                    {
                        #region Exclusao de processos
                        if (plog != null)
                        {
                            // The debug entry records the entry's processo and controle with the
                            // marker REMOVIDO.
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadAverbacao", c.processo, c.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }
                        ControleExecucaoThreadAverbacao.Remove(c);
                        #endregion
                    }
                    else
                    {
                        // When bNonStop is false, Join blocks the caller until the thread ends,
                        // and the entry is then removed without a debug entry. When bNonStop is
                        // true, live threads stay in the list for a later pass.
                        if (!bNonStop)
                        {
                            c.thrd.Join();
                            ControleExecucaoThreadAverbacao.Remove(c);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadAverbacao", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }
    }
}

/*
 * Processes electronic service invoices (NFSe) and electronic freight payments (PEF) through
 * web-service calls, repository updates and worker threads. ProcessarNFSE walks a list of notes
 * handed in by its caller, sends notes not yet sent and fetches the return for notes already sent,
 * logs each outcome and passes a per-note error flag to RegistraQtdDertentativasNfse, which raises
 * the stored attempt counter. ExecutarProcedimentoPEF loops while bNonStop is set, queries pending
 * or failed PEFs and groups them by grupo, empresa and filial. For each group that has no entry in
 * ControleExecucaoThreadPEF, it starts a thread running ThreadPEF, which opens its own Transacao.
 * RemoveThreadListaNFSe drops finished threads from the NFSe control list and, on shutdown, waits
 * for running ones.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    /// <summary>
    /// Classe responsável por processar os documentos eletrônicos.
    /// Nesta classe são implementados os processos para processamento de
    /// NFSe : Nota Fiscal de Serviço Eletrônica
    /// PEF : Pagamento Eletrônico de Frete
    /// </summary>
    public partial class ProcessamentoDocumentoEletronico
    {
        #region NFSe
        /// <summary>
        /// Processar todas as notas que ficaram contígencia
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pFilial"></param>
        /// <param name="pNotaFiscalServico"></param>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        public void ProcessarNFSE(int pGrupo, int pEmpresa, int pFilial, List<notafiscalservico> pNotaFiscalServico, Transacao pTransacao, LogIncluir plog)
        {
            // The outer catch gets any exception the per-note try blocks do not catch, such as a
            // failure in the repository or the configuration lookup. It logs once and the
            // remaining notes in the list are not processed.
            try
            {
                // The repository uses the transaction's context, so the Find below reads the note
                // through the same context as the rest of this transaction.
                using (notafiscalservicoRepositorio notafiscalservicorep = new notafiscalservicoRepositorio(pTransacao.getContext()))
                {
                    Entidades.Repositorios.empresa_configuracao empresaCongiguracao = null;
                    // The configuration is looked up by grupo and empresa only, so one missing
                    // configuration skips every filial of that company.
                    using (Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio repositorioEmpresaConfiguracao = new Repositorio.DAL.Repositorios.empresa_configuracaoRepositorio(pTransacao.getContext()))
                        empresaCongiguracao = repositorioEmpresaConfiguracao.Find(pGrupo, pEmpresa);
                    // Without a configuration the method returns before the loop, so no note is
                    // sent and no attempt counter is incremented.
                    if (empresaCongiguracao == null)
                    {
                        string mens = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", pGrupo, pEmpresa);

                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE"
                               , mens
                               , null
                               , null
                               , pGrupo
                               , pEmpresa);
                        return;
                    }
                    // Each note is handled on its own, and the erro flag is reset for every note;
                    // that flag alone decides whether its attempt counter grows.
                    foreach (var nota in pNotaFiscalServico)
                    {
                        bool erro = false;
                        if (nota.situacaonfse == (int)enuSituacaoNFSe.NaoEnviar)
                        {
                            //Processar a emissão da nota fiscal de serviço
                            using (global::Services.WS.NFSe.NFSe wsNFSe = new global::Services.WS.NFSe.NFSe())
                            {
                                // The URL is built by plain concatenation, so cUrlWebService must
                                // already end with the path separator for the service path to join
                                // correctly.
                                wsNFSe.Url = cUrlWebService + "DrateVio/EDIWS/NFSe.asmx";

                                try
                                {
                                    // Every web-service call, repository lookup and log entry here
                                    // identifies the note by the same seven-part key: grupo,
                                    // empresa, filial, unidade, diferenciadornumero, serie and
                                    // numero.
                                    global::Services.WS.NFSe.RetornoNFSe ret = wsNFSe.Enviar(nota.grupo, nota.empresa, nota.filial,
                                        nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);

                                    // The processing status is tested first and the file status
                                    // second. Only the Item0/OK combination goes on to the return
                                    // step. Any other combination falls through without a log
                                    // entry and without setting erro, so the attempt counter is
                                    // left unchanged.
                                    if (ret.SituacaoProcessamento == global::Services.WS.NFSe.SituacaoProcessamento.Item2)
                                    {
                                        string mens = $"Retorno do EDIWS método \"Enviar\" paramêtros({nota.grupo},{nota.empresa},{nota.filial},{nota.unidade},{nota.diferenciadornumero},{nota.serie},{nota.numero}): " + ret.Mensagem;
                                        // The same message is written twice: once to the general
                                        // log and once to the automatic-document audit log, both
                                        // tagged with the note's key.
                                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE", mens
                                                , null, 10, nota.grupo, nota.empresa, nota.filial
                                                , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        //Grava log no Auditoria de documento automático
                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", mens
                                                , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                                , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);

                                        erro = true;
                                    }
                                    else if (ret.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.Item2)
                                    {
                                        // This branch has the same handling as the one above. It
                                        // is reached only when the processing status was not Item2
                                        // but the file status is.
                                        string mens = $"Retorno do EDIWS método \"Enviar\" paramêtros({nota.grupo},{nota.empresa},{nota.filial},{nota.unidade},{nota.diferenciadornumero},{nota.serie},{nota.numero}): " + ret.Mensagem;
                                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE", mens
                                            , null, 10, nota.grupo, nota.empresa, nota.filial
                                            , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        //Grava log no Auditoria de documento automático
                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", mens
                                                , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                            , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        erro = true;
                                    }
                                    else if (ret.SituacaoProcessamento == global::Services.WS.NFSe.SituacaoProcessamento.Item0 && ret.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.OK)
                                    {
                                        // The note is read again from the repository rather than
                                        // taken from the passed object. The return is fetched
                                        // right away only when the stored note already shows
                                        // Enviado; if Find returns null or any other situation,
                                        // nothing more happens here.
                                        notafiscalservico nf = notafiscalservicorep.Find(nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        if (nf != null && nf.situacaonfse == (int)enuSituacaoNFSe.Enviado)
                                        {
                                            global::Services.WS.NFSe.RetornoNFSe retProc = wsNFSe.ProcessarRetornoNFSe
                                                (nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);

                                            // Both the OK and Item2 return statuses are logged as
                                            // warnings, but erro stays false on this path, so no
                                            // attempt is counted.
                                            if (retProc.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.OK || retProc.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.Item2)
                                            {
                                                string mens = $"Retorno do EDIWS método \"ProcessarRetornoNFSe\" paramêtros({nota.grupo},{nota.empresa},{nota.filial},{nota.unidade},{nota.diferenciadornumero},{nota.serie},{nota.numero}): " + retProc.Mensagem;
                                                plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE", mens
                                                      , null, 10, nota.grupo, nota.empresa, nota.filial
                                                      , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                                //Grava log no Auditoria de documento automático
                                                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", mens
                                                        , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                                        , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The log gets no message text, only the exception and the
                                    // Windows event-log settings. Setting erro counts an attempt,
                                    // and the loop moves on to the next note.
                                    plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarNFSE", null, null, 10, nota.grupo, nota.empresa, nota.filial
                                        , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero
                                        , ex: ex
                                        , eventoWindowsLog: EventoWindowsLog
                                        , eventoWindowsFonte: EventoWindowsFonte);
                                    //Grava log no Auditoria de documento automático
                                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", ex
                                                        , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                                        , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                    erro = true;
                                }
                            }
                        }

                        // This test reads the situation on the object passed in the list, not the
                        // note re-read through Find above.
                        if (nota.situacaonfse == (int)enuSituacaoNFSe.Enviado)
                        {
                            //Processar o retorno da nota fiscal de serviço
                            using (global::Services.WS.NFSe.NFSe wsNFSe = new global::Services.WS.NFSe.NFSe())
                            {
                                wsNFSe.Url = cUrlWebService + "DrateVio/EDIWS/NFSe.asmx";

                                try
                                {
                                    // Fetches the return for a note already marked Enviado, using
                                    // the same seven-part key as the send.
                                    global::Services.WS.NFSe.RetornoNFSe retProc = wsNFSe.ProcessarRetornoNFSe
                                        (nota.grupo, nota.empresa, nota.filial, nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);

                                    // Either OK or Item2 is logged and sets erro, so the attempt
                                    // counter grows for both outcomes. Any other status leaves
                                    // erro as it was.
                                    if (retProc.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.OK || retProc.SituacaoNFSe == global::Services.WS.NFSe.SituacaoArquivo.Item2)
                                    {
                                        string mens = $"Retorno do EDIWS método \"ProcessarRetornoNFSe\" paramêtros({nota.grupo},{nota.empresa},{nota.filial},{nota.unidade},{nota.diferenciadornumero},{nota.serie},{nota.numero}): " + retProc.Mensagem;
                                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE", mens
                                            , null, 10, nota.grupo, nota.empresa, nota.filial
                                            , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        //Grava log no Auditoria de documento automático
                                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", mens
                                            , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                            , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                        erro = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // This handler mirrors the send-step handler: it logs the
                                    // exception to both logs and counts an attempt.
                                    plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarNFSE", null, null, 10, nota.grupo, nota.empresa, nota.filial
                                        , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero
                                        , ex: ex
                                        , eventoWindowsLog: EventoWindowsLog
                                        , eventoWindowsFonte: EventoWindowsFonte);
                                    //Grava log no Auditoria de documento automático
                                    plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.DocumentoAutomaticoEletronico, ToString() + ".ProcessarNFSE", ex
                                        , nota.codigousuario.GetValueOrDefault(), 10, nota.grupo, nota.empresa, nota.filial
                                        , nota.unidade, nota.diferenciadornumero, nota.serie, nota.numero);
                                    erro = true;
                                }
                            }
                        }

                        // Runs for every note, but only changes the counter when erro is true.
                        // Example: a send answered with processing status Item2, for a note whose
                        // stored qtdtentativatransmissao is 3, leaves it at 4.
                        RegistraQtdDertentativasNfse(erro, pTransacao, plog, nota);
                    }//foreach
                }

            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarNFSE", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Registra a quantidade de tentativas, caso exista algum erro na transmissão
        /// </summary>
        /// <param name="pErro"></param>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        /// <param name="pNfse"></param>
        private void RegistraQtdDertentativasNfse(bool pErro, Transacao pTransacao, LogIncluir plog, notafiscalservico pNfse)
        {
            // When pErro is false the method does nothing.
            if (pErro)
            {
                try
                {
                    // A second repository on the same context re-reads the note by key, so the
                    // increment applies to the stored row rather than to the caller's object.
                    using (notafiscalservicoRepositorio repoNotaFiscalServico = new notafiscalservicoRepositorio(pTransacao.getContext()))
                    {
                        var notaFiscalServico = repoNotaFiscalServico.Find(pNfse.grupo, pNfse.empresa, pNfse.filial,
                            pNfse.unidade, pNfse.diferenciadornumero, pNfse.serie, pNfse.numero);

                        if (notaFiscalServico != null)
                        {
                            // Increments the stored value, for example from 0 to 1 after the first
                            // failed transmission.
                            notaFiscalServico.qtdtentativatransmissao = notaFiscalServico.qtdtentativatransmissao + 1;
                            // Atualizar is given the single field name qtdtentativatransmissao,
                            // and SaveAll persists the change at once, for each note rather than
                            // at the end of the batch.
                            repoNotaFiscalServico.Atualizar(notaFiscalServico, "qtdtentativatransmissao");
                            repoNotaFiscalServico.SaveAll();
                        }
                    }
                }
                catch (Exception)
                {
                    // The warning carries an empty message and not the exception. The failure does
                    // not propagate, so ProcessarNFSE goes on with its next note.
                    plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarNFSE", "", null, 10, pNfse.grupo
                    , pNfse.empresa, pNfse.filial, pNfse.unidade, pNfse.diferenciadornumero, pNfse.serie, pNfse.numero);
                }
            }
        }
        #endregion

        #region PEF
        /// <summary>
        /// Dispatcher loop: it finds PEFs to process and hands each grupo/empresa/filial group to
        /// its own worker thread, at most one thread per group at a time.
        /// </summary>
        public void ExecutarProcedimentoPEF()
        {
            // Holds the key of the last group visited. It is declared outside the loop and the try
            // block and is overwritten for each group.
            String cGefu = "";
            try
            {
                // bNonStop is re-read on every pass. Once it is cleared, the current pass
                // finishes, the sleep is skipped and the loop ends.
                while (bNonStop)
                {
                    // The dispatcher's transaction and log last for one pass only and are disposed
                    // at the end of the using block. Worker threads therefore create their own in
                    // ThreadPEF.
                    using (Transacao trans = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, trans.getContext());
                        trans.SetProcedureLog(plog.GravaLog);

                        RemoveThreadListaPEF(plog); //remove da lista as threads finalizadas

                        using (pagamentoeletronicofreteRepositorio repPEF = new pagamentoeletronicofreteRepositorio(trans.getContext()))
                        {
                            // Example: with DiaAnteriorProcessarDocumento at 5, dt is the current
                            // time minus 5 days. It is passed to the query as its date bound.
                            DateTime dt = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                            List<pagamentoeletronicofrete> listaPEF;
                            // Only NaoEnviado and Erro are requested, so PEFs in any other
                            // situation are never picked up by this loop.
                            List<int> listaSituacao = new List<int> { (int)enuSituacaoPEF.NaoEnviado, (int)enuSituacaoPEF.Erro };

                            //Listar todos os PEF com situacao NaoEnviado ou Erro
                            if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)//verifica se deve processar somente o tipo inserido na configuração
                                listaPEF = repPEF.BuscarPEFTipoInclusao(ParametroSistema.TipoInclusaoPEF, listaSituacao, dt);
                            else
                                listaPEF = repPEF.BuscarPEFTipoInclusao(null, listaSituacao, dt);

                            // An empty result dispatches nothing; the loop still sleeps before the
                            // next pass.
                            if (listaPEF.Count() > 0)
                            {
                                //Varre por Grupo, Empresa e Filial dos PEF
                                foreach (var item in listaPEF.GroupBy(x => new { x.grupo, x.empresa, x.filial })
                                    .Select(g => new { Grupo = g.Key.grupo, Empresa = g.Key.empresa, Filial = g.Key.filial, ListaPEF = g }))
                                {

                                    // Example: grupo 1, empresa 2, filial 3 gives "1.2.3".
                                    // Together with processo "PEF", this is the key used to check
                                    // whether a thread is already registered for the group.
                                    cGefu = $"{item.Grupo}.{item.Empresa}.{item.Filial}";

                                    //verifica se o processamento já está sendo feito para esse GEFu
                                    if (ControleExecucaoThreadPEF.Where(x => x.processo == "PEF" && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        // A group that already has a control entry is skipped this
                                        // pass. Its PEFs are queried again on a later pass if they
                                        // are still NaoEnviado or Erro.
                                        ControleEmissao ctrl = new ControleEmissao();
                                        ctrl.processo = "PEF";
                                        ctrl.controle = cGefu;
                                        ctrl.dtexecucao = DateTime.Now;
                                        // The lambda captures this iteration's item. ToList runs
                                        // on the new thread and copies the group's PEFs into the
                                        // list that ThreadPEF receives.
                                        ctrl.thrd = new Thread(() => this.ThreadPEF(item.Grupo, item.Empresa, item.Filial, item.ListaPEF.ToList()));
                                        ctrl.thrd.Start();
                                        ControleExecucaoThreadPEF.Add(ctrl);
                                        plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadPEF", ctrl.processo, ctrl.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // When processarPEF is false, the loop breaks after a single pass. It skips
                    // the sleep, and it also skips the cleanup below, because bNonStop is still
                    // true.
                    if (!ParametroSistema.processarPEF)
                        break;

                    // The pause length comes from BuscaTempoPadrao, using the configured default
                    // time and interval type. It is skipped if a stop was requested during the
                    // pass.
                    if (bNonStop) Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // The cleanup runs only when the loop ended because bNonStop was cleared. It is
                // given a null log because the last pass's transaction and log have already been
                // disposed.
                if (!bNonStop)
                {
                    //remover todas as threads se sair do loop do while
                    RemoveThreadListaPEF(null);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the dispatcher loop for good. It is written straight to the
                // Windows event log, since no LogIncluir outlives the pass.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }


        /// <summary>
        /// Processamento a parte dos PEFs (Pagamento eletrônico de frete)
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pFilial"></param>
        private void ThreadPEF(int pGrupo, int pEmpresa, int pFilial, List<pagamentoeletronicofrete> pPEF)
        {
            // Runs on a worker thread. The catch below keeps exceptions inside the thread, because
            // an unhandled exception on a .NET thread terminates the process.
            try
            {
                // Each worker opens its own Transacao and log, so it does not depend on the
                // dispatcher's context, which is disposed after each pass. ProcessarPEF receives
                // both.
                using(Transacao trans = new Transacao())
                {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, trans.getContext());
                        trans.SetProcedureLog(plog.GravaLog);
                        ProcessarPEF(pGrupo, pEmpresa, pFilial, pPEF, trans, plog);
                    }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        #endregion

        /// <summary>
        /// Prunes ControleExecucaoThreadNFSe. Finished threads are removed; running threads are
        /// kept, unless a stop was requested, in which case the caller waits for them.
        /// </summary>
        private void RemoveThreadListaNFSe(LogIncluir plog)
        {
            try
            {
                // The loop iterates over a copy made by ToList, so removing entries from the live
                // list does not break the enumeration.
                foreach (ControleEmissao item in ControleExecucaoThreadNFSe.ToList<ControleEmissao>())
                {
                    // A thread that is no longer alive is removed, and the removal is logged only
                    // when a log was given.
                    if (!item.thrd.IsAlive)//verifica se ainda está em execução
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadNFSe", item.processo, item.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }

                        ControleExecucaoThreadNFSe.Remove(item);
                    }
                    else if (!bNonStop)//se esta parando o serviço
                    {
                        // Join blocks the caller until the thread ends, so during shutdown this
                        // call waits for each running thread in turn. These removals are not
                        // logged.
                        item.thrd.Join(); //aguarda o término da thread
                        ControleExecucaoThreadNFSe.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // When plog is null, a failure during pruning is swallowed without any record.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadNFSe", null, null, null, null, null, null, null, null, null, null
                        , ex: ex, eventoWindowsLog: EventoWindowsLog, eventoWindowsFonte: EventoWindowsFonte);
                }
            }
        }
    }
}

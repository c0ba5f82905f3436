/*
 * Runs two background jobs: fetching the XML of recipient manifestation (MDe) events and
 * dispatching per-branch NFSe processing threads. ExecutarProcedimentoNFSe loops while bNonStop is
 * set. On each pass it opens a Transacao with its own LogIncluir, queries pending service
 * invoices, groups them by grupo/empresa/filial, and starts one ThreadNFSE for each group not
 * already in ControleExecucaoThreadNFSe. ThreadNFSE and ThreadNFe_EventoMDE_Download each open
 * their own Transacao and log before calling the processing method.
 * ProcessarNFe_EventoMDE_Download walks registered events and either marks a manifestation as done
 * or calls the web service, counting attempts. RemoveThreadListaMDe prunes
 * ControleExecucaoThreadMDe.
 */
using Newtonsoft.Json.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Thread entry point for MDe downloads. It creates a fresh Transacao and LogIncluir on the
        /// calling thread and hands both to ProcessarNFe_EventoMDE_Download; anything that escapes,
        /// including a failure building the transaction itself, goes to the Windows event log
        /// because no LogIncluir may exist yet.
        /// </summary>
        private void ThreadNFe_EventoMDE_Download(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicoeventoregistrado> pMDe)
        {
            try
            {
                using (Transacao db1 = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, db1.getContext());
                    // Registers the log's GravaLog with the transaction before any processing
                    // starts, so the processing method receives an already wired pair.
                    db1.SetProcedureLog(plog.GravaLog);
                    ProcessarNFe_EventoMDE_Download(pGrupo, pEmpresa, pFilial, pMDe, db1, plog);
                }

            }
            catch (Exception e)
            {
                // Only reached for errors outside ProcessarNFe_EventoMDE_Download's own catches,
                // such as constructing Transacao or LogIncluir.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
            
        }

        /// <summary>
        /// Requires a usable pTransacao and a non-null plog, which every branch, including the
        /// outer catch, writes to. Each event runs in its own try, so one failing event is logged
        /// and the loop moves on to the next; the outer catch covers the configuration lookup and a
        /// null pMDe.
        /// </summary>
        public void ProcessarNFe_EventoMDE_Download(int pGrupo, int pEmpresa, int pFilial, List<documentoeletronicoeventoregistrado> pMDe, Transacao pTransacao, LogIncluir plog)
        {
            String cLog = "";
            try
            {
                empresa_configuracao EmpresaConfiguracao = null;
                // The configuration is read only to check that it exists; none of its fields are
                // used further down, and its repository is disposed right away.
                using (empresa_configuracaoRepositorio db = new empresa_configuracaoRepositorio(pTransacao.getContext()))
                {
                    EmpresaConfiguracao = db.Find(pGrupo, pEmpresa);
                }

                // Without a configuration for grupo/empresa, a warning is logged and no event in
                // pMDe is touched.
                if (EmpresaConfiguracao == null)
                {
                    cLog = String.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.",
                        pGrupo, pEmpresa);
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarNFe_EventoMDE", cLog);
                    return;
                }

                // An empty list does nothing; every event is processed with the same transaction
                // context.
                foreach (documentoeletronicoeventoregistrado evento in pMDe)
                {                
                    // Built on every iteration and declared outside the inner try so the catch
                    // below can report which endpoint was in use.
                    String uriOrigem = cUrlWebService + "DrateVio/EDIWS/DrateVioVirtual2.asmx";
                    try
                    {
                        using (var nfeWS = new WS.Drateviovirtual2.DrateVioVirtual2())
                        {
                            nfeWS.Url = uriOrigem;

                            using (manifestacaodestinatarioRepositorio MDeRepo = new manifestacaodestinatarioRepositorio(pTransacao.getContext()))
                            {
                                // Matches the manifestation by its sequencia against the event's
                                // numerosequenciadocumento; all matches are materialized and only
                                // the first is used, so duplicates beyond it are ignored.
                                manifestacaodestinatario MDe = MDeRepo.Get(x => x.sequencia == evento.numerosequenciadocumento).ToList().FirstOrDefault();
                                if (MDe != null)
                                {
                                    using (xmldocumentoeletronicoRepositorio xmlRepo = new xmldocumentoeletronicoRepositorio(pTransacao.getContext()))
                                    {
                                        // Looks for XML already stored under the manifestation's
                                        // access key; when found, no web service call is made for
                                        // this event.
                                        xmldocumentoeletronico xmlEntrada = xmlRepo.Get(x => x.chaveacesso == MDe.chaveacesso).ToList().FirstOrDefault();
                                        if (xmlEntrada != null)
                                        {
                                            // Sets efetuadordownloadxml to 3, resets the attempt
                                            // counter, and persists only those two columns through
                                            // Atualizar followed by SaveAll.
                                            MDe.efetuadordownloadxml = 3;
                                            MDe.qtdtentativadownloadxml = 0;
                                            MDeRepo.Atualizar(MDe, new String[] { "efetuadordownloadxml", "qtdtentativadownloadxml" });
                                            MDeRepo.SaveAll();

                                            cLog = String.Format("Chave de acesso: {0}, já está disponível para grupo: {1}, empresa: {2}.",
                                                MDe.chaveacesso,
                                                MDe.grupo,
                                                MDe.empresa);
                                            // Every log call in this loop carries entry event 141
                                            // plus the event's
                                            // grupo/empresa/filial/unidade/sequence keys, tying
                                            // the log row to the originating event.
                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarNFe_EventoMDE_Download", cLog,
                                                documentoeletronicoentradaevento: 141,
                                                documentoeletronicoeventogrupo: evento.grupodocumento,
                                                documentoeletronicoeventoempresa: evento.empresadocumento,
                                                documentoeletronicoeventofilial: evento.filialdocumento,
                                                documentoeletronicoeventounidade: evento.unidadedocumento,
                                                documentoeletronicoentradasequenciaevento: evento.numerosequenciadocumento);
                                        }
                                        else
                                        {
                                            // Incremented in memory before the call. If
                                            // DownloadNFeDistribuicaoDFe throws, control jumps to
                                            // the catch without reaching either Atualizar below;
                                            // for example, a counter of 2 becomes 3 here and is
                                            // saved as 3 by either branch that follows.
                                            MDe.qtdtentativadownloadxml = MDe.qtdtentativadownloadxml + 1;

                                            WS.Drateviovirtual2.RetornoDrateVioVirtual2Simples Ret = nfeWS.DownloadNFeDistribuicaoDFe(MDe.grupo,
                                                                                                    MDe.empresa,
                                                                                                    MDe.filial,
                                                                                                    MDe.chaveacesso);
                                            // CodigoRetorno is a boolean; false means the service
                                            // reported failure, and DescricaoRetorno supplies the
                                            // text for the log.
                                            if (!Ret.CodigoRetorno)
                                            {
                                                // On failure only the counter is written, so
                                                // efetuadordownloadxml keeps its previous value.
                                                MDeRepo.Atualizar(MDe, new String[] { "qtdtentativadownloadxml" });
                                                MDeRepo.SaveAll();                                        

                                                cLog = "Erro (Retorno do EDIWS método \"DownloadNFeDistribuicaoDFe\" paramêtros(" + MDe.grupo + "," + MDe.empresa + "," + MDe.filial + "," + MDe.chaveacesso + ")): " + Ret.DescricaoRetorno;
                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarNFe_EventoMDE_Download", cLog,
                                                documentoeletronicoentradaevento: 141,
                                                documentoeletronicoeventogrupo: evento.grupodocumento,
                                                documentoeletronicoeventoempresa: evento.empresadocumento,
                                                documentoeletronicoeventofilial: evento.filialdocumento,
                                                documentoeletronicoeventounidade: evento.unidadedocumento,
                                                documentoeletronicoentradasequenciaevento: evento.numerosequenciadocumento);

                                            }
                                            else
                                            {
                                                // On success both columns are written. Unlike the
                                                // already-stored branch above, the counter is not
                                                // reset and keeps its incremented value.
                                                MDe.efetuadordownloadxml = 3;
                                                MDeRepo.Atualizar(MDe, new String[] { "efetuadordownloadxml", "qtdtentativadownloadxml" });
                                                MDeRepo.SaveAll();

                                                cLog = "Efetuada consulta com sucesso, método \"DownloadNFeDistribuicaoDFe\" paramêtros("+ MDe.grupo +"," + MDe.empresa +"," + MDe.filial + "," + MDe.chaveacesso + ")): " + Ret.DescricaoRetorno;
                                                plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, this.ToString() + ".ProcessarNFe_EventoMDE_Download", cLog,
                                                documentoeletronicoentradaevento: 141,
                                                documentoeletronicoeventogrupo: evento.grupodocumento,
                                                documentoeletronicoeventoempresa: evento.empresadocumento,
                                                documentoeletronicoeventofilial: evento.filialdocumento,
                                                documentoeletronicoeventounidade: evento.unidadedocumento,
                                                documentoeletronicoentradasequenciaevento: evento.numerosequenciadocumento);

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // No manifestation with that sequence: the event is only
                                    // logged as a warning and nothing is updated.
                                    cLog = String.Format("Manifestação destinatário de sequência: {0}, não foi encontrada.",
                                                evento.numerosequenciadocumento);
                                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, this.ToString() + ".ProcessarNFe_EventoMDE_Download", cLog,
                                                    documentoeletronicoentradaevento: 141,
                                                    documentoeletronicoeventogrupo: evento.grupodocumento,
                                                    documentoeletronicoeventoempresa: evento.empresadocumento,
                                                    documentoeletronicoeventofilial: evento.filialdocumento,
                                                    documentoeletronicoeventounidade: evento.unidadedocumento,
                                                    documentoeletronicoentradasequenciaevento: evento.numerosequenciadocumento);

                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The message holds just the URL; the exception itself, plus the Windows
                        // log name and source, are passed separately to GravarLog.
                        cLog = String.Format("Url WebService: {0}.", 
                                                uriOrigem);
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarNFe_EventoMDE_Download", cLog, 
                                                documentoeletronicoentradaevento: 141,
                                                documentoeletronicoeventogrupo: evento.grupodocumento,
                                                documentoeletronicoeventoempresa: evento.empresadocumento,
                                                documentoeletronicoeventofilial: evento.filialdocumento,
                                                documentoeletronicoeventounidade: evento.unidadedocumento,
                                                documentoeletronicoentradasequenciaevento: evento.numerosequenciadocumento,
                                                Exception: e,
                                                Fonte: EventoWindowsFonte,
                                                Log: EventoWindowsLog);
                    }
                }
            }
            catch (Exception e1)
            {
                // Catches failures outside the per-event try, logging the exception together with
                // the Windows log name and source.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, this.ToString() + ".ProcessarNFe_EventoMDE_Download", e1, true, EventoWindowsLog, EventoWindowsFonte);
            }
                
        }

        /// <summary>
        /// Iterates over a ToList copy because removing from ControleExecucaoThreadMDe while
        /// enumerating the list itself would throw. plog may be null, in which case nothing is
        /// logged.
        /// </summary>
        private void RemoveThreadListaMDe(LogIncluir plog)
        {
            try
            {
                foreach  (ControleEmissao thr in ControleExecucaoThreadMDe.ToList())
                {
                    // Finished threads are always removed, whatever bNonStop is.
                    if ((!thr.thrd.IsAlive))
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThreadMDe", thr.processo, thr.controle, log: "REMOVIDO");
                        }
                        ControleExecucaoThreadMDe.Remove(thr);
                    }
                    else if (!bNonStop)
                    {
                        // During shutdown (bNonStop false) a live thread is waited for with no
                        // timeout, so this call blocks until that thread ends; while running, live
                        // threads are left in the list.
                        thr.thrd.Join();
                        ControleExecucaoThreadMDe.Remove(thr);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are swallowed here and logged only when a log was supplied.
                if (plog != null)
                {
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, "ControleExecucaoThreadMDe", Exception: e, Fonte: EventoWindowsFonte, Log: EventoWindowsLog);
                }
            }
        }

        /// <summary>
        /// Main NFSe dispatch loop: runs until bNonStop clears, or after a single pass when
        /// ParametroSistema.processarNFSe is false. Each pass uses a new Transacao and LogIncluir,
        /// disposed before the pause between passes.
        /// </summary>
        private void ExecutarProcedimentoNFSe()
        {
            // Declared outside the loop and reused as the "grupo.empresa.filial" key for each
            // group.
            string cGefu = "";
            try
            {
                while (bNonStop)
                {
                    using (Transacao db = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, db.getContext());
                        db.SetProcedureLog(plog.GravaLog);

                        // Called at the start of each pass with that pass's log, before the
                        // tracking list is consulted in the duplicate check below.
                        RemoveThreadListaNFSe(plog);


                        using (notafiscalservicoRepositorio Rep = new notafiscalservicoRepositorio(db.getContext()))
                        {
                            // For example, with DiaAnteriorProcessarDocumento = 3, dtProcessar is
                            // three days before now; it is passed as DataAntesProcessar in both
                            // query variants.
                            DateTime dtProcessar = DateTime.Now.AddDays(-1 * ParametroSistema.DiaAnteriorProcessarDocumento);
                            List<notafiscalservico> Nota;
                            // Inclusion types 1 and 5 are sent in both branches; the specific-type
                            // flag only adds ParametroSistema.TipoInclusaoNFSe.
                            List<int> ListaTipoInclusao = new List<int>() { 1, 5 };
                            if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                            {
                                Nota = Rep.BuscarNFSeTipoInclusao(tipoInclusao: ParametroSistema.TipoInclusaoNFSe,
                                                                    ListaTipoInclusao: ListaTipoInclusao,
                                                                    DataAntesProcessar: dtProcessar);
                            }
                            else
                            {
                                Nota = Rep.BuscarNFSeTipoInclusao(ListaTipoInclusao: ListaTipoInclusao,
                                                                        DataAntesProcessar: dtProcessar);
                            }
                            

                            if (Nota.Count() > 0)
                            {
                                // Groups the notes by grupo/empresa/filial, so each group is a
                                // candidate for one thread holding all of its notes.
                                foreach (var item in (from x in Nota
                                                        group x by new { x.grupo, x.empresa, x.filial }
                                                        into y
                                                        select new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, LstNotaFiscalServico = y }))
                                {
                                    // For example, grupo 1, empresa 2, filial 3 gives the key
                                    // "1.2.3".
                                    cGefu = String.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    // A group whose key is already tracked is skipped, so at most
                                    // one tracked thread exists per key; its new notes wait for a
                                    // later pass.
                                    if (ControleExecucaoThreadNFSe.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        ControleEmissao ctrlEmissao = new ControleEmissao();
                                        ctrlEmissao.processo = "NFSE";
                                        ctrlEmissao.controle = cGefu;
                                        ctrlEmissao.dtexecucao = DateTime.Now;
                                        // The lambda captures the current group, and ToList runs
                                        // when the thread executes the lambda, producing that
                                        // thread's own list of notes.
                                        ctrlEmissao.thrd = new Thread(() => ThreadNFSE(pGrupo: item.Grupo,
                                                                                       pEmpresa: item.Empresa,
                                                                                       pFilial: item.Filial,
                                                                                       pNotaFiscalServico: item.LstNotaFiscalServico.ToList()));
                                        // The thread starts before it is added to the tracking
                                        // list, and the log records it as added.
                                        ctrlEmissao.thrd.Start();
                                        ControleExecucaoThreadNFSe.Add(ctrlEmissao);

                                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, "ControleExecucaoThreadNFSe", ctrlEmissao.processo, ctrlEmissao.controle, log: "ADICIONADO");

                                    }
                                }
                            }
                        }

                    }
                    // With processarNFSe off, the loop exits after this one pass; otherwise it
                    // sleeps for the interval from BuscaTempoPadrao, but only while still running.
                    if (!ParametroSistema.processarNFSe)
                    {
                        break;
                    }
                    else if (bNonStop)
                    {
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                    }
                }
                // Reached when a stop was requested; called with a null log because each pass's
                // transaction and log have already been disposed.
                if (!bNonStop)
                {
                    RemoveThreadListaNFSe(null);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole loop. No further passes run, and the error goes
                // only to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
            
        }

        /// <summary>
        /// Thread entry point for one NFSe group. Like the MDe entry above, it builds its own
        /// Transacao and LogIncluir and passes them with the group's notes to ProcessarNFSE;
        /// anything that escapes goes to the Windows event log.
        /// </summary>
        private void ThreadNFSE(int pGrupo, int pEmpresa, int pFilial, List<notafiscalservico> pNotaFiscalServico)
        {
            try
            {
                using (Transacao db1 = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, db1.getContext());
                    // Wires the log into the transaction before ProcessarNFSE receives them.
                    db1.SetProcedureLog(plog.GravaLog);
                    ProcessarNFSE(pGrupo, pEmpresa, pFilial, pNotaFiscalServico, db1, plog);
                }

            }
            catch (Exception e)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
            
            
        }
    }
}

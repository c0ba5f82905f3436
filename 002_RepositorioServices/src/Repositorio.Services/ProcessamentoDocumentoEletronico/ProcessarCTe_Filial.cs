/*
 * Takes queued electronic transport documents for one branch and tries to carry each one's
 * transmission batch forward. ThreadCTe200FilialDoc is the thread entry point: it opens a
 * transaction, ties a database log to it, and calls ProcessarCTe200FilialDoc. That method asks a
 * database function for each document's batch, loads the batch row, and then either hands it to
 * Transmitir or deletes the document's queue row. RemoveThreadListaCTeFilialDoc is called
 * separately to prune ControleExecucaoThreadCTeFilialDoc, the public list of thread records,
 * dropping entries whose threads have ended.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
    }

    public class ProcessarCTe_Filial
    {
        /// <summary>
        /// Settings and the two service URLs are kept only to build a new Transmitir on each
        /// ProcessarCTe200FilialDoc call.
        /// </summary>
        private Repositorio.Services.Maintenance.ZaldeTor ParametroSistema;
        private string cUrlWebService;
        private string cUrlWebServiceSolreZo;
        /// <summary>
        /// A plain List that callers fill with thread records; RemoveThreadListaCTeFilialDoc
        /// removes entries from it in place.
        /// </summary>
        public List<ControleEmissao> ControleExecucaoThreadCTeFilialDoc = new List<ControleEmissao>();
        private static string EventoWindowsLog = "ZaldeTor";
        private static string EventoWindowsFonte = "ServicoProcessarDocumentoEletronico";

        public ProcessarCTe_Filial(Maintenance.ZaldeTor pParametroSistema, string pUrlWebService, string pUrlWebServiceSolreZo)
        {
            ParametroSistema = pParametroSistema;
            cUrlWebService = pUrlWebService;
            cUrlWebServiceSolreZo = pUrlWebServiceSolreZo;
        }

        /// <summary>
        /// The transaction and its log live only for this call, so the queue-row deletions and the
        /// batch work share one context. An exception that escapes the method, such as one raised
        /// while building the transaction or log, goes to the Windows event log.
        /// </summary>
        public void ThreadCTe200FilialDoc(int pGrupo, int pEmpresa, int pFilial, List<Entidades.Repositorios.processarconhecimento> pListDoc)
        {
            try
            {
                using (var VarTransacao = new Transacao())
                {
                    Repositorio.Services.Maintenance.LogIncluir plog = new Repositorio.Services.Maintenance.LogIncluir(Repositorio.Services.Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, VarTransacao.getContext(), false, false, false, false, false);
                    // Registers the log's GravaLog with the transaction so the transaction can
                    // write through the same log object.
                    VarTransacao.SetProcedureLog(plog.GravaLog);
                    ProcessarCTe200FilialDoc(VarTransacao, plog, pGrupo, pEmpresa, pFilial, pListDoc);
                }
            }
            catch (System.Exception ex)
            {
                Repositorio.Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Each document is handled in its own try block, so one failure is logged and the loop
        /// goes on to the next item. Documents that are skipped, or whose batch row is not found,
        /// keep their queue row and can be picked up again on a later run.
        /// </summary>
        public void ProcessarCTe200FilialDoc(Transacao pTransacao, Maintenance.LogIncluir plog, int pGrupo
           , int pEmpresa, int pFilial, List<processarconhecimento> pListDoc)
        {
            string cLog = string.Empty;
            Transmitir Transmitir = null;
            try
            {
                // Built once per call and reused for every document in the list.
                Transmitir = new Transmitir(ParametroSistema, cUrlWebService, cUrlWebServiceSolreZo);

                foreach (Entidades.Repositorios.processarconhecimento item in pListDoc)
                {
                    try
                    {
                        bool lGeraLote = false;
                        fnc_cte_documentoeletronicolote_insert objfnc_cte_documentoeletronicolote_insert = null;
                        using (var wFunc = new fnc_cte_documentoeletronicolote_insertFuncao(pTransacao.getContext()))
                        {
                            // The leading 6 is the same value that every log call below passes in
                            // the same position. The function's result drives the three checks
                            // that follow.
                            objfnc_cte_documentoeletronicolote_insert = wFunc.Executar(6, item.grupo, item.empresa, item.filial, item.unidade, item.diferenciadornumero, item.serie, item.numero, 1, 1, 2);
                        }

                        // A null result, an error flag, or a missing batch number each log a
                        // Warning and skip the document with continue. The queue row is left in
                        // place in all three cases.
                        if (objfnc_cte_documentoeletronicolote_insert == null)
                        {
                            cLog = "Processo Abortado! Não foi possível localizar o lote do documento.";
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning
                                , "ProcessarCTe200FilialDoc", cLog
                                , null, 6, item.grupo, item.empresa, item.filial
                                , item.unidade, item.diferenciadornumero, item.serie, item.numero
                                , null, null, null, null, null);
                            continue;
                        }

                        if (objfnc_cte_documentoeletronicolote_insert.erro)
                        {
                            cLog = String.Format("Processo Abortado! Ocorreu um erro ao gerar o lote do documento: {0}"
                                , objfnc_cte_documentoeletronicolote_insert.mensagem);
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning
                                , "ProcessarCTe200FilialDoc", cLog
                                , null, 6, item.grupo, item.empresa, item.filial
                                , item.unidade, item.diferenciadornumero, item.serie, item.numero
                                , null, null, null, null, null);
                            continue;
                        }

                        if (objfnc_cte_documentoeletronicolote_insert.numerolote == null)
                        {
                            cLog = "Processo Abortado! Não foi possível localizar o lote do documento.";
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning
                                , "ProcessarCTe200FilialDoc", cLog
                                , null, 6, item.grupo, item.empresa, item.filial
                                , item.unidade, item.diferenciadornumero, item.serie, item.numero
                                , null, null, null, null, null);
                            continue;
                        }

                        Entidades.Repositorios.documentoeletronicolote documentoeletronicolote = null;
                        using (var repo = new documentoeletronicoloteRepositorio(pTransacao.getContext()))
                        {
                            // Finds the batch by type, group, company, state and batch number from
                            // the function's result. If no row matches, lGeraLote stays false and
                            // the queue row is kept.
                            documentoeletronicolote = repo.Get(x => x.tipodocumento == objfnc_cte_documentoeletronicolote_insert.tipodocumento
                                 && x.grupo == objfnc_cte_documentoeletronicolote_insert.grupo
                                 && x.empresa == objfnc_cte_documentoeletronicolote_insert.empresa
                                 && x.uf == objfnc_cte_documentoeletronicolote_insert.uf
                                 && x.numerolote == objfnc_cte_documentoeletronicolote_insert.numerolote)
                                 .FirstOrDefault();
                        }

                        if (documentoeletronicolote != null)
                        {
                            // The attempt limit is checked before the status. A batch with 3 or
                            // more attempts therefore gets its queue row deleted without being
                            // sent again, even if its situacao is 1 or 2.
                            if (documentoeletronicolote.qtdtentativatransmissao >= 3) //  NÚMERO DE TENTATIVAS
                            {
                                lGeraLote = true;
                            }
                            else if (documentoeletronicolote.situacao == 1)
                            {
                                // Status 1 sends the batch itself.
                                Transmitir.processarLote(documentoeletronicolote, pTransacao, plog);
                            }
                            else if (documentoeletronicolote.situacao == 2)
                            {
                                // Status 2 takes the path that handles the reply to an earlier
                                // send. A null is passed as the second argument and true as the
                                // last.
                                Transmitir.processarRetornoEnvioLote(documentoeletronicolote, null, pTransacao, plog, true);
                            }
                            else
                                lGeraLote = true;

                        }

                        // Reached for batches past the attempt limit or with any status other than
                        // 1 or 2. The row is looked up again by id and deleted only if it still
                        // exists, so a row already removed is not an error.
                        if (lGeraLote)
                        {
                            using (var repo = new processarconhecimentoRepositorio(pTransacao.getContext()))
                            {
                                Entidades.Repositorios.processarconhecimento lObj = repo.Find(item.id);
                                if (lObj != null)
                                {
                                    repo.Excluir(lObj);
                                    repo.SaveAll();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Error
                                , "ProcessarCTe200FilialDoc", null
                                , null, 6, item.grupo, item.empresa, item.filial
                                , item.unidade, item.diferenciadornumero, item.serie, item.numero
                                , null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-item loop reach this catch, for example while
                // building Transmitir. The log gets the branch parameters instead of the
                // document's fields.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error
                                , "ProcessarCTe200FilialDoc", null
                                , null, 6, pGrupo, pEmpresa, pFilial, null, null, null, null
                                , null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Walks a copy of the list made with ToList, so removing entries from the live list does
        /// not break the foreach. An entry is removed when its thread is null or no longer alive.
        /// plog may be null, and in that case nothing is logged.
        /// </summary>
        public void RemoveThreadListaCTeFilialDoc(Maintenance.LogIncluir plog)
        {
            // Records the last step reached, so the error log shows where a failure happened. For
            // example, a value of 5 means the failure came while removing an entry.
            int iSeq = 0;
            try
            {
                iSeq = 1;
                var lorigem = ControleExecucaoThreadCTeFilialDoc.ToList();
                iSeq = 2;
                foreach (var item in lorigem)
                {
                    try
                    {
                        iSeq = 3;
                        if (item.thrd == null || item.thrd.IsAlive == false)
                        {
                            iSeq = 4;
                            if (plog != null)
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug
                                                , "ControleExecucaoThreadCTeFilialDoc", item.processo, item.controle
                                                , null, item.grupo, item.empresa, item.filial, null, null, null, null, "REMOVIDO", item.dtexecucao);
                            iSeq = 5;
                            // Removal is logged first at Debug level with the entry's process,
                            // control, ids and run time, together with the text "REMOVIDO".
                            ControleExecucaoThreadCTeFilialDoc.Remove(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (plog != null)
                            plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error
                                         , "ControleExecucaoThreadCTeFilialDoc.Item", null, null, null, null, null, null, null, iSeq
                                         , null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        iSeq = 6;
                        // An entry that throws while being checked is also removed, so it is not
                        // retried on the next pass.
                        ControleExecucaoThreadCTeFilialDoc.Remove(item);
                    }
                }
                iSeq = 7;

            }
            catch (Exception ex)
            {
                if (plog != null)
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error
                                 , "ControleExecucaoThreadCTeFilialDoc", null, null, null, null, null, null, null, iSeq
                                 , null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// One record in ControleExecucaoThreadCTeFilialDoc, pairing a thread with the process,
        /// control text, group, company, branch and run time written to the removal log.
        /// </summary>
        public class ControleEmissao
        {
            public string processo { get; set; }

            public string controle { get; set; }

            public System.DateTime dtexecucao { get; set; }

            public int? grupo { get; set; }

            public int? empresa { get; set; }

            public int? filial { get; set; }

            /// <summary>
            /// A null value is treated the same as a finished thread, and the entry is removed on
            /// the next pass.
            /// </summary>
            public System.Threading.Thread thrd { get; set; }
        }
    }
}

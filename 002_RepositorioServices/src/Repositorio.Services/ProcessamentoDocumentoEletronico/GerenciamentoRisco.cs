/*
 * Runs a polling loop that, while bNonStop holds, opens a transaction, reads pending
 * risk-management records and pending pre-risk-management document records, groups each set by
 * group, company and branch, and starts one worker thread per key not already tracked in
 * ControleExecucaoThreadGR. Each pass first calls RemoveThreadListaGR with that pass's log, before
 * the tracking list is checked for existing keys. The started threads run
 * ExecutaGerenciamentoRisco or ExecutaGerarDocumentoAutomaticoPreGR, and the key is not passed to
 * them. The loop ends after one pass if processarGerenciamentoRisco is false, and any exception
 * ends it and is written to the Windows event log.
 */
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {

        /// <summary>
        /// Executar procedimento registro processamento gr
        /// </summary>
        public void ExecutarProcedimentoGerenciamentoRisco()
        {
            // Holds the most recently built "grupo.empresa.filial" key and is reused by both
            // grouping loops.
            string cGefu = "";
            try
            {
                while (bNonStop)
                {
                    using (Transacao t = new Transacao())
                    {
                        // The log is bound to this pass's transaction context and registered as
                        // the transaction's procedure log, so it is valid only inside this using
                        // block.
                        LogIncluir LOG = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                        t.SetProcedureLog(LOG.GravaLog);
                        // Runs at the start of every pass, before either query, so the checks
                        // below see the list as this call leaves it.
                        RemoveThreadListaGR(LOG);
                        
                        // The cutoff keeps the current time of day: with
                        // DiaAnteriorProcessarDocumento = 5 at 14:00 on the 10th, only records
                        // included at or after 14:00 on the 5th are read.
                        DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                        List<Repositorio.Entidades.Repositorios.gerenciamentorisco> lstGerenciamentoRisco;
                        using (gerenciamentoriscoRepositorio gerenciamentoRiscoRepositorio = new gerenciamentoriscoRepositorio(t.getContext()))
                        {
                            // Both branches select tipoemissao 1, situacao 1, fewer than 3
                            // transmission attempts and dtinc at or after the cutoff; this flag
                            // also limits tipoinclusao to the values in TipoInclusaoGR.
                            if (ParametroSistema.processarSomenteTipoInclusaoEspecifica)
                                lstGerenciamentoRisco = gerenciamentoRiscoRepositorio.Get(
                                   x => x.tipoemissao == 1 && x.situacao == 1 && x.dtinc >= dtInclusaoFiltro
                                   && x.qtdtentativatransmissaogr < 3 && ParametroSistema.TipoInclusaoGR.Contains(x.tipoinclusao))
                                   .OrderBy(x => x.grupodocumentoorigem)
                                   .ThenBy(x => x.empresadocumentoorigem)
                                   .ThenBy(x => x.filialdocumentoorigem)
                                   .ThenBy(x => x.unidadedocumentoorigem).ToList();
                            else
                                lstGerenciamentoRisco = gerenciamentoRiscoRepositorio.Get(
                                   x => x.tipoemissao == 1 && x.situacao == 1 && x.qtdtentativatransmissaogr < 3 && x.dtinc >= dtInclusaoFiltro)
                                   .OrderBy(x => x.grupodocumentoorigem)
                                   .ThenBy(x => x.empresadocumentoorigem)
                                   .ThenBy(x => x.filialdocumentoorigem)
                                   .ThenBy(x => x.unidadedocumentoorigem).ToList();

                            // An empty result skips thread creation for this pass.
                            if (lstGerenciamentoRisco.Count() > 0)
                            {
                                // Iterar e criar as thread p/ execução
                                foreach (var item in lstGerenciamentoRisco.GroupBy(x => new { x.grupodocumentoorigem, x.empresadocumentoorigem, x.filialdocumentoorigem }).Select(y => new { Grupo = y.Key.grupodocumentoorigem, Empresa = y.Key.empresadocumentoorigem, Filial = y.Key.filialdocumentoorigem, y }))
                                {
                                    // Group 1, company 2, branch 3 gives "1.2.3"; unit is ordered
                                    // but not part of the key, so all units of one branch share
                                    // one key.
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

#region New Code
                                    // A match means a thread entry for this branch already exists,
                                    // so none is started; detection depends on the enum name's
                                    // text equaling the literal stored in processo below.
                                    if (ControleExecucaoThreadGR.Where(x => x.processo == RegistroExecucao.GERENCIAMENTORISCO.ToString() && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        //Criar as Thread por Grupo Empresa Filial
                                        var controleExecucaoGR = new ControleEmissao();
                                        controleExecucaoGR.processo = "GERENCIAMENTORISCO";
                                        controleExecucaoGR.controle = cGefu;
                                        controleExecucaoGR.dtexecucao = DateTime.Now;
                                        // The delegate captures nothing from the group, so the
                                        // thread does not receive cGefu or the grouped records.
                                        controleExecucaoGR.thrd = new System.Threading.Thread(delegate () { ExecutaGerenciamentoRisco(); });
                                        controleExecucaoGR.thrd.Start();
                                        // The entry is added only after Start, so every entry
                                        // added here refers to a started thread.
                                        ControleExecucaoThreadGR.Add(controleExecucaoGR);
                                    
                                        // Logged at Debug level only when a new thread entry is
                                        // added, not when a key is skipped.
                                        LOG.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadGR", controleExecucaoGR.processo, controleExecucaoGR.controle, descricao: "ADICIONADO");
                                    }
#endregion
                                }
                            }
                        }

                         using (gerardocumentoautomatico_pregerenciamentoriscoRepositorio gerarDocumentoAutomaticoPreGRRepositorio = new gerardocumentoautomatico_pregerenciamentoriscoRepositorio(t.getContext()))
                        {
                            // The pre-risk query has no tipoemissao or tipoinclusao filter and
                            // counts attempts in qtdtentativatransmissaopregr, using the same
                            // cutoff as above.
                            List<gerardocumentoautomatico_pregerenciamentorisco> lstGerarDocumentoAutomaticoPreGR = gerarDocumentoAutomaticoPreGRRepositorio.Get(
                                                                                                                        x => x.situacao == 1
                                                                                                                        && x.dtinc >= dtInclusaoFiltro
                                                                                                                        && x.qtdtentativatransmissaopregr < 3)
                                                                                                                        .OrderBy(x => x.grupo)
                                                                                                                        .ThenBy(x => x.empresa)
                                                                                                                        .ThenBy(x => x.filial)
                                                                                                                        .ThenBy(x => x.unidade)
                                                                                                                        .ToList();

                            if (lstGerarDocumentoAutomaticoPreGR.Count() > 0)
                            {
                                // Iterar e criar as thread p/ execução
                                foreach (var item in lstGerarDocumentoAutomaticoPreGR.GroupBy(x => new { x.grupo, x.empresa, x.filial }).Select(y => new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, y }))
                                {
                                    cGefu = string.Format("{0}.{1}.{2}", item.Grupo, item.Empresa, item.Filial);

                                    #region New Code
                                    // Entries from both processes share one list and are told
                                    // apart by processo, so a branch can have one risk thread and
                                    // one pre-risk thread at the same time.
                                    if (ControleExecucaoThreadGR.Where(x => x.processo == RegistroExecucao.PREGERENCIAMENTORISCO.ToString() && x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        //Criar as Thread por Grupo Empresa.Filial
                                        var controleExecucaoPreGR = new ControleEmissao();
                                        controleExecucaoPreGR.processo = "PREGERENCIAMENTORISCO";
                                        controleExecucaoPreGR.controle = cGefu;
                                        controleExecucaoPreGR.dtexecucao = DateTime.Now;
                                        // As with the risk thread, the key and grouped records are
                                        // not passed to the worker.
                                        controleExecucaoPreGR.thrd = new System.Threading.Thread(delegate () { ExecutaGerarDocumentoAutomaticoPreGR(); });
                                        controleExecucaoPreGR.thrd.Start();
                                        ControleExecucaoThreadGR.Add(controleExecucaoPreGR);

                                        LOG.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadPreGR", controleExecucaoPreGR.processo, controleExecucaoPreGR.controle, descricao: "ADICIONADO");
                                    }
                                    #endregion
                                }
                            }
                        }
                    }

                    // Checked after the transaction is disposed; when false, the loop runs one
                    // pass and skips the sleep.
                    if (!ParametroSistema.processarGerenciamentoRisco) break;
                    // Rechecked so a stop requested during the pass is not delayed by the sleep
                    // interval from BuscaTempoPadrao.
                    if (bNonStop)
                        System.Threading.Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // Called with null because the transaction-bound log was disposed with the last
                // pass.
                if (!bNonStop) RemoveThreadListaGR(null);

            }
            catch (Exception e)
            {
                // Any exception from a pass ends the loop and the method returns without retrying.
                Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, e);
            }
        }

    }
}

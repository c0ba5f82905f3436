/*
 * Runs three kinds of background work. ProcessarREINF reads pending REINF declarations in two
 * passes and sends each one to the EFDReinf web service, using the access key from the
 * group/company configuration. ThreadSemParar repeats ProcessarSemParar, which imports the toll
 * voucher extract for every active company. ExecutarProcedimentoTrocaNro starts one worker thread
 * per enabled document kind that has no entry in ControleExecucaoThreadTrocaNro. Database work
 * goes through the Transacao the caller passes in. Failures are logged through LogIncluir or the
 * Windows event log and then swallowed, so one bad group, company or declaration does not stop the
 * rest.
 */
using System;
using System.Linq;

using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System.Threading;
using Services.WS.REINF;
using System.Diagnostics;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// First pass: declarations from BuscarDeclaracaoPendenteFechamento(0, 0) are grouped by
        /// group and company, and each declaration gets its own web service call with an attempt
        /// counter. Second pass: each item from BuscarDeclaracaoPendentesV2Reinf gets one batch
        /// call for its group and company. The second pass runs even when the first had nothing or
        /// failed per group, because each group's errors are caught inside the loop.
        /// </summary>
        public void ProcessarREINF(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // One repository on the transaction's context serves both passes and is disposed
                // after the second pass.
                using (reinf_declaracaoRepositorio _repositorioreinfdeclaracao = new reinf_declaracaoRepositorio(pTransacao.getContext()))
                {
                    //REINF VERSÃO 1
                    foreach (var itensgroup in _repositorioreinfdeclaracao.BuscarDeclaracaoPendenteFechamento(0, 0).ToList().GroupBy(x => new { x.grupo, x.empresa }).Select(y => new
                    {
                        grupo = y.Key.grupo,
                        empresa = y.Key.empresa,
                        listDoc = y
                    }))
                    {
                        // Per-group try: an exception while handling one group/company is logged
                        // and the loop moves on to the next group.
                        try
                        {
                            // The configuration is looked up once per group, not once per
                            // declaration. For example, five pending declarations for group 1,
                            // company 2 cause one Find call and five web service calls.
                            empresa_configuracao _empresaconfiguracao = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(itensgroup.grupo, itensgroup.empresa);
                            // Without a configuration there is no access key, so the whole group
                            // is skipped with a warning and its declarations keep their current
                            // state.
                            if (_empresaconfiguracao == null)
                            {
                                string mensagemerro = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", itensgroup.grupo, itensgroup.empresa);
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarREINF_V1", mensagemerro);
                                continue;
                            }
                            // Each declaration passes its own id and the user who included it, so
                            // the web service is queried per declaration.
                            foreach (var declaracao in itensgroup.listDoc)
                            {
                                // This overload also increments the declaration's attempt counter,
                                // whether the call succeeds, fails or throws.
                                ProcessarLoteREINF(declaracao.grupo, declaracao.empresa, _empresaconfiguracao.chaveacessowebservicedocumentoeletronico,
                                    declaracao.idreinfdeclaracao, declaracao.usuarioinclusao, pTransacao, plog);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error entry carries the group and company so the failing set can
                            // be found in the log.
                            plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarREINF_V1", null, null, 168, itensgroup.grupo, itensgroup.empresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                        }
                    }
                    //REINF VERSÃO 2
                    var listdeclaracao = _repositorioreinfdeclaracao.BuscarDeclaracaoPendentesV2Reinf().ToList();
                    // Items are not grouped here. Two items with the same group and company each
                    // cause a configuration lookup and a batch call.
                    if (listdeclaracao.Count > 0)
                    {
                        foreach (var itensdeclaracao in listdeclaracao)
                        {
                            // Per-item try: a failure for one item is logged and the remaining
                            // items are still processed.
                            try
                            {
                                // Same configuration rule as the first pass: no configuration
                                // means a warning and the item is skipped.
                                empresa_configuracao _empresaconfiguracao = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(itensdeclaracao.Grupo, itensdeclaracao.Empresa);
                                if (_empresaconfiguracao == null)
                                {
                                    string mensagemerro = string.Format("Grupo: {0}, Empresa: {1} não possui configuração definida.", itensdeclaracao.Grupo, itensdeclaracao.Empresa);
                                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarREINF_V2", mensagemerro);
                                    continue;
                                }
                                // The overload without a declaration id processes everything
                                // pending for the group/company and does not touch any attempt
                                // counter.
                                ProcessarLoteREINF(itensdeclaracao.Grupo, itensdeclaracao.Empresa, _empresaconfiguracao.chaveacessowebservicedocumentoeletronico, pTransacao, plog);
                            }
                            catch (Exception ex)
                            {
                                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarREINF_V2", null, null, 168,
                                    itensdeclaracao.Grupo, itensdeclaracao.Empresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the per-item catches, such as creating the
                // repository or running a pending query. Any work not yet done in both passes is
                // then skipped for this run.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarREINF", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Asks the web service for the closing result of one declaration, then records one more
        /// transmission attempt for it.
        /// </summary>
        private void ProcessarLoteREINF(int pGrupo, int pEmpresa, string pChaveAcessoWs, long pIdDeclaracao,
            long pIdUsuario, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // The web service client is disposed by the using block before the attempt counter
                // is written.
                using (EFDReinf vPostObj = new EFDReinf())
                {
                    // The path is appended to cUrlWebService with no separator added, so the base
                    // value must already end where the path can follow.
                    vPostObj.Url = this.cUrlWebService + @"DrateVio/EDIWS/EFDReinf.asmx";

                    var retornoObj = vPostObj.ConsultaRetornoFechamento(pChaveAcessoWs, pGrupo, pEmpresa, pIdDeclaracao, pIdUsuario);

                    // An unsuccessful result is only logged as a warning with the service's
                    // message. No exception is thrown, so execution still reaches the counter
                    // update.
                    if (!retornoObj.sucesso)
                    {
                        string mensagemerro = string.Format("Falha ao consultar fechamento de REINF para a declaração: {0} do Grupo: {1}, Empresa: {2}, Mensagem: {3}.", pIdDeclaracao, pGrupo, pEmpresa, retornoObj.mensagem);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarLoteREINF", mensagemerro, null, 168, pGrupo, pEmpresa, null, null, null, null, pIdDeclaracao, null, null);
                    }
                }
                // Reached on success and on an unsuccessful result alike, so each call adds
                // exactly one attempt.
                RegistraQtdDeTentativasReinf(pTransacao, plog, pIdDeclaracao);
            }
            catch (Exception ex)
            {
                // If the call throws, the error is logged and the attempt is still counted. The
                // counter therefore rises once per call whatever the outcome.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarLoteREINF", null, null, 168, pGrupo, pEmpresa, null, null, null, null, pIdDeclaracao, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                RegistraQtdDeTentativasReinf(pTransacao, plog, pIdDeclaracao);
            }
        }

        /// <summary>
        /// Loads the declaration, adds one to qtdtentativatransmissao and saves only that column.
        /// Its own errors are caught and logged, so it never throws back into the caller.
        /// </summary>
        private void RegistraQtdDeTentativasReinf(Transacao pTransacao, LogIncluir plog, long pIdDeclaracao)
        {
            // Starts as a fresh instance so the catch block can read grupo and empresa even if
            // Find throws. In that case the log holds the entity's default values rather than the
            // real ones.
            reinf_declaracao declaracao = new reinf_declaracao();
            try
            {
                // A new repository on the same transaction context is created and disposed for
                // each increment.
                using (reinf_declaracaoRepositorio _repositorioreinfdeclaracao = new reinf_declaracaoRepositorio(pTransacao.getContext()))
                {
                    declaracao = _repositorioreinfdeclaracao.Find(pIdDeclaracao);
                    // If no declaration matches the id, nothing is written and nothing is logged.
                    if (declaracao != null)
                    {
                        // For example, a declaration at 3 attempts is saved with 4.
                        declaracao.qtdtentativatransmissao = declaracao.qtdtentativatransmissao + 1;
                        // Naming the column limits the update to the counter, leaving other fields
                        // of the loaded entity as they are.
                        _repositorioreinfdeclaracao.Atualizar(declaracao, "qtdtentativatransmissao");
                        // Saved immediately, so each attempt is persisted on its own, separate
                        // from later calls in the same run.
                        _repositorioreinfdeclaracao.SaveAll();
                    }

                }
            }
            catch (Exception ex)
            {
                // Logged under the ProcessarLoteREINF label along with the declaration id.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarLoteREINF", null, null, 168, declaracao.grupo, declaracao.empresa, null, null, null, null, pIdDeclaracao, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Second-pass variant: a single ProcessaLotesPendentes call handles whatever is pending
        /// for the group and company. No declaration id is involved and no counter is updated.
        /// </summary>
        private void ProcessarLoteREINF(int pGrupo, int pEmpresa, string pChaveAcessoWs, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (EFDReinf vPostObj = new EFDReinf())
                {
                    vPostObj.Url = this.cUrlWebService + @"DrateVio/EDIWS/EFDReinf.asmx";

                    var retornoObj = vPostObj.ProcessaLotesPendentes(pChaveAcessoWs, pGrupo, pEmpresa);

                    // As in the first-pass variant, an unsuccessful result only produces a
                    // warning, here without a declaration id.
                    if (!retornoObj.sucesso)
                    {
                        string mensagemerro = string.Format("Falha ao consultar REINF versão 2: Grupo: {0}, Empresa: {1}, Mensagem: {2}.", pGrupo, pEmpresa, retornoObj.mensagem);
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarLoteREINF", mensagemerro, null, 168, pGrupo, pEmpresa, null, null, null, null, null, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarLoteREINF", null, null, 168, pGrupo, pEmpresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Keeps calling ProcessarSemParar while bNonStop is true. The loop stops after any pass in
        /// which ParametroSistema.processarSemParar is false, so with that flag off there is
        /// exactly one pass.
        /// </summary>
        public void ThreadSemParar()
        {
            try
            {
                while (this.bNonStop)
                {
                    // Each pass gets a new Transacao, disposed before the sleep, so no context
                    // stays open between passes.
                    using (Transacao pTransacao = new Transacao())
                    {
                        // The log uses the pass's context, and SetProcedureLog hands its GravaLog
                        // method to the transaction.
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);
                        this.ProcessarSemParar(pTransacao, plog);
                    }
                    if (!this.ParametroSistema.processarSemParar)
                    {
                        break;
                    }
                    // bNonStop is checked again so that stopping during a pass skips the sleep and
                    // leaves the loop right away.
                    if (this.bNonStop)
                    {
                        // The wait length comes from BuscaTempoPadrao applied to
                        // TempoPadraoSemParar.
                        System.Threading.Thread.Sleep(this.BuscaTempoPadrao(this.ParametroSistema.TempoPadraoSemParar));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes a pass ends the loop for good. It is written to the
                // Windows event log, not through plog, because plog belongs to the transaction
                // that has already been disposed.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// For every active group and then every active company in that group, both in codigo
        /// order, asks the vale pedágio web service to import the extract. Each company's failure
        /// is logged separately.
        /// </summary>
        public void ProcessarSemParar(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (grupoRepositorio _repositoriogrupo = new grupoRepositorio(pTransacao.getContext()))
                {
                    // ToList completes the group query before the loop, so the company queries on
                    // the same context run afterwards.
                    foreach (grupo itemgrupo in _repositoriogrupo.Get(x => x.ativoinativo == 1).OrderBy(x => x.codigo).ToList())
                    {
                        // A company repository is created and disposed for each group.
                        using (empresaRepositorio _repositorioempresa = new empresaRepositorio(pTransacao.getContext()))
                        {
                            foreach (empresa itemempresa in _repositorioempresa.Get(x => x.grupo == itemgrupo.codigo && x.ativoinativo == 1).OrderBy(x => x.codigo).ToList())
                            {
                                #region Importar Extrato Validade Pedágio

                                // Per-company try: one company's import error is logged and the
                                // next company is still processed.
                                try
                                {
                                    using (global::Services.WS.ValePedagio.ValePedagio _importacaowsobj = new global::Services.WS.ValePedagio.ValePedagio())
                                    {
                                        // This service path is appended to the same cUrlWebService
                                        // base as the REINF calls.
                                        _importacaowsobj.Url = cUrlWebService + @"Dratevio/EDIWS/IntegracaoValePedagio.asmx";
                                        var retornoimportacao = _importacaowsobj.ImportarExtrato(itemempresa.grupo, itemempresa.codigo);
                                        // When SituacaoEnvio is Item2, the result is turned into
                                        // an exception carrying MensagemCompleta, so it is logged
                                        // like any other error by the catch below.
                                        if (retornoimportacao.SituacaoEnvio == global::Services.WS.ValePedagio.SituacaoEnvio.Item2)
                                        {
                                            throw new Exception("Ocorreu o seguinte erro ao tentar importar o extrado de pedágio: " + retornoimportacao.MensagemCompleta + ".");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The log entry carries the company's group and code.
                                    plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarSemParar", null, null, null, itemempresa.grupo, itemempresa.codigo, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                                }


                                #endregion
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-company handling, such as the group or company queries,
                // are logged as Warning rather than Error, and the rest of this pass is abandoned.
                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarSemParar", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        #region | Troca Número |
        /// <summary>
        /// Starts a worker thread for each document kind whose trocar-número parameter is on, but
        /// only when ControleExecucaoThreadTrocaNro has no entry whose processo and controle both
        /// equal that kind's key.
        /// </summary>
        public void ExecutarProcedimentoTrocaNro()
        {
            try
            {
                // The transaction here only supplies the context for the log. The threads it
                // starts do not use it.
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    // Runs before any check, so an entry it removes from the list can be replaced
                    // by a new thread in this same call.
                    RemoveThreadListaTrocaNro(plog);

                    #region | CTe |
                    // CTe also requires processarCTe200 to be off. With both flags on, no CTe
                    // thread is started here.
                    if (this.ParametroSistema.processarCTe_TrocarNumero && !this.ParametroSistema.processarCTe200)
                    {
                        // The lookup matches both processo and controle to the key "CTE".
                        var vThrdCTe = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "CTE" && x.controle == "CTE").FirstOrDefault();
                        // If a matching entry exists, the kind is left alone. No second thread is
                        // started and nothing is logged.
                        if (vThrdCTe == null)
                        {
                            ControleEmissao _novathrCTe = new ControleEmissao();
                            _novathrCTe.processo = "CTE";
                            _novathrCTe.controle = "CTE";
                            // dtexecucao records when this thread was started.
                            _novathrCTe.dtexecucao = DateTime.Now;
                            _novathrCTe.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoConhecimento();
                            });
                            // The thread is started before its entry is added to the list, then a
                            // Debug line with the key and "ADICIONADO" records it.
                            _novathrCTe.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrCTe);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrCTe.processo, _novathrCTe.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region | CRT |
                    // CRT follows the same pattern with the key "CRT" and ExecutarProcedimentoCRT.
                    if (this.ParametroSistema.processarCRT_TrocarNumero)
                    {
                        var vThrdCRT = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "CRT" && x.controle == "CRT").FirstOrDefault();
                        if (vThrdCRT == null)
                        {
                            ControleEmissao _novathrCRT = new ControleEmissao();
                            _novathrCRT.processo = "CRT";
                            _novathrCRT.controle = "CRT";
                            _novathrCRT.dtexecucao = DateTime.Now;
                            _novathrCRT.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoCRT();
                            });
                            _novathrCRT.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrCRT);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrCRT.processo, _novathrCRT.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region | NFS |
                    // NFS uses the key "NFS" and is gated by processarNFSe_TrocarNumero.
                    if (this.ParametroSistema.processarNFSe_TrocarNumero)
                    {
                        var vThrdNFS = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "NFS" && x.controle == "NFS").FirstOrDefault();
                        if (vThrdNFS == null)
                        {
                            ControleEmissao _novathrNFS = new ControleEmissao();
                            _novathrNFS.processo = "NFS";
                            _novathrNFS.controle = "NFS";
                            _novathrNFS.dtexecucao = DateTime.Now;
                            _novathrNFS.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoNotaFiscalServico();
                            });
                            _novathrNFS.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrNFS);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrNFS.processo, _novathrNFS.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region | RECIBO |
                    // RECIBO uses the same key for processo and controle and runs
                    // ExecutarProcedimentoRecibo.
                    if (this.ParametroSistema.processarRecibo_TrocarNumero)
                    {
                        var vThrdRecibo = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "RECIBO" && x.controle == "RECIBO").FirstOrDefault();
                        if (vThrdRecibo == null)
                        {
                            ControleEmissao _novathrRecibo = new ControleEmissao();
                            _novathrRecibo.processo = "RECIBO";
                            _novathrRecibo.controle = "RECIBO";
                            _novathrRecibo.dtexecucao = DateTime.Now;
                            _novathrRecibo.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoRecibo();
                            });
                            _novathrRecibo.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrRecibo);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrRecibo.processo, _novathrRecibo.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region | MANIFESTO |
                    // MANIFESTO follows the same check-start-add-log sequence with its own key.
                    if (this.ParametroSistema.processarManifesto_TrocarNumero)
                    {
                        var vThrdManifesto = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "MANIFESTO" && x.controle == "MANIFESTO").FirstOrDefault();
                        if (vThrdManifesto == null)
                        {
                            ControleEmissao _novathrManifesto = new ControleEmissao();
                            _novathrManifesto.processo = "MANIFESTO";
                            _novathrManifesto.controle = "MANIFESTO";
                            _novathrManifesto.dtexecucao = DateTime.Now;
                            _novathrManifesto.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoManifesto();
                            });
                            _novathrManifesto.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrManifesto);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrManifesto.processo, _novathrManifesto.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                    #region | NOTA FISCAL |
                    // The processarNFe_TrocarNumero flag maps to the key "NOTAFISCALSAIDA" and to
                    // ExecutarProcedimentoNotaFiscalSaida.
                    if (this.ParametroSistema.processarNFe_TrocarNumero)
                    {
                        var vThrdNotaFiscal = ControleExecucaoThreadTrocaNro.Where(x => x.processo == "NOTAFISCALSAIDA" && x.controle == "NOTAFISCALSAIDA").FirstOrDefault();
                        if (vThrdNotaFiscal == null)
                        {
                            ControleEmissao _novathrNotaFiscal = new ControleEmissao();
                            _novathrNotaFiscal.processo = "NOTAFISCALSAIDA";
                            _novathrNotaFiscal.controle = "NOTAFISCALSAIDA";
                            _novathrNotaFiscal.dtexecucao = DateTime.Now;
                            _novathrNotaFiscal.thrd = new Thread(() =>
                            {
                                this.ExecutarProcedimentoNotaFiscalSaida();
                            });
                            _novathrNotaFiscal.thrd.Start();
                            ControleExecucaoThreadTrocaNro.Add(_novathrNotaFiscal);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadTrocaNro", _novathrNotaFiscal.processo, _novathrNotaFiscal.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                        }
                    }
                    #endregion

                }

            }
            catch (Exception ex)
            {
                // An exception here stops any remaining kinds from being checked, but threads
                // already started keep running and stay in the list.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
        #endregion
    }
}

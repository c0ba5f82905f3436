/*
 * Handles two steps of automatic document generation: registering risk management for one queued
 * record, and emitting MDFe for queued manifest records. GerarGerenciamentoRisco picks a path from
 * the record's dratevioi value. For 2 it walks the record's manifest links and calls
 * fnc_gerenciamentorisco_incluir once per active manifest. For 1 it passes the whole record to
 * fnc_gerardocumentoautomatico_processar_gerenciamentorisco. ThreadMDFe opens its own transaction
 * and log and then calls ProcessarMDFe, which selects recent queued records for one group,
 * company, branch and unit in two passes and sends each one to GerarMDFeApartirColeta.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {

        #region Gerar Gerenciamento de Risco a partir do cte

        /// <summary>
        /// Registers risk management for one queued record inside the caller's transaction. A
        /// dratevioi value other than 1 or 2 does nothing. Errors returned by the database
        /// functions are logged per item and the loop keeps going. A thrown exception ends the
        /// whole method and is logged once.
        /// </summary>
        private void GerarGerenciamentoRisco(Entidades.Repositorios.gerardocumentoautomatico gerardocaut, DAL.Contexto.Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            try
            {
                #region Dratevioi
                // Value 2 requests risk management one manifest at a time, using the manifest
                // links stored under the record's sequencia.
                if (gerardocaut.dratevioi == 2)
                {
                    // The repository and the function calls below all use the transaction's
                    // context, so they work inside the same transaction.
                    using (var gerardoccteManifestoDAL = new DAL.Repositorios.gerardocumentoautomatico_manifestoRepositorio(pTransacao.getContext()))
                    {
                        // Only links with numero below 1000000 are processed, so a record with no
                        // such links does nothing. ToList runs the query once, before the loop
                        // issues further queries on the same context.
                        foreach (var gerardoccteManifesto in gerardoccteManifestoDAL.Get(x => x.sequencia == gerardocaut.sequencia && x.numero < 1000000).ToList())
                        {
                            // A new manifest repository is created and disposed for each link, on
                            // the shared context.
                            using (var manifDAL = new DAL.Repositorios.manifestoRepositorio(pTransacao.getContext()))
                            {
                                // Looks up the manifest by seven key parts copied from the link
                                // row: group, company, branch, unit, diferenciadornumero, serie
                                // and numero.
                                var manif = manifDAL.Find(gerardoccteManifesto.grupo, gerardoccteManifesto.empresa, gerardoccteManifesto.filial, gerardoccteManifesto.unidade, gerardoccteManifesto.diferenciadornumero,
                                                        gerardoccteManifesto.serie, gerardoccteManifesto.numero);

                                // A link whose manifest is not found is skipped without logging.
                                if (manif != null)
                                {
                                    // Manifests with dtcancelamento set are skipped without
                                    // logging.
                                    if (manif.dtcancelamento == null)
                                    {
                                        // Calls the database function with the Consulta risk type
                                        // and the DocumentoAutomatico transaction code. It also
                                        // passes the manifest key, the issuing user and the queued
                                        // record's sequencia.
                                        var result = new DAL.Funcoes.fnc_gerenciamentorisco_incluirFuncao(pTransacao.getContext()).Executar((int)Maintenance.Enums.enuGerenciamentoRiscoTipo.Consulta, gerardoccteManifesto.grupo,
                                                                                                                                        gerardoccteManifesto.empresa, gerardoccteManifesto.filial, gerardoccteManifesto.unidade, gerardoccteManifesto.diferenciadornumero,
                                                                                                                                        gerardoccteManifesto.serie, gerardoccteManifesto.numero, gerardocaut.usuariocodigoemissor, gerardocaut.sequencia, (int)Maintenance.Enums.enuTransacao.DocumentoAutomatico);

                                        // This branch logs only failures, so a successful call
                                        // leaves no log entry, unlike the dratevioi 1 branch.
                                        if (result.erro)
                                        {
                                            // The message lists the call's arguments after the
                                            // function name, then the function's own message on a
                                            // new line.
                                            string pMensagem = string.Format("Retorno método \"fnc_gerenciamentorisco_incluir\" paramêtros({0},{1},{2},{3},{4},{5},{6},{7},{8},{9}): ",
                                                                                (int)Maintenance.Enums.enuGerenciamentoRiscoTipo.Consulta, gerardoccteManifesto.grupo,
                                                                                gerardoccteManifesto.empresa, gerardoccteManifesto.filial, gerardoccteManifesto.unidade, gerardoccteManifesto.diferenciadornumero,
                                                                                gerardoccteManifesto.serie, gerardoccteManifesto.numero, gerardocaut.usuariocodigoemissor, "null", gerardocaut.sequencia) +
                                                                              Environment.NewLine +
                                                                              result.mensagem;

                                            // The general log entry is keyed by the queued record
                                            // rather than the manifest and carries the function's
                                            // exception context. numero is widened to Int64, or
                                            // passed as null when it has no value.
                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.NaoCategorizado, this.ToString() + ".GerarGerenciamentoRisco",
                                                           pMensagem,
                                                           result.exceptioncontext,
                                                           (int)Maintenance.Enums.enuTransacao.GerarCTe,
                                                           gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null,
                                                           null, null, null, gerardocaut.sequencia);

                                            // A second entry goes to the automatic-document log,
                                            // marked Erro under the GerarGerenciamentoRisco
                                            // routine, so the failure shows against the record's
                                            // sequencia.
                                            plog.GravarLogDocumentoAutomatico((Int32)Maintenance.Enums.enuTipoLogDocumentoAutomatico.Erro,
                                                                              ParametroSistema.CodigoServico,
                                                                              gerardocaut.sequencia,
                                                                              Maintenance.Enums.enuRotinaEmissaoAutomatica.GerarGerenciamentoRisco,
                                                                              this.ToString() + ".GerarGerenciamentoRisco",
                                                                              pMensagem,
                                                                              gerardocaut.usuariocodigoemissor,
                                                                              gerardocaut.tipodocumento,
                                                                              gerardocaut.grupo, gerardocaut.empresa,
                                                                              gerardocaut.filial,
                                                                              gerardocaut.unidade,
                                                                              gerardocaut.diferenciadornumero,
                                                                              gerardocaut.serie,
                                                                              gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Dratevio
                else if (gerardocaut.dratevioi == 1)
                {
                    // Value 1 has a single database function process the whole record, identified
                    // by issuing user and sequencia, and it returns a sequence of results.
                    using (var gerenciarDAL = new DAL.Funcoes.fnc_gerardocumentoautomatico_processar_gerenciamentoriscoFuncao(pTransacao.getContext()))
                    {
                        // Every result is logged, whether it succeeded or failed, so an empty
                        // result sequence writes nothing.
                        foreach (var result in gerenciarDAL.Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia))
                        {
                            if (result.erro)
                            {
                                // The failure message holds the function name and its two
                                // arguments, then the returned message on a new line.
                                string pMensagem = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_gerenciamentorisco\" paramêtros({0},{1}): ",
                                                                    gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) +
                                                                Environment.NewLine +
                                                                result.mensagem;

                                // Unlike the manifest path, no exception context is passed, and
                                // the record's tipodocumento fills the slot that the other branch
                                // gives a transaction code.
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.NaoCategorizado, this.ToString() + ".GerarGerenciamentoRisco",
                                                    pMensagem,
                                                    null,
                                                    gerardocaut.tipodocumento,
                                                    gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null,
                                                    null, null, null, gerardocaut.sequencia);

                                // Recorded as Erro in the automatic-document log against the
                                // record's sequencia.
                                plog.GravarLogDocumentoAutomatico((Int32)Maintenance.Enums.enuTipoLogDocumentoAutomatico.Erro,
                                                                  ParametroSistema.CodigoServico,
                                                                  gerardocaut.sequencia,
                                                                  Maintenance.Enums.enuRotinaEmissaoAutomatica.GerarGerenciamentoRisco,
                                                                  this.ToString() + ".GerarGerenciamentoRisco",
                                                                  pMensagem,
                                                                  gerardocaut.usuariocodigoemissor,
                                                                  gerardocaut.tipodocumento,
                                                                  gerardocaut.grupo, gerardocaut.empresa,
                                                                  gerardocaut.filial,
                                                                  gerardocaut.unidade,
                                                                  gerardocaut.diferenciadornumero,
                                                                  gerardocaut.serie,
                                                                  gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null);
                            }
                            else
                            {
                                // Success builds the same message text as failure; only the
                                // document log type below differs.
                                string pMensagem = string.Format("Retorno método \"fnc_gerardocumentoautomatico_processar_gerenciamentorisco\" paramêtros({0},{1}): ",
                                                                    gerardocaut.usuariocodigoemissor, gerardocaut.sequencia) +
                                                                Environment.NewLine +
                                                                result.mensagem;

                                // The general log entry is identical to the one in the failure
                                // branch.
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.NaoCategorizado, this.ToString() + ".GerarGerenciamentoRisco",
                                                        pMensagem,
                                                        null,
                                                        gerardocaut.tipodocumento,
                                                        gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null,
                                                        null, null, null, gerardocaut.sequencia);

                                // Marked Sucesso; this is the only difference from the failure
                                // branch's document log entry.
                                plog.GravarLogDocumentoAutomatico((Int32)Maintenance.Enums.enuTipoLogDocumentoAutomatico.Sucesso,
                                                                    ParametroSistema.CodigoServico,
                                                                    gerardocaut.sequencia,
                                                                    Maintenance.Enums.enuRotinaEmissaoAutomatica.GerarGerenciamentoRisco,
                                                                    this.ToString() + ".GerarGerenciamentoRisco",
                                                                    pMensagem,
                                                                    gerardocaut.usuariocodigoemissor,
                                                                    gerardocaut.tipodocumento,
                                                                    gerardocaut.grupo, gerardocaut.empresa,
                                                                    gerardocaut.filial,
                                                                    gerardocaut.unidade,
                                                                    gerardocaut.diferenciadornumero,
                                                                    gerardocaut.serie,
                                                                    gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null);
                            }

                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception from either branch stops all further processing of this record. It
                // is logged as Erro with the exception and the Windows event log settings, keyed
                // only by group, company, branch, unit and sequencia.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Erro, this.ToString() + ".GerarGerenciamentoRisco",
                                null, null,
                                null,
                                gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, null, null, null,
                                null, null, null, gerardocaut.sequencia,
                                ex,
                                EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        #endregion

        #region Processar MDFe

        /// <summary>
        /// Thread entry point for one group, company, branch and unit. It creates its own
        /// transaction and a log bound to that transaction's context, then runs ProcessarMDFe with
        /// both. Anything that escapes goes to the Windows event log.
        /// </summary>
        private void ThreadMDFe(Int32 pGrupo, Int32 pEmpresa, Int32? pFilial, Int32? pUnidade, List<Entidades.Repositorios.gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            try
            {
                // The transaction lives only for this run and is disposed when the using block
                // ends, including after an exception.
                using (var trans = new DAL.Contexto.Transacao())
                {
                    // The log writes through the same context as the transaction it serves.
                    var plog = new Maintenance.LogIncluir(Maintenance.Enums.enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, trans.getContext());
                    // Registers the log's GravaLog as the transaction's procedure log, which
                    // requires plog to exist first.
                    trans.SetProcedureLog(plog.GravaLog);
                    ProcessarMDFe(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, trans, plog);
                }
            }
            catch (Exception ex)
            {
                // Falls back to the Windows event log because setup may have failed before a
                // database log existed.
                Util.EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Public so it can run inside a caller-supplied transaction and log. Both passes load
        /// their records from the queue repository filtered by the given key, and process them in
        /// ascending sequencia order.
        /// </summary>
        public void ProcessarMDFe(Int32 pGrupo, Int32 pEmpresa, Int32? pFilial, Int32? pUnidade, List<Entidades.Repositorios.gerardocumentoautomatico> pGerarDocumentoAutomatico, DAL.Contexto.Transacao pTransacao, Maintenance.LogIncluir plog)
        {
            try
            {
                // Records included before this cutoff are ignored. For example, with
                // DiaAnteriorGerarDocumento at 3 and the current time at 10:00, the cutoff is
                // 10:00 three days earlier.
                var dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                #region Filial
                // One repository instance serves both passes below.
                using (var gerardocautDAL = new DAL.Repositorios.gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    // The first pass takes Manifesto records with dratevioi 2, gerarmanifesto 2,
                    // gerarmdfe 1, and gerarconhecimento or gerarnotafiscalservico equal to 2.
                    // filial and unidade are compared directly with the possibly null parameters.
                    foreach (var gerardocaut in gerardocautDAL.Get(x => x.tipodocumento == (Int32)Entidades.Enumeradores.enuTipoDocumento.Manifesto
                                                                        && x.grupo == pGrupo
                                                                        && x.empresa == pEmpresa
                                                                        && x.filial == pFilial
                                                                        && x.unidade == pUnidade
                                                                        && (x.gerarconhecimento == 2 || x.gerarnotafiscalservico == 2)
                                                                        && x.gerarmanifesto == 2
                                                                        && x.gerarmdfe == 1
                                                                        && x.dratevioi == 2
                                                                        && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.sequencia).ToList())
                    {
                        // The link repository is recreated for each record, on the shared context.
                        using (var gerardoccteManifestoDAL = new DAL.Repositorios.gerardocumentoautomatico_manifestoRepositorio(pTransacao.getContext()))
                        {
                            // Generation goes ahead only when the record has no manifest link with
                            // numero above 1000000. Links below that bound are the ones
                            // GerarGerenciamentoRisco uses.
                            if (gerardoccteManifestoDAL.Get(x => x.sequencia == gerardocaut.sequencia && x.numero > 1000000).FirstOrDefault() == null)
                            {
                                GerarMDFeApartirColeta(gerardocaut, pTransacao, plog);
                            }
                            else
                            {
                                #region Chamada9671767 19/04/2019  Erro na Emissão do MDFe pois existem Manifestos gerados pela Coleta que não estão impressos.

                                // When such a link exists, the record is not generated, and a
                                // message naming the record's numero is logged instead.
                                var msgChamada9671767 = string.Format("Coleta número: {0}, Mensagem: Não é possível gerar o mdfe automaticamente pois existe manifesto gerado a partir desta coleta que não esta impresso.", gerardocaut.numero);

                                // The general log entry uses the NaoCategorizado type and is keyed
                                // by the queued record.
                                plog.GravarLog(Maintenance.Enums.enuTipoLog.NaoCategorizado, this.ToString() + ".ProcessarMDFe",
                                                                                             msgChamada9671767,
                                                                                             null,
                                                                                             gerardocaut.tipodocumento,
                                                                                             gerardocaut.grupo, gerardocaut.empresa, gerardocaut.filial, gerardocaut.unidade, gerardocaut.diferenciadornumero, gerardocaut.serie, gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null,
                                                                                             null, null, null, gerardocaut.sequencia);

                                // Logged as Erro under the EmitirDocumentoAutomatica routine
                                // rather than GerarGerenciamentoRisco.
                                plog.GravarLogDocumentoAutomatico((Int32)Maintenance.Enums.enuTipoLogDocumentoAutomatico.Erro,
                                                                   ParametroSistema.CodigoServico,
                                                                   gerardocaut.sequencia,
                                                                   Maintenance.Enums.enuRotinaEmissaoAutomatica.EmitirDocumentoAutomatica,
                                                                   this.ToString() + ".ProcessarMDFe",
                                                                   msgChamada9671767,
                                                                   gerardocaut.usuariocodigoemissor,
                                                                   gerardocaut.tipodocumento,
                                                                   gerardocaut.grupo, gerardocaut.empresa,
                                                                   gerardocaut.filial,
                                                                   gerardocaut.unidade,
                                                                   gerardocaut.diferenciadornumero,
                                                                   gerardocaut.serie,
                                                                   gerardocaut.numero.HasValue ? Convert.ToInt64(gerardocaut.numero.Value) : (Int64?)null);

                                #endregion
                            }
                        }
                    }

                    // The second pass takes Manifesto or TransporteSIGEFI records with dratevioi
                    // 1, gerartransporte 2 and gerarmdfe 1, and sends them to generation with no
                    // link check. A record cannot match both passes, because the first requires
                    // dratevioi 2 and this one requires 1.
                    foreach (var gerardocaut in gerardocautDAL.Get(x => (x.tipodocumento == (Int32)Entidades.Enumeradores.enuTipoDocumento.Manifesto || x.tipodocumento == (Int32)Entidades.Enumeradores.enuTipoDocumento.TransporteSIGEFI)
                                                                         && x.grupo == pGrupo
                                                                         && x.empresa == pEmpresa
                                                                         && x.filial == pFilial
                                                                         && x.unidade == pUnidade
                                                                         && x.gerartransporte == 2
                                                                         && x.gerarmdfe == 1
                                                                         && x.dratevioi == 1
                                                                         && x.dtinc >= dtInclusaoFiltro).OrderBy(x => x.sequencia).ToList())
                    {
                        GerarMDFeApartirColeta(gerardocaut, pTransacao, plog);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception stops both passes for this key. It is logged with the group,
                // company, branch and unit parameters, since there is no single record to attach
                // it to.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Erro, this.ToString() + ".ProcessarMDFe",
                                                                                    null, null,
                                                                                    null,
                                                                                    pGrupo, pEmpresa, pFilial, pUnidade, null, null, null,
                                                                                    null, null, null, null,
                                                                                    ex,
                                                                                    EventoWindowsLog, EventoWindowsFonte, null);
            }
        }
        #endregion
    }
}

/*
 * Polls for service invoices (notafiscalservico) whose inclusion type matches the number-swap
 * parameter, starting from a cutoff some days back. It groups them by grupo, empresa, filial and
 * unidade, and starts one worker thread per group unless a thread entry with the same dotted key
 * is already in ControleExecucaoThreadNotaFiscalServico. Each worker opens its own Transacao and
 * LogIncluir and calls ProcessarNotaFiscalServico. That method handles one invoice per
 * transaction: it runs fnc_cte_automatico_ratear and renumbers each conhecimento, recibo or
 * service invoice the function returns. Any error row, missing document or failed renumbering ends
 * that invoice's transaction early and writes both a general log and an automatic-document log;
 * otherwise the transaction commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using Repositorio.Services.Maintenance;
using Repositorio.Services.ServicosWindows.Security.Classes;
using static Repositorio.Services.Maintenance.Enums;
using System.Windows.Forms;
using Repositorio.Entidades.Funcoes;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Polling loop that keeps running while bNonStop is true, or runs a single pass when
        /// processarNFSe_TrocarNumero is off. Each pass opens a fresh Transacao and log, so
        /// database context and log state are not carried between passes.
        /// </summary>
        private void ExecutarProcedimentoNotaFiscalServico()
        {
            // Declared outside the loop so the last computed group key stays in scope for the
            // whole method; it is reassigned for every group before it is used.
            string cGefu = "";

            try
            {
                while (bNonStop)
                {
                    using (Transacao oContexto = new Transacao())
                    {
                        LogIncluir oLog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, oContexto.getContext());

                        oContexto.SetProcedureLog(oLog.GravaLog);
                        // Called with the pass's log at the start of every pass, before new groups
                        // are looked up, so any change it makes to the thread control list is in
                        // place for the duplicate check further down.
                        RemoveThreadListaNotaFiscalServico(oLog);

                        using (notafiscalservicoRepositorio oNotaFiscalServicoRepositorio = new notafiscalservicoRepositorio(oContexto.getContext()))
                        {
                            // Cutoff used by the query: with DiaAnteriorProcessarDocumento = 3 and
                            // the current moment as now, the value is now minus 3 days, time of
                            // day kept.
                            DateTime dtMenosXDias = System.DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);

                            // The repository filters on the number-swap inclusion type and the
                            // cutoff; the result is the full set of candidates for this pass
                            // across all units.
                            List<notafiscalservico> oNotaFiscalServicoFiltro = oNotaFiscalServicoRepositorio.BuscarNFSeTipoInclusaoTrocarNumero(
                                ParametroSistema.TipoInclusaoNFSe_TrocarNumero, dtMenosXDias);

                            // With no candidates the pass does nothing more than log setup and the
                            // sleep below.
                            if (oNotaFiscalServicoFiltro.Count() > 0)
                            {
                                // Grouping by the four unit keys gives one anonymous item per
                                // unit; lista holds that unit's invoices in the order the query
                                // returned them.
                                foreach (var item in oNotaFiscalServicoFiltro.GroupBy(x => new {x.grupo, x.empresa, x.filial, x.unidade}).Select(y => new {y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, lista = y}))
                                {
                                    cGefu = String.Format("{0}.{1}.{2}.{3}", item.grupo,
                                        item.empresa, item.filial, item.unidade);

                                    // A unit whose key is already in the control list gets no new
                                    // thread this pass, so its invoices wait until the entry is
                                    // gone from the list.
                                    if (ControleExecucaoThreadNotaFiscalServico.Where(x => x.controle == cGefu).FirstOrDefault() == null)
                                    {
                                        // Control entry that records the process name, unit key,
                                        // start time and the thread itself for later inspection by
                                        // the list maintenance call.
                                        ControleEmissao oControleEmissao = new ControleEmissao();
                                        oControleEmissao.processo = "NOTAFISCALSERVICO";
                                        oControleEmissao.controle = cGefu;
                                        oControleEmissao.dtexecucao = System.DateTime.Now;
                                        // The lambda captures item; since C# 5 each foreach
                                        // iteration has its own variable, so every thread receives
                                        // its own unit, and ToList runs when the thread starts,
                                        // giving the worker a separate list.
                                        oControleEmissao.thrd = new Thread(() => this.ThreadNotaFiscalServico(item.grupo, item.empresa, item.filial,
                                            item.unidade, item.lista.ToList()));
                                        // The thread is started before the entry is added to the
                                        // control list.
                                        oControleEmissao.thrd.Start();
                                        ControleExecucaoThreadNotaFiscalServico.Add(oControleEmissao);

                                        // Debug trace of each thread started, tagged with process
                                        // name and unit key.
                                        oLog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadNotaFiscalServico", oControleEmissao.processo,
                                            oControleEmissao.controle, mensagem: "ADICIONADO");
                                    }
                                }
                            }
                        }
                    }

                    // When the number-swap processing flag is off the loop stops after this one
                    // pass, leaving any started threads running on their own.
                    if (!ParametroSistema.processarNFSe_TrocarNumero)
                        break;

                    // Sleeps only while still allowed to run; the length comes from
                    // BuscaTempoPadrao given the standard processing time and interval type
                    // parameters.
                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // Reached after the loop exits; when the exit came from bNonStop being false the
                // list maintenance call runs once more, this time with no log because no
                // transaction is open here.
                if (!bNonStop)
                    RemoveThreadListaNotaFiscalServico(null);
            }
            catch (Exception ex)
            {
                // Any exception in the loop, including one from a single pass, is written to the
                // Windows event log and ends the polling method; there is no retry here.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);

                return;
            }
        }

        /// <summary>
        /// Thread entry point for one unit: it gives the worker its own transaction and log so it
        /// does not share a database context with the polling loop or other workers.
        /// </summary>
        private void ThreadNotaFiscalServico(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<notafiscalservico> pNotaFiscalServico)
        {
            try
            {
                using (Transacao oContexto = new Transacao())
                {
                    LogIncluir oLog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, oContexto.getContext());

                    // Same log wiring as the polling loop, so procedure messages from this
                    // worker's transaction go to the worker's log.
                    oContexto.SetProcedureLog(oLog.GravaLog);
                    // Runs synchronously on this thread; the transaction and log are disposed when
                    // it returns.
                    ProcessarNotaFiscalServico(pGrupo, pEmpresa, pFilial, pUnidade, pNotaFiscalServico, oContexto, oLog);
                }
            }
            catch (Exception ex)
            {
                // Catches what escapes processing or the setup of the transaction and log; the
                // failure goes to the Windows event log and the thread ends.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);

                return;
            }
        }

        /// <summary>
        /// Public, so it can be called with an outside transaction and log; it calls Begin on
        /// pTransacao once per invoice and ends each of those transactions itself by commit or
        /// rollback. Errors are logged rather than thrown.
        /// </summary>
        public void ProcessarNotaFiscalServico(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<notafiscalservico> pNotaFiscalServico,
            Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Keys of service invoices already renumbered successfully during this call; only
                // the tipodocumento 10 branch adds to it.
                List<notafiscalservico> oDadosTrocarCodigo = new List<notafiscalservico>();
                foreach (var item in pNotaFiscalServico)
                {
                    // An invoice whose full key (unit keys plus diferenciadornumero, serie and
                    // numero) was already renumbered while handling an earlier invoice is skipped,
                    // so it is not processed twice in one call.
                    if (oDadosTrocarCodigo.Exists(x => x.grupo == item.grupo && x.empresa == item.empresa && x.filial == item.filial && x.unidade == item.unidade 
                        && x.diferenciadornumero == item.diferenciadornumero && x.serie == item.serie && x.numero == item.numero))
                    {
                        continue;
                    }

                    bool lBuscarRota = false;

                    // One transaction per invoice, so a failure on one invoice rolls back only
                    // that invoice's work.
                    pTransacao.Begin();
                    try
                    {
                        // The function object shares the invoice's transaction context, so
                        // everything the database function does joins the same commit or rollback.
                        using (fnc_cte_automatico_ratearFuncao oDAL_fnc_cte_automatico_ratear = new fnc_cte_automatico_ratearFuncao(pTransacao.getContext()))
                        {
                            // Arguments are the service-invoice document type, the invoice's full
                            // key and its issuing user; usuarioemissor.Value throws if it is null,
                            // which lands in the per-invoice catch and rolls back.
                            foreach (fnc_cte_automatico_ratear oFuncao in oDAL_fnc_cte_automatico_ratear.Executar(
                                (int)TipoDocumento.NotaFiscalServico, item.grupo, item.empresa, item.filial, item.unidade,
                                item.diferenciadornumero, item.serie, item.numero, item.usuarioemissor.Value))
                            {
                                // An error row stops processing of this invoice; whether its work
                                // is kept depends on efetuarrollback.
                                if (oFuncao.erro)
                                {
                                    lBuscarRota = true;
                                    // efetuarrollback true discards everything done so far in this
                                    // invoice's transaction; false commits it even though an error
                                    // was reported.
                                    if (oFuncao.efetuarrollback)
                                    {
                                        pTransacao.Rollback();
                                    }
                                    else
                                    {
                                        pTransacao.Commit();
                                    }

                                    // The function's own message is logged as a warning and also
                                    // stored as an automatic-document log entry.
                                    String cMensagem = oFuncao.mensagem;
                                    plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalServico",
                                        mensagem: cMensagem, 
                                        canal: (int)TipoDocumento.NotaFiscalServico,
                                        grupo: oFuncao.grupo,
                                        empresa: oFuncao.empresa,
                                        filial: oFuncao.filial,
                                        unidade: oFuncao.unidade,
                                        diferenciadornumero: oFuncao.diferenciadornumero,
                                        serie: oFuncao.serie,
                                        numero: oFuncao.numero);

                                    // Unlike the other branches, the log type here comes from the
                                    // function row (tipolog) rather than fixed as Warning.
                                    plog.GravarLogDocumentoAutomatico(oFuncao.tipolog, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                        this.ToString() + ".ProcessarNotaFiscalServico", cMensagem, item.codigousuario.Value, (int)TipoDocumento.NotaFiscalServico,
                                        oFuncao.grupo, oFuncao.empresa, oFuncao.filial, oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);

                                    // Leaves the row loop; rows after the error row are never
                                    // read.
                                    break;
                                }
                                else
                                {

                                    // Successful rows are traced at Debug level, then dispatched
                                    // by tipodocumento; rows with any other type are only logged.
                                    String cMensagem = oFuncao.mensagem;
                                    plog.GravarLog(enuTipoLog.Debug, this.ToString() + ".ProcessarNotaFiscalServico",
                                        mensagem: cMensagem,
                                        canal: (int)TipoDocumento.NotaFiscalServico,
                                        grupo: oFuncao.grupo,
                                        empresa: oFuncao.empresa,
                                        filial: oFuncao.filial,
                                        unidade: oFuncao.unidade,
                                        diferenciadornumero: oFuncao.diferenciadornumero,
                                        serie: oFuncao.serie,
                                        numero: oFuncao.numero);

                                    if (oFuncao.tipodocumento == 6) //Conhecimento
                                    {
                                        // Find takes the composite key in the order grupo,
                                        // empresa, filial, unidade, diferenciadornumero, serie,
                                        // numero; the repository shares this transaction's
                                        // context.
                                        conhecimento oConhecimento = new conhecimentoRepositorio(pTransacao.getContext()).Find(new object[] { oFuncao.grupo, oFuncao.empresa, oFuncao.filial,
                                            oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero });
                                        // A missing conhecimento is logged as a warning on the
                                        // Conhecimento channel and the whole invoice transaction
                                        // is rolled back.
                                        if (oConhecimento == null)
                                        {
                                            String cMensagemConhecimento = "Não foi possível localizar o conhecimento.";
                                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalServico",
                                                mensagem: cMensagemConhecimento,
                                                canal: (int)TipoDocumento.Conhecimento,
                                                grupo: oFuncao.grupo,
                                                empresa: oFuncao.empresa,
                                                filial: oFuncao.filial,
                                                unidade: oFuncao.unidade,
                                                diferenciadornumero: oFuncao.diferenciadornumero,
                                                serie: oFuncao.serie,
                                                numero: oFuncao.numero);

                                            plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico, 0,
                                                enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                this.ToString() + ".ProcessarNotaFiscalServico",
                                                cMensagemConhecimento, item.codigousuario.Value, (int)TipoDocumento.Conhecimento,
                                                oFuncao.grupo, oFuncao.empresa, oFuncao.filial, oFuncao.unidade,
                                                oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);

                                            // The rollback also undoes work from earlier rows of
                                            // this invoice, including renumberings already done.
                                            pTransacao.Rollback();

                                            lBuscarRota = true;
                                            break;
                                        }
                                        else
                                        {
                                            // The result exposes erro and mensagem; on success
                                            // nothing else is done here and the loop moves to the
                                            // next row.
                                            var retornoTrocacao = trocarNumeroConhecimento(oConhecimento, pTransacao, plog);

                                            if (retornoTrocacao.erro)
                                            {
                                                // A failed conhecimento renumbering rolls back the
                                                // invoice transaction and stops reading rows, the
                                                // same as a missing document.
                                                pTransacao.Rollback();

                                                lBuscarRota = true;
                                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroConhecimento",
                                                mensagem: retornoTrocacao.mensagem,
                                                canal: (int)TipoDocumento.Conhecimento,
                                                grupo: oFuncao.grupo,
                                                empresa: oFuncao.empresa,
                                                filial: oFuncao.filial,
                                                unidade: oFuncao.unidade,
                                                diferenciadornumero: oFuncao.diferenciadornumero,
                                                serie: oFuncao.serie,
                                                numero: oFuncao.numero);

                                                plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico, 0,
                                                enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                this.ToString() + ".trocarNumeroConhecimento", retornoTrocacao.mensagem, 
                                                item.codigousuario.Value, (int)TipoDocumento.Conhecimento,
                                                oFuncao.grupo, oFuncao.empresa, oFuncao.filial, oFuncao.unidade,
                                                oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);
                                                break;
                                            }
                                        }
                                    }
                                    else if (oFuncao.tipodocumento == 8) //Recibo
                                    {
                                        // Looks up the recibo by the row's composite key within
                                        // the same transaction context.
                                        var oRecibo = new reciboRepositorio(pTransacao.getContext()).Find(new object[] { oFuncao.grupo, oFuncao.empresa,
                                            oFuncao.filial, oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero });
                                        if (oRecibo == null)
                                        {
                                            String cMensagemRecibo = "Não foi possível localizar a nota fiscal serviço.";
                                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalServico",
                                                mensagem: cMensagemRecibo,
                                                canal: (int)TipoDocumento.Recibo,
                                                grupo: oFuncao.grupo,
                                                empresa: oFuncao.empresa,
                                                filial: oFuncao.filial,
                                                unidade: oFuncao.unidade,
                                                diferenciadornumero: oFuncao.diferenciadornumero,
                                                serie: oFuncao.serie,
                                                numero: oFuncao.numero);

                                            plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico,
                                                0, enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                this.ToString() + ".trocarNumeroConhecimento", cMensagemRecibo, item.codigousuario.Value,
                                                (int)TipoDocumento.Recibo, oFuncao.grupo, oFuncao.empresa,
                                                oFuncao.filial, oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);

                                            // Missing recibo: log on the Recibo channel, roll back
                                            // and stop reading rows for this invoice.
                                            pTransacao.Rollback();

                                            lBuscarRota = true;
                                            break;
                                        }
                                        else
                                        {
                                            // Same pattern as the conhecimento case, with the
                                            // recibo renumbered by trocarNumeroRecibo.
                                            var retornoTrocacao = trocarNumeroRecibo(oRecibo, pTransacao, plog);

                                            if (retornoTrocacao.erro)
                                            {
                                                // Rollback and flag before logging, so the invoice's
                                                // changes are discarded whatever happens with the
                                                // log writes.
                                                pTransacao.Rollback();

                                                lBuscarRota = true;
                                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroNotaFiscalServico",
                                                    mensagem: retornoTrocacao.mensagem,
                                                    canal: (int)TipoDocumento.Recibo,
                                                    grupo: oFuncao.grupo,
                                                    empresa: oFuncao.empresa,
                                                    filial: oFuncao.filial,
                                                    unidade: oFuncao.unidade,
                                                    diferenciadornumero: oFuncao.diferenciadornumero,
                                                    serie: oFuncao.serie,
                                                    numero: oFuncao.numero);

                                                plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico, 0,
                                                enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                this.ToString() + ".trocarNumeroRecibo",
                                                retornoTrocacao.mensagem, item.codigousuario.Value, (int)TipoDocumento.Recibo,
                                                oFuncao.grupo, oFuncao.empresa, oFuncao.filial, oFuncao.unidade,
                                                oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);
                                                break;
                                            }
                                        }
                                    }
                                    else if (oFuncao.tipodocumento == 10) //Nota Fiscal Serviço
                                    {
                                        // The row may point to the current invoice or to another
                                        // service invoice; both are reloaded through the shared
                                        // context.
                                        var oNotaFiscalServico = new notafiscalservicoRepositorio(pTransacao.getContext()).Find(new object[] { oFuncao.grupo, oFuncao.empresa,
                                            oFuncao.filial, oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero });
                                        if (oNotaFiscalServico == null)
                                        {
                                            String cMensagemNotaFiscalServico = "Não foi possível localizar a nota fiscal serviço.";
                                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarNotaFiscalServico",
                                                mensagem: cMensagemNotaFiscalServico,
                                                canal: (int)TipoDocumento.NotaFiscalServico,
                                                grupo: oFuncao.grupo,
                                                empresa: oFuncao.empresa,
                                                filial: oFuncao.filial,
                                                unidade: oFuncao.unidade,
                                                diferenciadornumero: oFuncao.diferenciadornumero,
                                                serie: oFuncao.serie,
                                                numero: oFuncao.numero);

                                            plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico, 0,
                                                enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                this.ToString() + ".trocarNumeroNotaFiscalServico",
                                                cMensagemNotaFiscalServico, item.codigousuario.Value, (int)TipoDocumento.NotaFiscalServico,
                                                oFuncao.grupo, oFuncao.empresa, oFuncao.filial, oFuncao.unidade, oFuncao.diferenciadornumero, 
                                                oFuncao.serie, oFuncao.numero);

                                            // Missing service invoice: warn, roll back and stop
                                            // reading rows.
                                            pTransacao.Rollback();

                                            lBuscarRota = true;
                                            break;
                                        }
                                        else
                                        {
                                            // Renumbers the service invoice found for this row
                                            // within the current transaction.
                                            var retornoTrocacao = trocarNumeroNotaFiscalServico(oNotaFiscalServico, pTransacao, plog);

                                            if (!retornoTrocacao.erro)
                                            {
                                                oDadosTrocarCodigo.Add(new notafiscalservico
                                                {
                                                    grupo = oNotaFiscalServico.grupo,
                                                    empresa = oNotaFiscalServico.empresa,
                                                    filial = oNotaFiscalServico.filial,
                                                    unidade = oNotaFiscalServico.unidade,
                                                    diferenciadornumero = oNotaFiscalServico.diferenciadornumero,
                                                    serie = oNotaFiscalServico.serie,
                                                    numero = oNotaFiscalServico.numero
                                                });
                                            }
                                            else
                                            {
                                                // Failure rolls back the invoice transaction, flags
                                                // the early end and logs on the service-invoice
                                                // channel.
                                                pTransacao.Rollback();

                                                lBuscarRota = true;

                                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".trocarNumeroNotaFiscalServico",
                                                    mensagem: retornoTrocacao.mensagem,
                                                    canal: (int)TipoDocumento.NotaFiscalServico,
                                                    grupo: oFuncao.grupo,
                                                    empresa: oFuncao.empresa,
                                                    filial: oFuncao.filial,
                                                    unidade: oFuncao.unidade,
                                                    diferenciadornumero: oFuncao.diferenciadornumero,
                                                    serie: oFuncao.serie,
                                                    numero: oFuncao.numero);

                                                plog.GravarLogDocumentoAutomatico((int)enuTipoLog.Warning, ParametroSistema.CodigoServico, 0,
                                                    enuRotinaEmissaoAutomatica.Nota_Fiscal_Servico_TrocarNumero,
                                                    this.ToString() + ".ProcessarRecibo",
                                                    retornoTrocacao.mensagem, item.codigousuario.Value, (int)TipoDocumento.NotaFiscalServico,
                                                    oFuncao.grupo, oFuncao.empresa, oFuncao.filial, 
                                                    oFuncao.unidade, oFuncao.diferenciadornumero, oFuncao.serie, oFuncao.numero);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                        // Commits only when every row ran without an early end; an invoice with no
                        // rows from the function also commits here.
                        if (!lBuscarRota)
                            pTransacao.Commit();
                    }
                    catch (Exception exceptionInterno)
                    {
                        // Any exception in the per-invoice block rolls back that invoice, logs it
                        // as an error and moves on to the next invoice.
                        pTransacao.Rollback();

                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalServico",
                            excecao: exceptionInterno, nomeervico: EventoWindowsLog, nomearquivo: EventoWindowsFonte);
                    }
                }
            }
            catch (Exception exception)
            {
                // Catches failures outside the per-invoice block, for example when iterating the
                // input list; processing of the remaining invoices stops here.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalServico",
                    excecao: exception, nomeervico: EventoWindowsLog, nomearquivo: EventoWindowsFonte);
            }
        }
    }
}

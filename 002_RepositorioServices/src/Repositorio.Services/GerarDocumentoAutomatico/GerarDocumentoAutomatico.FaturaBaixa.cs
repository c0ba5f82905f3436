/*
 * Settles invoice batches for one group and company by passing each batch to a database processing
 * function and logging the result. ThreadFaturaBaixa runs this in a loop while bNonStop is set.
 * Each pass opens a new Transacao and LogIncluir, calls ProcessarFaturaBaixa, then sleeps for a
 * configured interval. ProcessarFaturaBaixa loads the batches and sends each one to
 * EfetuarBaixaFatura. RemoveThreadListaDespesaOperacional separately removes finished threads from
 * the shared ControleExecucaoThreadDespesaOperacional list.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Funcoes;
using Repositorio.Services.Maintenance;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        private void RemoveThreadListaDespesaOperacional(LogIncluir plog)
        {
            try
            {
                // The loop walks a ToList copy so that Remove on the real list does not break the
                // enumeration.
                foreach (var item in ControleExecucaoThreadDespesaOperacional.ToList())
                {
                    if (!item.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, $"{nameof(RemoveThreadListaDespesaOperacional)}", item.processo, controle: item.controle, descricaoerro: "REMOVIDO");

                        ControleExecucaoThreadDespesaOperacional.Remove(item);
                    }
                    else
                    {
                        // While the service runs, live threads stay in the list. Once bNonStop is
                        // false, this blocks until each thread ends and then removes it.
                        if (!bNonStop)
                        {
                            item.thrd.Join();
                            ControleExecucaoThreadDespesaOperacional.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only when a log is supplied and are never rethrown, so the
                // caller keeps going.
                if (plog != null)
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, $"{nameof(RemoveThreadListaDespesaOperacional)}", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        private void ThreadFaturaBaixa(int pGrupo, int pEmpresa)
        {
            try
            {
                // The flag is also checked again after processing, so a stop requested during a
                // pass skips the sleep and ends the loop at once.
                while (bNonStop)
                {
                    //Transações por Entidade-----
                    using (Transacao pTransacao = new Transacao())
                    {
                        //Log por Entidade ----
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        // The transaction's own log callback writes to the same LogIncluir, so
                        // both share one log context per pass.
                        pTransacao.SetProcedureLog(plog.GravaLog);
                        // Exceptions raised inside processing are caught and logged there, so one
                        // bad pass does not end this loop.
                        ProcessarFaturaBaixa(pGrupo, pEmpresa, pTransacao, plog);
                    }

                    if (bNonStop)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoFaturaBaixa));
                }

            }
            catch (Exception ex)
            {
                //Erro Geral
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        public void ProcessarFaturaBaixa(int pGrupo, int pEmpresa, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (var dalFaturaBaixaLote = new Repositorio.DAL.Repositorios.fatura_baixaloteRepositorio(pTransacao.getContext()))
                {
                    // Every batch returned here is settled inside the single transaction opened
                    // for this pass.
                    var pFaturaBaixaLote = dalFaturaBaixaLote.BuscarFaturaBaixaLote(pGrupo, pEmpresa);

                    foreach (var item in pFaturaBaixaLote.ToList())
                    {
                        // Each batch catches its own errors, so a failing batch is logged and the
                        // remaining ones are still processed.
                        EfetuarBaixaFatura(item, pTransacao, plog);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while loading or iterating batches is logged with group and company,
                // and the next cycle tries again after the sleep.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".ProcessarFaturaBaixa", null, null, null, pGrupo, pEmpresa, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }


        private void EfetuarBaixaFatura(Entidades.Repositorios.fatura_baixalote pFatura_BaixaLote, Transacao pTransacao, LogIncluir plog)
        {
            int lCodigoUsuario;
            fnc_fatura_baixalote_processar fncFatura_BaixaLote_Processar = null;
            try
            {
                // A batch with no user falls back to user 1. For example, null gives 1 and 57
                // gives 57.
                lCodigoUsuario = !pFatura_BaixaLote.codigousuario.HasValue ? 1 : Convert.ToInt32(pFatura_BaixaLote.codigousuario);

                // The function is called with the fixed operation "LIQUIDACAO" plus the batch's
                // user, group, company, document branch, document unit and id.
                fncFatura_BaixaLote_Processar = new fnc_fatura_baixalote_processarFuncao(pTransacao.getContext()).Executar
                    (
                          "LIQUIDACAO"
                        , lCodigoUsuario
                        , Convert.ToInt32(pFatura_BaixaLote.grupo)
                        , Convert.ToInt32(pFatura_BaixaLote.empresa)
                        , Convert.ToInt32(pFatura_BaixaLote.filialdocumento)
                        , Convert.ToInt32(pFatura_BaixaLote.unidadedocumento)
                        , pFatura_BaixaLote.id
                    );



                // The function's erro flag only picks the log level. Its message is stored as
                // descricaoerro in both cases, with the batch id as the document.
                if (fncFatura_BaixaLote_Processar.erro)
                {

                    var mensagem = fncFatura_BaixaLote_Processar.mensagem;
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".EfetuarBaixaFatura", descricaoerro: mensagem, grupo: pFatura_BaixaLote.grupo, empresa: pFatura_BaixaLote.empresa, filial: pFatura_BaixaLote.filial, unidade: pFatura_BaixaLote.unidade, documento: pFatura_BaixaLote.id);
                }
                else
                {
                    var mensagem = fncFatura_BaixaLote_Processar.mensagem;
                    plog.GravarLog(Maintenance.Enums.enuTipoLog.Information, ToString() + ".EfetuarBaixaFatura", descricaoerro: mensagem, grupo: pFatura_BaixaLote.grupo, empresa: pFatura_BaixaLote.empresa, filial: pFatura_BaixaLote.filial, unidade: pFatura_BaixaLote.unidade, documento: pFatura_BaixaLote.id);
                }
            }
            catch (Exception ex)
            {
                // An exception here is logged against this batch only, with its id in the document
                // position, and is not rethrown.
                plog.GravarLog(Maintenance.Enums.enuTipoLog.Error, ToString() + ".EfetuarBaixaFatura", null, null, null, pFatura_BaixaLote.grupo, pFatura_BaixaLote.empresa, pFatura_BaixaLote.filial, pFatura_BaixaLote.unidade, null, null, pFatura_BaixaLote.id, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);

            }
        }
    }
}

/*
 * Manages the service-lock timestamp (dtbloqueadoservico) on coleta records and the worker threads
 * of this partial class. VerificarDataBloqueioColetaIndevida clears locks that have been held too
 * long. AtualizarDocumentoAutomaticoDtBloqueadoServico sets or clears the lock for the coletas
 * tied to a gerardocumentoautomatico entry. Both end in AtualizarColetaDtBloqueadoServico, which
 * saves one coleta through the context of the shared Transacao. RemoveThreadLista prunes
 * ControleExecucaoThread, and ThreadGerenciamentoRisco opens its own Transacao and log before
 * handing the entries to ProcessarGerenciamentoRisco. Each method logs exceptions and does not
 * rethrow them.
 */
namespace Repositorio.Services.GerarDocumentoAutomatico
{
    using Repositorio.DAL.Contexto;
    using Repositorio.DAL.Repositorios;
    using Repositorio.Entidades.Repositorios;
    using Repositorio.Services.Maintenance;
    using static Repositorio.Services.Maintenance.Enums;
    using Repositorio.Services.Common;
    using Repositorio.Util;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.Eventing.Reader;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using static Repositorio.Services.Common.CommonServices;

    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Clears locks older than 20 minutes, checked only on coletas included in the last 20
        /// days. Example: if the check runs at 10:25, the cutoff is 10:05. A coleta locked at 10:00
        /// is cleared because 10:00 &lt;= 10:05, and one locked at 10:10 keeps its lock. A locked
        /// coleta whose dtinc is older than 20 days is never loaded here, so it is never released
        /// by this method.
        /// </summary>
        private void VerificarDataBloqueioColetaIndevida(Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                // Lower bound on the inclusion date (dtinc), used in the query filter below.
                var lIntervalo = new { dtInclusaoColeta = DateTime.Now.AddDays(-20) };
                // Convert.ToInt32(20) is simply 20, so the cutoff is now minus 20 minutes.
                var dtLimiteMenos20Min = DateTime.Now.AddMinutes(-Convert.ToInt32(20));

                using (var clRep = new coletaRepositorio(pTransacao.getContext()))
                {
                    List<Repositorio.Entidades.Repositorios.coleta> lDocBloqueado = new List<coleta>();
                    // ToList loads every matching row before the loop, so the updates run against
                    // a materialized list rather than an open query.
                    lDocBloqueado = clRep.Get(x => x.dtbloqueadoservico != null && x.dtinc >= lIntervalo.dtInclusaoColeta).ToList();
                    foreach (Repositorio.Entidades.Repositorios.coleta pCole in lDocBloqueado)
                    {
                        if (pCole.dtbloqueadoservico <= dtLimiteMenos20Min)
                        {
                            // Passing null clears the lock. Each call saves on its own and catches
                            // its own errors, so a failing coleta is logged and the loop moves on
                            // to the next one.
                            AtualizarColetaDtBloqueadoServico(
                                    pCole.grupo,
                                    pCole.empresa,
                                    pCole.filial,
                                    pCole.unidade,
                                    pCole.diferenciadornumero,
                                    pCole.serie,
                                    pCole.numero,
                                    null,
                                    pTransacao,
                                    plog
                                    );
                        }
                    }


                }
            }
            catch (Exception e)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".VerificarDataBloqueioColetaIndevida", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Acts only when tipodocumento is 27; any other type leaves this method without doing
        /// anything. With agrupador 1, the entry groups several coletas, which are listed in
        /// gerardocumentoautomatico_coleta under the same sequencia, and each one is updated.
        /// Otherwise, the entry's own key columns identify a single coleta. A null
        /// pDataBloqueadoServico clears the lock, and a date sets it.
        /// </summary>
        private void AtualizarDocumentoAutomaticoDtBloqueadoServico(gerardocumentoautomatico pGerarDocAut, DateTime? pDataBloqueadoServico, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                if (pGerarDocAut.tipodocumento == 27)
                {
                    if (pGerarDocAut.agrupador == 1)
                    {
                        using (var clRep = new gerardocumentoautomatico_coletaRepositorio(pTransacao.getContext()))
                        {
                            foreach (gerardocumentoautomatico_coleta gdCole in clRep.Get(x => x.sequencia == pGerarDocAut.sequencia).ToList())
                            {
                                AtualizarColetaDtBloqueadoServico(
                                    gdCole.grupo,
                                    gdCole.empresa,
                                    gdCole.filial,
                                    gdCole.unidade,
                                    gdCole.diferenciadornumero,
                                    gdCole.serie,
                                    gdCole.numero,
                                    pDataBloqueadoServico,
                                    pTransacao,
                                    plog);
                            }
                        }
                    }
                else
                {
                    // If any key column is null, .Value throws InvalidOperationException, which is
                    // caught and logged below.
                    AtualizarColetaDtBloqueadoServico(
                        pGerarDocAut.grupo.Value,
                        pGerarDocAut.empresa.Value,
                        pGerarDocAut.filial.Value,
                        pGerarDocAut.unidade.Value,
                        pGerarDocAut.diferenciadornumero.Value,
                        pGerarDocAut.serie.Value,
                        pGerarDocAut.numero.Value,
                        pDataBloqueadoServico,
                        pTransacao,
                        plog);
                }
                }
            }
            catch (Exception e)
            {
                // Writes the error twice: once to the general log with the entry's key, and once
                // to the automatic-document log under its sequencia. In the second call,
                // GetValueOrDefault turns a null grupo or empresa into 0.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".AtualizarDocumentoAutomaticoDtBloqueadoServico", null, null, pGerarDocAut.tipodocumento, pGerarDocAut.grupo, pGerarDocAut.empresa, pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero, null, null, null, pGerarDocAut.sequencia, e, EventoWindowsLog, EventoWindowsFonte);
                plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, pGerarDocAut.sequencia, enuRotinaEmissaoAutomatica.DataHora, ToString() + ".AtualizarDocumentoAutomaticoDtBloqueadoServico", e, pGerarDocAut.usuariocodigoemissor, 27, pGerarDocAut.grupo.GetValueOrDefault(), pGerarDocAut.empresa.GetValueOrDefault(), pGerarDocAut.filial, pGerarDocAut.unidade, pGerarDocAut.diferenciadornumero, pGerarDocAut.serie, pGerarDocAut.numero);
            }
        }

        /// <summary>
        /// Looks up one coleta by its seven-part key, changes only dtbloqueadoservico and saves at
        /// once. If no coleta matches, nothing happens.
        /// </summary>
        private void AtualizarColetaDtBloqueadoServico(int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero, int pSerie, int pNumero, DateTime? pDataBloqueadoServico, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                using (var clRepColetaUpdate = new coletaRepositorio(pTransacao.getContext()))
                {
                    var col_update = clRepColetaUpdate.Find(pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero);
                    if (col_update != null)
                    {
                        col_update.dtbloqueadoservico = pDataBloqueadoServico;
                        // Naming the column limits the update to dtbloqueadoservico; SaveAll then
                        // persists it on the transaction's context.
                        clRepColetaUpdate.Atualizar(col_update, "dtbloqueadoservico");
                        clRepColetaUpdate.SaveAll();
                    }
                }
            }
            catch (Exception e)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".AtualizarColetaDtBloqueadoServico", null, null, 27, pGrupo, pEmpresa, pFilial, pUnidade, pDiferenciadorNumero, pSerie, pNumero, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Removes threads that have finished, writing a Debug entry when a log is given. When
        /// bNonStop is false, it also stops live threads before removing them. ToList iterates over
        /// a snapshot, so Remove can be called on ControleExecucaoThread inside the loop.
        /// </summary>
        public void RemoveThreadLista(Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                foreach (var thread in ControleExecucaoThread.ToList())
                {
                    if (!thread.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", thread.processo, thread.controle, null, null, null, null, null, null, null, null, "REMOVIDO", null, null, null, null, null, null);
                        ControleExecucaoThread.Remove(thread);
                    }
                    else if (!bNonStop)
                    {
                        // A thread in WaitSleepJoin is aborted. Any other live thread is joined,
                        // which blocks the caller until that thread ends.
                        if (thread.thrd.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        {
                            thread.thrd.Abort();
                        }
                        else
                        {
                            thread.thrd.Join();
                        }
                        ControleExecucaoThread.Remove(thread);
                    }
                }
            }
            catch (Exception e)
            {
                // plog may be null here, so errors are logged only when a log was passed in.
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Meant to run as a thread body: it creates its own Transacao and a log bound to that
        /// context, and registers the log with the transaction through SetProcedureLog. Failures
        /// outside ProcessarGerenciamentoRisco, such as creating the transaction, have no log
        /// object, so they go to the Windows event log.
        /// </summary>
        public void ThreadGerenciamentoRisco(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico)
        {
            try
            {
                using (Transacao clTran = new Transacao())
                {
                    var plog = new Repositorio.Services.Maintenance.LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, clTran.getContext());
                    clTran.SetProcedureLog(plog.GravaLog);

                    ProcessarGerenciamentoRisco(pGrupo, pEmpresa, pFilial, pUnidade, pGerarDocumentoAutomatico, clTran, plog);
                }
            }
            catch (Exception e)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }

        /// <summary>
        /// Calls GerarGerenciamentoRisco for each entry in list order, all in the same transaction.
        /// An exception that escapes it ends the loop, so the remaining entries are skipped. That
        /// exception is logged with the grupo, empresa, filial and unidade given.
        /// </summary>
        public void ProcessarGerenciamentoRisco(int pGrupo, int pEmpresa, int? pFilial, int? pUnidade, List<gerardocumentoautomatico> pGerarDocumentoAutomatico, Transacao pTransacao, Repositorio.Services.Maintenance.LogIncluir plog)
        {
            try
            {
                using (var clGDA = new gerardocumentoautomaticoRepositorio(pTransacao.getContext()))
                {
                    foreach (var gerarDoc in pGerarDocumentoAutomatico)
                    {
                        GerarGerenciamentoRisco(gerarDoc, pTransacao, plog);
                    }
                }
            }
            catch (Exception e)
            {
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarGerenciamentoRisco", null, null, null, pGrupo, pEmpresa, pFilial, pUnidade, null, null, null, null, null, null, null, e, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

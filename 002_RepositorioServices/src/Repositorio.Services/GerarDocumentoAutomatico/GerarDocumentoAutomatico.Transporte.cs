/*
 * Runs the database routine that generates a transport from one queued automatic-document request
 * and records the result in two logs. It also declares the thread-control state and entry points
 * used by the class's worker threads. GerarTransporte takes the request, the caller's transaction
 * and a logger, and only writes logs when the routine reports an error or an exception occurs.
 * Each failure is written twice, through GravarLog and GravarLogDocumentoAutomatico. The exception
 * path also passes the Windows event log name and source declared below.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        /// <summary>
        /// Event log name and source, passed to GravarLog only in GerarTransporte's catch block
        /// together with the exception.
        /// </summary>
        private static string EventoWindowsLog = "FensaBex";
        private static string EventoWindowsFonte = "ServicoGerarDocumentoAutomatico";

        /// <summary>
        /// Supplies CodigoServico to every GravarLogDocumentoAutomatico call, so it must be
        /// assigned before GerarTransporte runs; if it is null, logging a failure throws, including
        /// from inside the catch block.
        /// </summary>
        public Repositorio.Services.Maintenance.FensaBex ParametroSistema;

        /// <summary>
        /// Gerar transporte a partir do parametro
        /// </summary>
        private void GerarTransporte(Entidades.Repositorios.gerardocumentoautomatico gerardocaut,
                                     DAL.Contexto.Transacao pTransacao,
                                     Maintenance.LogIncluir plog)
        {
            try
            {
                // The routine is keyed by issuing user code and queue sequence and runs against
                // the caller's transaction context. A result with erro false produces no log at
                // all here.
                var retornotransporte = new fnc_gerardocumentoautomatico_processar_transporteFuncao(pTransacao.getContext())
                                       .Executar(gerardocaut.usuariocodigoemissor, gerardocaut.sequencia);

                //Retorno
                if (retornotransporte.erro)
                {
                    // When the result carries a transport number, the failure is attached to that
                    // transport: fixed document type 201 with group, company, differentiator and
                    // number taken from the result instead of the request.
                    if (retornotransporte.numerotransporte != null)
                    {
                        var msgoriginal = "Retorno método \"fnc_gerardocumentoautomatico_processar_transporte\" paramêtros(" + gerardocaut.usuariocodigoemissor + "," + gerardocaut.sequencia + "): " + Environment.NewLine + retornotransporte.mensagem;

                        // Logged at information level even though it is an error branch; the
                        // routine's own message is appended after a line break to the call
                        // description.
                        plog.GravarLog(enuTipoLog.information, this.ToString() + ".GerarTransporte", msgoriginal, tipodocumento: 201, grupo: retornotransporte.grupo, empresa: retornotransporte.empresa, diferenciador: retornotransporte.diferenciadortransporte, numero: retornotransporte.numerotransporte, sequencia: gerardocaut.sequencia);

                        // Arguments are positional in GravarLogDocumentoAutomatico's order; the
                        // two nulls after empresa and the one after the differentiator fill slots
                        // the result does not provide.
                        plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, gerardocaut.sequencia, enuRotinaEmissaoAutomatica.N_GerarDocumentoAutomatico, this.ToString() + ".GerarTransporte", msgoriginal, gerardocaut.usuariocodigoemissor, 201, retornotransporte.grupo, retornotransporte.empresa, null, null, retornotransporte.diferenciadortransporte, null, retornotransporte.numerotransporte);
                    }
                    else
                    {
                        // Without a transport number, the log falls back to the request's own
                        // document keys: type, group, company, branch, unit, differentiator,
                        // series and number.
                        var msgoriginal = "Retorno método \"fnc_gerardocumentoautomatico_processar_transporte\" paramêtros(" + gerardocaut.usuariocodigoemissor + "," + gerardocaut.sequencia + "): " + Environment.NewLine + retornotransporte.mensagem;

                        plog.GravarLog(enuTipoLog.information,
                            this.ToString() + ".GerarTransporte",
                            msgoriginal,
                            tipodocumento: gerardocaut.tipodocumento,
                            grupo: gerardocaut.grupo,
                            empresa: gerardocaut.empresa,
                            filial: gerardocaut.filial,
                            unidade: gerardocaut.unidade,
                            diferenciador: gerardocaut.diferenciadornumero,
                            serie: gerardocaut.serie,
                            numero: gerardocaut.numero,
                            sequencia: gerardocaut.sequencia);

                        // Here numero is passed as Int64?, with a null request number kept as null
                        // instead of being converted.
                        plog.GravarLogDocumentoAutomatico(2,
                            ParametroSistema.CodigoServico,
                            gerardocaut.sequencia,
                            enuRotinaEmissaoAutomatica.N_GerarDocumentoAutomatico,
                            this.ToString() + ".GerarTransporte",
                            msgoriginal,
                            gerardocaut.usuariocodigoemissor,
                            gerardocaut.tipodocumento,
                            gerardocaut.grupo,
                            gerardocaut.empresa,
                            gerardocaut.filial,
                            gerardocaut.unidade,
                            gerardocaut.diferenciadornumero,
                            gerardocaut.serie,
                            gerardocaut.numero == null ? (Int64?)null : Convert.ToInt64(gerardocaut.numero));
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at error level with a null message, the request's
                // document keys and the event log name and source. It is not rethrown, so the
                // caller continues after this method returns.
                plog.GravarLog(enuTipoLog.error,
                    this.ToString() + ".GerarTransporte",
                    null,
                    null,
                    gerardocaut.tipodocumento,
                    gerardocaut.grupo,
                    gerardocaut.empresa,
                    gerardocaut.filial,
                    gerardocaut.unidade,
                    gerardocaut.diferenciadornumero,
                    gerardocaut.serie,
                    gerardocaut.numero == null ? (Int64?)null : Convert.ToInt64(gerardocaut.numero),
                    null,
                    null,
                    null,
                    gerardocaut.sequencia,
                    ex,
                    EventoWindowsLog,
                    EventoWindowsFonte);

                plog.GravarLogDocumentoAutomatico(2,
                    ParametroSistema.CodigoServico,
                    gerardocaut.sequencia,
                    enuRotinaEmissaoAutomatica.N_GerarDocumentoAutomatico,
                    this.ToString() + ".GerarTransporte",
                    ex,
                    gerardocaut.usuariocodigoemissor,
                    gerardocaut.tipodocumento,
                    gerardocaut.grupo,
                    gerardocaut.empresa,
                    gerardocaut.filial,
                    gerardocaut.unidade,
                    gerardocaut.diferenciadornumero,
                    gerardocaut.serie,
                    gerardocaut.numero == null ? (Int64?)null : Convert.ToInt64(gerardocaut.numero));
            }
        }

        /// <summary>
        /// Value type grouping a running-service flag with two integer fields; the constructor
        /// copies each argument into its field unchanged.
        /// </summary>
        private struct CamposAdicionais
        {
            public bool rodandoservico;
            public int despesaoperacional;
            public int ordemvinculada;

            public CamposAdicionais(bool pRodandoServico, int pDespesaOperacional, int pOrdemVinculada)
            {
                rodandoservico = pRodandoServico;
                despesaoperacional = pDespesaOperacional;
                ordemvinculada = pOrdemVinculada;
            }
        }

        /// <summary>
        /// Describes one tracked worker: process and control labels, an execution time and the
        /// Thread carrying it out.
        /// </summary>
        private class ControleEmissao
        {
            public string processo { get; set; }
            public string controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public Thread thrd { get; set; }
        }

        /// <summary>
        /// Separate lists track general workers and operational-expense workers, so entries of one
        /// kind are kept apart from the other.
        /// </summary>
        List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        List<ControleEmissao> ControleExecucaoThreadDespesaOperacional = new List<ControleEmissao>();


        /// <summary>
        /// Public flag that starts true when the instance is created.
        /// </summary>
        public bool bNonStop = true;

        public GerarDocumentoAutomatico()
        {
        }

        /// <summary>
        /// Thin entry point that delegates straight to ThreadNotaFiscalEntradaFilaEmissao with no
        /// extra work.
        /// </summary>
        void ExecutarAcaoNotaFiscalEntradaFilaEmissao()
        {
            ThreadNotaFiscalEntradaFilaEmissao();
        }

        void ExecutarAcaoDespesaOperacional()
        {
            ExecutarProcedimentoDespesaOperacional();
        }

        /// <summary>
        /// Third tracking list, kept for the script-queue workers started through
        /// ExecutarAcaoFilaScripts.
        /// </summary>
        List<ControleEmissao> ControleExecucaoThreadFilaScripts = new List<ControleEmissao>();
        void ExecutarAcaoFilaScripts()
        {
            ExecutarProcedimentoFilaScripts();
        }

        /// <summary>
        /// Entry point for received-XML collection; it only delegates to
        /// ExecutarProcedimentoColetaXMLRecebido.
        /// </summary>
        void ExecutarAcaoColetaXMLRecebido()
        {
            ExecutarProcedimentoColetaXMLRecebido();
        }
    }
}

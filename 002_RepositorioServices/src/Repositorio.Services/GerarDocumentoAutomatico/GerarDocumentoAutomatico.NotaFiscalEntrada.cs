/*
 * Reads incoming invoice documents that are due for generation, plus a queue of invoice-emission
 * requests, and asks a database function to fetch and import each one's XML. Results are written
 * to the log or back to the queue row. ProcessarNotaFiscalEntrada works from
 * manifestacaodestinatario rows, grouped by branch. A background thread loop repeatedly runs the
 * emission queue and then the exclusion queue, each pass inside its own new Transacao. The queue
 * methods share a look-back window taken from ParametroSistema.DiaAnteriorGerarDocumento.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Procedures;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Repositorio.Services.GerarDocumentoAutomatico
{
    public partial class GerarDocumentoAutomatico
    {
        public void ProcessarNotaFiscalEntrada(int pGrupo, int pEmpresa, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                DateTime dt = DateTime.Now;
                // Look-back cutoff: with DiaAnteriorGerarDocumento set to 5, only documents the
                // repository considers included within the last five days from now are returned.
                DateTime dtInclusaoFiltro = dt.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                Repositorio.DAL.Repositorios.manifestacaodestinatarioRepositorio manifestacaodestinatarioRepositorio = new DAL.Repositorios.manifestacaodestinatarioRepositorio(pTransacao.getContext());
                List<manifestacaodestinatario> listTransf = manifestacaodestinatarioRepositorio.BuscarDocumentoGerar(pGrupo, pEmpresa, dtInclusaoFiltro).ToList();


                // Grouping by grupo, empresa and filial lets the per-branch parameter row be
                // loaded once per branch instead of once per document.
                foreach (var gef in listTransf.GroupBy(x => new { x.grupo, x.empresa, x.filial }).Select(y => new { Grupo = y.Key.grupo, Empresa = y.Key.empresa, Filial = y.Key.filial, listDoc = y }))
                {

                    using (manifestacaodestinatario_parametroRepositorio manifestacaodestinatario_parametroRepositorio = new manifestacaodestinatario_parametroRepositorio(plog.GravaLog))
                    {
                        // FirstOrDefault picks a single parameter row for the branch; it supplies
                        // both the import unit and the emitting user passed to the fetch function
                        // for every document of the group.
                        Repositorio.Entidades.Repositorios.manifestacaodestinatario_parametro manifestacaodestinatario_parametro = manifestacaodestinatario_parametroRepositorio.Get(x => x.grupo == gef.Grupo
                                                 && x.empresa == gef.Empresa
                                                 && x.filial == gef.Filial).FirstOrDefault();
                        // The unit defaults to 1 and is replaced only when the branch parameter
                        // has a non-null unidadeimportacaonotafiscalentrada.
                        int ug = 1;
                        int? ugtmp = manifestacaodestinatario_parametro.unidadeimportacaonotafiscalentrada;
                        if (ugtmp != null)
                        {
                            ugtmp = manifestacaodestinatario_parametro.unidadeimportacaonotafiscalentrada;
                            ug = (int)ugtmp;
                        }

                        foreach (Repositorio.Entidades.Repositorios.manifestacaodestinatario ProcDoc in gef.listDoc)
                        {
                            // Each document has its own try/catch, so an exception on one access
                            // key is logged and the loop moves on to the next document of the
                            // branch.
                            try
                            {
                                Repositorio.DAL.Funcoes.fnc_dratevioi_notafiscalentrada_buscarxmlFuncao fnc_dratevioi_notafiscalentrada_buscarxmlFuncao = new fnc_dratevioi_notafiscalentrada_buscarxmlFuncao(pTransacao.getContext());
                                // The call passes "BUSCAR" as the operation and the manifestation
                                // sequencia. The returned record carries an error flag, message,
                                // document number, series, issuer code and issue date, which feed
                                // the log entries below.
                                var result = fnc_dratevioi_notafiscalentrada_buscarxmlFuncao.Executar(ProcDoc.grupo, ProcDoc.empresa, ProcDoc.filial, ug
                                                    , ProcDoc.chaveacesso, manifestacaodestinatario_parametro.notafiscalentradaautomaticousuarioemissor, "BUSCAR", ProcDoc.sequencia);

                                if (result.erro)
                                {
                                    // On error, a non-null, non-zero numero means the function
                                    // identified a document. That case is logged under service 1
                                    // with the document's identifiers; otherwise it is logged
                                    // under service 141 with the branch, unit and sequence.
                                    if (result.numero != null && result.numero != 0)
                                    {
                                        string mLog = string.Format("Retorno método \"fnc_dratevioi_notafiscalentrada_buscarxml\" paramêtros({0},{1},{2},{3},'{4}',{5},'{6}',{7}): ", ProcDoc.grupo, ProcDoc.empresa, ProcDoc.filial, ug.ToString(), ProcDoc.chaveacesso.ToString(), "1", "BUSCAR", ProcDoc.sequencia) + result.mensagem;
                                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntrada", mLog, result.exceptioncontext, idServico: 1, grupo: result.grupo, empresa: result.empresa, numeroBD: result.numero, serie: result.serie, numeroi: (long?)result.numero, cnpjcpfcodigo: result.cnpjcpfcodigo, datahora: result.dtemissao, sequencia: ProcDoc.sequencia);
                                    }
                                    else
                                    {
                                        string mLogServ = string.Format("Retorno método \"fnc_dratevioi_notafiscalentrada_buscarxml\" paramêtros({0},{1},{2},{3},'{4}',{5},'{6}',{7}): ", ProcDoc.grupo, ProcDoc.empresa, ProcDoc.filial, ug.ToString(), ProcDoc.chaveacesso.ToString(), "1", "BUSCAR", ProcDoc.sequencia) + result.mensagem;
                                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntrada", mLogServ, result.exceptioncontext, idServico: 141, grupo: ProcDoc.grupo, empresa: ProcDoc.empresa, filial: ProcDoc.filial, unidade: ug, sequencia: ProcDoc.sequencia);
                                    }
                                }
                                else
                                {
                                    // A successful fetch is still recorded, as a Log-type entry
                                    // carrying the document number, series and issuer, so every
                                    // processed key leaves a trace.
                                    string mLog = string.Format("Retorno método \"fnc_dratevioi_notafiscalentrada_buscarxml\" paramêtros({0},{1},{2},{3},'{4}',{5},'{6}',{7}): ", ProcDoc.grupo, ProcDoc.empresa, ProcDoc.filial, ug.ToString(), ProcDoc.chaveacesso.ToString(), "1", "BUSCAR", ProcDoc.sequencia) + result.mensagem;
                                    plog.GravarLog(enuTipoLog.Log, this.ToString() + ".ProcessarNotaFiscalEntrada", mLog, result.exceptioncontext, idServico: 1, grupo: result.grupo, empresa: result.empresa, numeroBD: result.numero, serie: result.serie, numeroi: (long?)result.numero, cnpjcpfcodigo: result.cnpjcpfcodigo, datahora: result.dtemissao, sequencia: ProcDoc.sequencia);
                                }

                                fnc_dratevioi_notafiscalentrada_buscarxmlFuncao.Dispose();
                            }
                            catch (Exception ex)
                            {
                                // This catch logs the document's own unidade field rather than the
                                // unit resolved from the branch parameter, and also sends the
                                // error to the Windows event log.
                                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntrada", idServico: 141, grupo: ProcDoc.grupo, empresa: ProcDoc.empresa, filial: ProcDoc.filial, unidade: ProcDoc.unidade, sequencia: ProcDoc.sequencia, erroNoBanco: ex, EventLogName: EventoWindowsLog, EventLogSource: EventoWindowsFonte);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the per-document loop, such as the initial query or
                // the parameter lookup; the entry is tied only to the group and company given by
                // the caller.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntrada", idServico: 1, grupo: pGrupo, empresa: pEmpresa, erroNoBanco: ex, EventLogName: EventoWindowsLog, EventLogSource: EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Runs while bNonStop is true. Any exception escaping the body ends the loop and this
        /// worker, after the exception is written to the Windows event log.
        /// </summary>
        private void ThreadNotaFiscalEntradaFilaEmissao()
        {
            try
            {
                while (bNonStop)
                {
                    // A fresh transaction per pass keeps each cycle's database work and log writes
                    // in one context. It is disposed before the thread sleeps.
                    using (Transacao transacao = new Transacao())
                    {
                        LogIncluir log = new LogIncluir(enuCodigoServico.FensaBex, EventoWindowsLog, EventoWindowsFonte, transacao.getContext());
                        // Binding the log writer to the transaction makes procedure calls made
                        // through it log via the same LogIncluir instance.
                        transacao.SetProcedureLog(log.GravaLog);
                        // Emission runs before exclusion. The exclusion query only takes rows
                        // whose situacaoemissao is no longer 1, so rows handled by emission in
                        // this pass can also be picked up by exclusion.
                        ProcessarNotaFiscalEntradaFilaEmissao(transacao, log);
                        ProcessarNotaFiscalEntradaFilaEmissaoExclusao(transacao, log);
                    }

                    // When the queue feature is disabled, exactly one pass is still made before
                    // the loop exits.
                    if (!ParametroSistema.HabilitarFilaNotaFiscalEntrada)
                    {
                        break;
                    }

                    if (bNonStop)
                    {
                        // The wait between passes comes from BuscaTempoPadrao applied to the
                        // configured queue interval. It is skipped if a stop was requested during
                        // the pass.
                        Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamentoFilaNFEntrada));
                    }
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        public void ProcessarNotaFiscalEntradaFilaEmissao(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (var repxmlemissaonotafiscalentradaRepositorio = new xmlemissaonotafiscalentradaRepositorio(pTransacao.getContext()))
                {
                    DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                    // Only rows with situacaoemissao 1 inside the look-back window are taken,
                    // oldest dtinc first. Since the handler moves each row to 2 or 3, a processed
                    // row is not picked up again by this query.
                    var dadostmp = repxmlemissaonotafiscalentradaRepositorio.Get(x => x.dtinc >= dtInclusaoFiltro && x.situacaoemissao == 1)
                                                       .OrderBy(x => x.dtinc).ToList();
                    foreach (var pXmlEmi in dadostmp)
                    {
                        // The handler catches its own exceptions, so one failing queue row does
                        // not stop the rest of the list.
                        this.ProcessarNotaFiscalEntradaFilaEmissao_ChaveAcesso(pXmlEmi, pTransacao, plog);
                    }

                }
            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissao", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }

        public void ProcessarNotaFiscalEntradaFilaEmissao_ChaveAcesso(xmlemissaonotafiscalentrada pXmlEmi, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                Repositorio.DAL.Repositorios.xmlemissaonotafiscalentradaRepositorio repxmlemissaonotafiscalentradaRepositorio = new xmlemissaonotafiscalentradaRepositorio(pTransacao.getContext());
                xmlemissaonotafiscalentrada repxmlemissaonotafiscalentrada = null;

                // The access key is first resolved to grupo, empresa, filial and unidade. These
                // values are needed as arguments for the XML fetch below.
                fnc_chaveacesso_buscargefu fnc = new fnc_chaveacesso_buscargefuFuncao(pTransacao.getContext()).Executar(pXmlEmi.chaveacesso);
                // If the key cannot be resolved, the row is closed with situacaoemissao 3 and the
                // function's message, saved immediately, and no fetch is attempted.
                if (fnc.erro)
                {
                    repxmlemissaonotafiscalentrada = repxmlemissaonotafiscalentradaRepositorio.Find(pXmlEmi.sequencia);
                    repxmlemissaonotafiscalentrada.situacaoemissao = 3;
                    repxmlemissaonotafiscalentrada.mensagem = fnc.mensagem;
                    // Atualizar is given the two column names being changed, situacaoemissao and
                    // mensagem.
                    repxmlemissaonotafiscalentradaRepositorio.Atualizar(repxmlemissaonotafiscalentrada, "situacaoemissao", "mensagem");
                    repxmlemissaonotafiscalentradaRepositorio.SaveAll();
                    repxmlemissaonotafiscalentradaRepositorio.Dispose();
                    return;
                }

                Repositorio.DAL.Funcoes.fnc_dratevioi_notafiscalentrada_buscarxmlFuncao fncdratevioi_notafiscalentrada_buscarxml = new fnc_dratevioi_notafiscalentrada_buscarxmlFuncao(pTransacao.getContext());

                // The emitting user comes from the queue row's codigousuario, not from a branch
                // parameter, and the queue sequencia is passed through to the function.
                fnc_dratevioi_notafiscalentrada_buscarxml result = fncdratevioi_notafiscalentrada_buscarxml
                                    .Executar((int)fnc.grupo, (int)fnc.empresa, (int)fnc.filial, (int)fnc.unidade
                                                , pXmlEmi.chaveacesso, (int?)pXmlEmi.codigousuario, "BUSCAR", pXmlEmi.sequencia);

                // The row is reloaded by sequencia after the fetch, and the fetched copy is the
                // one that gets the new status.
                repxmlemissaonotafiscalentrada = repxmlemissaonotafiscalentradaRepositorio.Find(pXmlEmi.sequencia);
                // A returned non-null, non-zero numero marks the row 2; a null or zero number
                // marks it 3. Either way the function's message is stored, so the outcome can be
                // read from the row.
                if (result.numero != null && result.numero != 0)
                {
                    repxmlemissaonotafiscalentrada.situacaoemissao = 2;
                }
                else
                {
                    repxmlemissaonotafiscalentrada.situacaoemissao = 3;
                }
                repxmlemissaonotafiscalentrada.mensagem = result.mensagem;
                repxmlemissaonotafiscalentradaRepositorio.Atualizar(repxmlemissaonotafiscalentrada, "situacaoemissao", "mensagem");
                repxmlemissaonotafiscalentradaRepositorio.SaveAll();
                repxmlemissaonotafiscalentradaRepositorio.Dispose();
            }
            catch (Exception ex)
            {
                // The log entry carries the queue sequencia and access key so the failing row can
                // be traced.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissao_ChaveAcesso", sequencia: pXmlEmi.sequencia, chaveacesso: pXmlEmi.chaveacesso, erroNoBanco: ex, EventLogName: EventoWindowsLog, EventLogSource: EventoWindowsFonte);
            }
        }

        public void ProcessarNotaFiscalEntradaFilaEmissaoExclusao(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                var readOnly = new xmlemissaonotafiscalentradaRepositorio(pTransacao.getContext());
                DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorGerarDocumento);
                // Selects rows in the look-back window whose emission is no longer pending
                // (situacaoemissao other than 1) and whose situacaoexcluir is 1 or 2, oldest
                // first.
                var dadostmp = readOnly.Get(x => x.dtinc >= dtInclusaoFiltro && x.situacaoemissao != 1
                                     && (new List<int>() { 1, 2 }).Contains(x.situacaoexcluir))
                                       .OrderBy(x => x.dtinc).ToList();
                foreach (var pXmlEmi in dadostmp)
                {
                    // Each selected row is passed with the shared transaction and log to the
                    // per-row exclusion handler.
                    this.ProcessarNotaFiscalEntradaFilaEmissao_Exclusao(pXmlEmi, pTransacao, plog);
                }
                readOnly.Dispose();
            }
            catch (Exception ex)
            {
                // Errors here are written both to the service log and to the Windows event log
                // through the same GravarLog overload used by the emission queue.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarNotaFiscalEntradaFilaEmissaoExclusao", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

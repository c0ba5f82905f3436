/*
 * For each conhecimento in a list, opens a transaction and calls a database function that returns
 * a batch of automatically generated documents linked to it. Each returned row is then handled by
 * its document type through trocarNumeroConhecimento, trocarNumeroRecibo or
 * trocarNumeroNotaFiscalServico. The repositories, the function and those helpers all share
 * pTransacao.getContext(), so one Begin covers the whole batch, and it ends in one Commit or
 * Rollback. The first failing row stops its batch and is written to both plog.GravarLog and
 * plog.GravarLogDocumentoAutomatico. Exceptions are caught and logged inside the method rather
 * than thrown to the caller.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Repositorio.DAL.Funcoes;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Processes pConhecimento in list order, with one transaction per entry not yet handled,
        /// and returns nothing; results show up only as database changes and log entries.
        /// pTransacao must not already be in an open unit, since Begin is called for each entry.
        /// </summary>
        public void ProcessarConhecimento(int pGrupo, int pEmpresa, int pFilial, int pUnidade, List<conhecimento> pConhecimento, Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // Holds the seven-field keys of conhecimentos already renumbered in this call. It
                // starts empty and grows only after a successful type 6 renumbering, so an input
                // entry whose key was already handled inside an earlier batch is skipped.
                var IdsConhecimentos = new List<conhecimento>();

                foreach (var conhecimento in pConhecimento)
                {
                    // The match uses all seven key fields. An entry that differs in any one of
                    // them, even only serie, is processed again. An empty input list makes the
                    // method do nothing.
                    if (!IdsConhecimentos.Exists(x => x.grupo == conhecimento.grupo && x.empresa == conhecimento.empresa && x.filial == conhecimento.filial && x.unidade == conhecimento.unidade && x.diferenciadornumero == conhecimento.diferenciadornumero && x.serie == conhecimento.serie && x.numero == conhecimento.numero))
                    {
                        // Set by any failure path below. It stops the final Commit from running
                        // after the transaction was already rolled back or committed in the loop.
                        var erro = false;

                        // Begins here, inside the duplicate check, so skipped entries open no
                        // transaction.
                        pTransacao.Begin();

                        try
                        {
                            #region Documentos Automáticos                            

                            using (var execucao = new fnc_cte_automatico_ratearFuncao(pTransacao.getContext()))
                            {
                                // The function is called with rotinaId 6 and the conhecimento's
                                // key, and the whole result is read into a list before any row is
                                // handled. If usuarioemissor is null, .Value throws
                                // InvalidOperationException, which the inner catch turns into a
                                // rollback and a log entry.
                                var consultaDocumentoAutomatico = (from p in execucao.Executar(rotinaId: 6, grupo: conhecimento.grupo, empresa: conhecimento.empresa, filial: conhecimento.filial, unidade: conhecimento.unidade, serie: conhecimento.serie, numero: conhecimento.numero, diferenciadornumero: conhecimento.diferenciadornumero, usuario: conhecimento.usuarioemissor.Value) select p).ToList();

                                // Rows are handled in ascending numero, and the loop breaks on the
                                // first failure, so rows after a failing one are never handled.
                                foreach (var rateio in consultaDocumentoAutomatico.OrderBy(x => x.numero))
                                {
                                    // The function itself reported an error for this row, so
                                    // nothing is renumbered and the batch ends here.
                                    if (rateio.erro)
                                    {
                                        erro = true;
                                        // Whether to undo or keep the work so far is taken from
                                        // the row's efetuarrollback flag, not decided here. Either
                                        // way erro is true, so the Commit after the loop is not
                                        // called again.
                                        if (rateio.efetuarrollback)
                                            pTransacao.Rollback();
                                        else
                                            pTransacao.Commit();
                                        var mensagem2 = rateio.mensagem;
                                        plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", mensagem2, grupo: 6, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                        plog.GravarLogDocumentoAutomatico(rateio.tipolog, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".ProcessarConhecimento", mensagem2, conhecimento.usuarioemissor.Value, 6, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                        // Leaves the rateio loop only. Control goes to the erro
                                        // check and then to the next input conhecimento.
                                        break;
                                    }

                                    // Every row that is not an error is logged with its message
                                    // before its type is checked. Rows whose tipodocumento is not
                                    // 6, 8 or 10 get only this log entry.
                                    var mensagem = rateio.mensagem;
                                    plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", mensagem, grupo: 6, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);

                                    // Type 6 is a conhecimento. It is the only type whose key is
                                    // recorded in IdsConhecimentos.
                                    if (rateio.tipodocumento == 6)
                                    {
                                        // The record is loaded through the shared context using
                                        // the seven key fields taken from the row, not from the
                                        // input entry.
                                        var objConhecimento = (conhecimento)new conhecimentoRepositorio(pTransacao.getContext()).Find(rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                        // A missing record rolls back the whole batch, including
                                        // rows already renumbered earlier in this loop.
                                        if (objConhecimento == null)
                                        {
                                            pTransacao.Rollback();
                                            erro = true;
                                            mensagem = "Não foi possível localizar o conhecimento.";
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", mensagem, grupo: 6, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".ProcessarConhecimento", mensagem, conhecimento.usuarioemissor.Value, 6, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            break;
                                        }
                                        // The helper returns an object with erro and mensagem
                                        // instead of throwing. Its mensagem is logged only on
                                        // failure.
                                        var ret = trocarNumeroConhecimento(objConhecimento, pTransacao, plog);
                                        if (!ret.erro)
                                        {
                                            // Copies the key read from the located record after
                                            // the helper returns. The copy is a new conhecimento
                                            // holding only these seven fields.
                                            IdsConhecimentos.Add(new conhecimento()
                                            {
                                                grupo = objConhecimento.grupo,
                                                empresa = objConhecimento.empresa,
                                                filial = objConhecimento.filial,
                                                unidade = objConhecimento.unidade,
                                                diferenciadornumero = objConhecimento.diferenciadornumero,
                                                serie = objConhecimento.serie,
                                                numero = objConhecimento.numero
                                            });
                                        }
                                        else
                                        {
                                            // Renumbering failed, so all earlier renumberings in
                                            // this batch are undone too, and the batch stops.
                                            pTransacao.Rollback();
                                            erro = true;
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".trocarNumeroConhecimento", ret.mensagem, grupo: 6, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".trocarNumeroConhecimento", ret.mensagem, conhecimento.usuarioemissor.Value, 6, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            break;
                                        }
                                    }
                                    else if (rateio.tipodocumento == 8)
                                    {
                                        // Type 8 loads a recibo with the row's key and then hands
                                        // it to trocarNumeroRecibo.
                                        var obj = (Entidades.Repositorios.recibo)new reciboRepositorio(pTransacao.getContext()).Find(rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                        if (obj == null)
                                        {
                                            mensagem = "Não foi possível localizar a nota fiscal serviço.";
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarNotaFiscalServico", mensagem, grupo: 8, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".trocarNumeroConhecimento", mensagem, conhecimento.codigousuario.Value, 8, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            pTransacao.Rollback();
                                            erro = true;
                                            break;
                                        }
                                        // A successful recibo renumbering records nothing in
                                        // IdsConhecimentos and goes on to the next row.
                                        var ret = trocarNumeroRecibo(obj, pTransacao, plog);
                                        if (ret.erro)
                                        {
                                            pTransacao.Rollback();
                                            erro = true;
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".trocarNumeroNotaFiscalServico", ret.mensagem, grupo: 8, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".trocarNumeroRecibo", ret.mensagem, conhecimento.codigousuario.Value, 8, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            break;
                                        }
                                    }
                                    else if (rateio.tipodocumento == 10)
                                    {
                                        // Type 10 loads a notafiscalservico with the row's key.
                                        var objNota = (notafiscalservico)new notafiscalservicoRepositorio(pTransacao.getContext()).Find(rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                        if (objNota == null)
                                        {
                                            pTransacao.Rollback();
                                            erro = true;
                                            mensagem = "Não foi possível localizar a nota fiscal serviço.";
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", mensagem, grupo: 10, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".ProcessarConhecimento", mensagem, conhecimento.usuarioemissor.Value, 10, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            break;
                                        }
                                        // As with type 8, a success only lets the loop continue;
                                        // nothing is recorded.
                                        var ret = trocarNumeroNotaFiscalServico(objNota, pTransacao, plog);
                                        if (ret.erro)
                                        {
                                            pTransacao.Rollback();
                                            erro = true;
                                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".trocarNumeroNotaFiscalServico", ret.mensagem, grupo: 10, empresa: rateio.grupo, filial: rateio.empresa, unidade: rateio.filial, diferenciadornumero: rateio.unidade, serie: rateio.diferenciadornumero, numero: rateio.serie, itemnumero: rateio.numero);
                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.ProcessarDocumentos, ToString() + ".trocarNumeroNotaFiscalServico", ret.mensagem, conhecimento.usuarioemissor.Value, 10, rateio.grupo, rateio.empresa, rateio.filial, rateio.unidade, rateio.diferenciadornumero, rateio.serie, rateio.numero);
                                            break;
                                        }
                                    }

                                }

                            }
                            #endregion

                            // Reached when all rows succeeded, including when the function
                            // returned no rows. In both cases the batch is committed as one unit.
                            if (!erro)
                            {
                                pTransacao.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the batch, including from the function, a
                            // repository or a helper, undoes the batch. The exception is logged
                            // and the loop goes on to the next input entry.
                            pTransacao.Rollback();
                            plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", null, excecao: ex, evento: EventoWindowsLog, fonte: EventoWindowsFonte);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions raised outside the inner try, such as from the
                // duplicate check or Begin. Such an exception ends processing of all remaining
                // entries.
                plog.GravarLog(enuTipoLog.Debug, ToString() + ".ProcessarConhecimento", null, excecao: ex, evento: EventoWindowsLog, fonte: EventoWindowsFonte);
            }
        }
    }
}

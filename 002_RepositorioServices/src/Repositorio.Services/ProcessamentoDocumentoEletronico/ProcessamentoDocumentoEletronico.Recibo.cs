/*
 * Runs automatic apportionment for each receipt in a list and renumbers the documents it produces,
 * using one transaction per receipt. For each receipt, the routine calls the database function in
 * fnc_cte_automatico_ratearFuncao. It then walks the returned documents, renumbering each one
 * through the conknowledge, receipt or service-invoice helper that matches its type code. Every
 * receipt's work is committed only when no generated document reports or causes an error;
 * otherwise it is rolled back or committed as the function's result dictates. Messages go to both
 * the general log and the automatic-document log. Receipts renumbered successfully are remembered
 * so that later entries of the input list with the same key are skipped.
 */
using System;
using System.Collections.Generic;
using Repositorio.DAL.Contexto;
using Repositorio.Services.Maintenance;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Funcoes;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Only pRecibo, pTransacao and plog are read; pTransacao is reused for every receipt, so
        /// each Begin here must be matched by exactly one Commit or Rollback before the next
        /// receipt starts.
        /// </summary>
        public void ProcessarRecibo(
            int pGrupo, 
            int pEmpresa, 
            int pFilial, 
            int pUnidade, 
            List<recibo> pRecibo, 
            Transacao pTransacao, 
            LogIncluir plog)
        {
            // This outer handler only catches failures outside the per-receipt block; such a
            // failure logs the error and ends processing of the remaining receipts.
            try
            {
                // Keys of receipts renumbered in this call; it starts empty on every call, so
                // skipping works only within one input list.
                List<recibo> grupo_recibo = new List<recibo>();

                foreach (var recibo in pRecibo)
                {
                    // A receipt is skipped when its seven-part key (grupo, empresa, filial,
                    // unidade, diferenciadornumero, serie, numero) matches a receipt already
                    // renumbered here. For example, with entries A, A, B where A succeeds, the
                    // second A is skipped; if A failed, the second A is tried again in a fresh
                    // transaction.
                    if (!grupo_recibo.Exists(x => x.grupo == recibo.grupo &&
                        x.empresa == recibo.empresa &&
                        x.filial == recibo.filial &&
                        x.unidade == recibo.unidade &&
                        x.diferenciadornumero == recibo.diferenciadornumero &&
                        x.serie == recibo.serie &&
                        x.numero == recibo.numero))
                    {
                        // Tracks whether any generated document ended the loop early, which
                        // decides whether the final commit runs.
                        bool houve_erro = false;

                        // The transaction opens before the using block, so an exception from the
                        // function, including a null usuarioemissor or codigousuario reaching
                        // .Value, is rolled back by the inner catch.
                        pTransacao.Begin();

                        try
                        {

                            // The function object is built on the transaction's context so its
                            // work and the renumbering below share the same open transaction.
                            using (fnc_cte_automatico_ratearFuncao ratear = new fnc_cte_automatico_ratearFuncao(pTransacao.getContext()))
                            {
                                // Passes the fixed code 8 with the receipt's key and issuing user;
                                // the result is the list of documents to renumber, each carrying
                                // its own key, type code, error flag and message.
                                var documentosGerados = ratear.Executar(8, recibo.grupo, recibo.empresa, recibo.filial, recibo.unidade,
                                    recibo.diferenciadornumero, recibo.serie, recibo.numero, recibo.usuarioemissor.Value);

                                // An empty result skips the loop and leads straight to the commit.
                                foreach (var d in documentosGerados)
                                {
                                    string mensagem;

                                    // An error reported by the function stops this receipt at the
                                    // first such document; remaining documents are neither logged
                                    // nor renumbered.
                                    if (d.erro)
                                    {
                                        houve_erro = true;

                                        // The function's own flag picks how the transaction ends,
                                        // so a reported error can still commit whatever the
                                        // function already wrote; houve_erro stays true so the
                                        // final commit is not repeated.
                                        if (d.efetuarrollback)
                                        {
                                            pTransacao.Rollback();
                                        }
                                        else
                                        {
                                            pTransacao.Commit();
                                        }

                                        mensagem = d.mensagem;

                                        // Logged only after the transaction was closed above, with
                                        // the function's own log type d.tipolog used for the
                                        // automatic-document entry.
                                        plog.GravarLog(enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            mensagem, null, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                        plog.GravarLogDocumentoAutomatico(d.tipolog, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            mensagem, recibo.codigousuario.Value, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                        // Leaves the document loop; the transaction has already
                                        // been ended, so nothing else may touch it for this
                                        // receipt.
                                        break;
                                    }
                                    else
                                    {
                                        // Successful documents are logged at Debug level before
                                        // their type-specific renumbering.
                                        mensagem = d.mensagem;

                                        plog.GravarLog(Maintenance.Enums.enuTipoLog.Debug, ToString() + ".ProcessarRecibo",
                                            mensagem, null, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);
                                    }

                                    // Type codes 6, 8 and 10 are resolved through the
                                    // conhecimento, recibo and notafiscalservico repositories; any
                                    // other code is only logged and then passes through untouched.
                                    if (d.tipodocumento == 6)
                                    {
                                        var repCTe = new conhecimentoRepositorio(pTransacao.getContext());
                                        var cte = repCTe.Find(d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                        // A document the function returned but the repository
                                        // cannot find aborts the whole receipt: both logs are
                                        // written, then the transaction is rolled back.
                                        if (cte == null)
                                        {
                                            mensagem = "Não foi possível localizar o conhecimento.";

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            mensagem, null, 6, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            mensagem, recibo.codigousuario.Value, 6, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            break;
                                        }

                                        // Renumbers the found conhecimento inside the same
                                        // transaction; its result carries erro and mensagem.
                                        var retorno = trocarNumeroConhecimento(cte, pTransacao, plog);

                                        // Unlike the not-found case, here the rollback runs before
                                        // the two log calls.
                                        if (retorno.erro)
                                        {
                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            retorno.mensagem, null, 6, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessaRecibo",
                                            retorno.mensagem, recibo.codigousuario.Value, 6, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            break;
                                        }
                                    }
                                    else if (d.tipodocumento == 8)
                                    {
                                        // A new repository is created per document on the shared
                                        // context rather than reused across iterations.
                                        var repRecibo = new reciboRepositorio(pTransacao.getContext());
                                        var r = repRecibo.Find(d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                        if (r == null)
                                        {
                                            mensagem = "Não foi possível localizar o recibo.";

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            mensagem, null, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            mensagem, recibo.codigousuario.Value, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            break;
                                        }

                                        // Only this branch records success, so only type-8
                                        // documents add keys to the skip list.
                                        var retorno = trocarNumeroRecibo(r, pTransacao, plog);

                                        // The key recorded is that of the found receipt r, not the
                                        // input receipt, and it is added before the final commit
                                        // runs.
                                        if (!retorno.erro)
                                        {
                                            grupo_recibo.Add(new recibo()
                                            {
                                                grupo = r.grupo
                                                ,
                                                empresa = r.empresa
                                                ,
                                                filial = r.filial
                                                ,
                                                unidade = r.unidade
                                                ,
                                                diferenciadornumero = r.diferenciadornumero
                                                ,
                                                serie = r.serie
                                                ,
                                                numero = r.numero
                                            });

                                            // Moves to the next generated document; the same
                                            // happens implicitly after a successful type 6 or 10
                                            // renumbering.
                                            continue;
                                        }
                                        else
                                        {
                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            retorno.mensagem, null, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            retorno.mensagem, recibo.codigousuario.Value, 8, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            break;
                                        }
                                    }
                                    else if (d.tipodocumento == 10)
                                    {
                                        // Service invoices follow the same find, renumber and
                                        // abort-on-error sequence as conhecimentos, logged with
                                        // code 10.
                                        var repNFS = new notafiscalservicoRepositorio(pTransacao.getContext());

                                        var nfs = repNFS.Find(d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                        if (nfs == null)
                                        {
                                            mensagem = "Não foi possível localizar a nota fiscal serviço.";

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            mensagem, null, 10, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            mensagem, recibo.codigousuario.Value, 10, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            break;
                                        }

                                        // On success nothing more is done for this document and
                                        // the loop continues.
                                        var retorno = trocarNumeroNotaFiscalServico(nfs, pTransacao, plog);

                                        if (retorno.erro)
                                        {
                                            pTransacao.Rollback();
                                            houve_erro = true;

                                            plog.GravarLog(Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarRecibo",
                                            retorno.mensagem, null, 10, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            plog.GravarLogDocumentoAutomatico(2, ParametroSistema.CodigoServico, 0, enuRotinaEmissaoAutomatica.Rotina_Recibo, ToString() + ".ProcessarRecibo",
                                            retorno.mensagem, recibo.codigousuario.Value, 10, d.grupo, d.empresa, d.filial, d.unidade, d.diferenciadornumero, d.serie, d.numero);

                                            break;
                                        }
                                    }
                                }
                            }

                            // Reached after the loop finishes or breaks; every path that set
                            // houve_erro has already committed or rolled back, so this commit
                            // covers only the error-free case.
                            if (!houve_erro)
                            {
                                pTransacao.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Rolls back any failure from the function call, repository lookups,
                            // renumbering or logging, then logs the exception with the Windows
                            // event log settings. The loop then continues with the next receipt.
                            pTransacao.Rollback();

                            plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarRecibo"
                                , null, null, null, null, null, null, null, null, null, null, null, null, null, null
                                , ex, EventoWindowsLog, EventoWindowsFonte);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Logs with the same Windows event settings as the inner handler but performs no
                // rollback, since no transaction is assumed open at this level.
                plog.GravarLog(enuTipoLog.Error, ToString() + ".ProcessarRecibo"
                                , null, null, null, null, null, null, null, null, null, null, null, null, null, null
                                , ex, EventoWindowsLog, EventoWindowsFonte);
            }
        }
    }
}

/*
 * Pulls pending orders from the CYVELOR GET endpoint, stores each new one locally, and reports the
 * handled queue ids back through the POST Processar Fila endpoint in batches. The method first
 * checks three settings from ParametroSistema and stops with a warning when one is empty, then
 * fetches the order list and deserializes it. Each order is matched by num_pedido against
 * integracaocyvelor and by fl_proc_id against integracaocyvelor_retorno, and any missing rows are
 * inserted on the shared pTransacao context. Queue ids gather in filaParam and are posted each
 * time 100 accumulate, then once more for the remainder after the loop. Failures are logged
 * through plog instead of being rethrown.
 */
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Logs;
using Repositorio.Entidades.BrabeVio.CYVELOR;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Repositorio.Services.BrabeVio
{
    public partial class ConsultarImportarDocumento
    {
        /// <summary>
        /// pTransacao supplies the context that every repository opens on, and the
        /// Begin/Commit/Rollback used for new orders. plog receives each warning and error, because
        /// nothing is rethrown from here.
        /// </summary>
        public void ProcessarIntegracaoCYVELOR_ImportarPedido(Repositorio.DAL.Contexto.Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // A missing setting ends the run before any network call. The checks run in order,
                // so only the first missing setting is reported.
                if (string.IsNullOrEmpty(ParametroSistema.TokenIntegracaoCYVELOR))
                {
                    String mensagem = String.Format("Para efetuar a integração com a CYVELOR é necessário informar o token de autenticação.");
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido", mensagem);
                    return;
                }

                if (string.IsNullOrEmpty(ParametroSistema.UrlCYVELORGetPedidos))
                {
                    String mensagem = String.Format("Para efetuar a integração com a CYVELOR é necessário informar a url do método GET pedidos.");
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido", mensagem);
                    return;
                }

                if (string.IsNullOrEmpty(ParametroSistema.UrlCYVELORPostProcessarFila))
                {
                    String mensagem = String.Format("Para efetuar a integração com a CYVELOR é necessário informar a url do método POST Processar Fila.");
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido", mensagem);
                    return;
                }


                // Only the raw JSON text and an error flag come back here. Deserialization happens
                // below so that a parsing failure can be logged together with the full payload.
                retornoWSCyvelor retorno = TransmitirGetPedidos(ParametroSistema.TokenIntegracaoCYVELOR, ParametroSistema.UrlCYVELORGetPedidos);
                if (retorno.erro)
                {
                    String mensagem = String.Format("Erro ao transmitir método GET Pedidos: {0}.", retorno.mensagem);
                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido.TransmitirGetPedidos", mensagem);
                    return;
                }
                
                // filaParam is created outside the inner try, so the final flush after it still
                // sees the queue ids gathered before a later exception broke the loop.
                envPostProcessaFila filaParam = new envPostProcessaFila();
                try
                {
                    retGetPedidos objGetPedidos = null;

                    try
                    {
                        // MaxJsonLength is raised to 500000000 characters because
                        // JavaScriptSerializer rejects longer input under its much smaller
                        // default, and the whole order list arrives as one string.
                        objGetPedidos = new JavaScriptSerializer { MaxJsonLength = 500000000 }.Deserialize<retGetPedidos>(retorno.jsonRetorno);
                    }
                    catch (Exception ex)
                    {
                        plog.GravarLog(
                            Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                            ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido.Deserialize",
                            String.Format("JSON: {0}; ", retorno.jsonRetorno),
                            erro: ex,
                            logEventoWindow: EventoWindowsLog,
                            logEventoWindowFonte: EventoWindowsFonte);

                        // Returning here skips the final POST, which loses nothing because no
                        // queue ids exist yet.
                        return;
                    }
                    // If the deserialized object or its pedidos list is null, the foreach throws
                    // and the outer catch below logs it. filaParam.orders is still null at that
                    // point, so nothing is posted.
                    foreach (pedido ipedido in objGetPedidos.pedidos)
                    {
                        try
                        {
                            // A fresh repository is opened for each order on the transaction's
                            // context, so all inserts below go through that one context.
                            using (integracaocyvelorRepositorio rep = new integracaocyvelorRepositorio(pTransacao.getContext()))
                            {

                                // num_pedido decides whether the order was imported before. This
                                // lookup runs before Begin, outside the transaction.
                                integracaocyvelor EncontrouRegistro = rep.Get(x => x.num_pedido == ipedido.num_pedido).FirstOrDefault();
                                if (EncontrouRegistro == null)
                                {
                                    try
                                    {
                                        // Begin wraps both inserts, so the order row and its first
                                        // retorno row commit or roll back together.
                                        pTransacao.Begin();
                                        var res = new integracaocyvelor();


                                        res.num_pedido = ipedido.num_pedido;
                                        res.remetente = ipedido.remetente.cnpj.ToString();
                                        res.destinatario = ipedido.destinatario.cnpj_cpf.ToString();
                                        // dt_entrega must be a two-digit day, a two-digit month
                                        // and a four-digit year separated by slashes. Any other
                                        // shape throws here and rolls the order back, so the order
                                        // is neither saved nor queued.
                                        res.dtentrega = DateTime.ParseExact(ipedido.dt_entrega, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                                        res.dtinc = DateTime.Now;



                                        rep.Adicionar(res);
                                        // SaveAll runs before the retorno row is built because
                                        // res.id is read for idintegsilv right after.
                                        rep.SaveAll();

                                        using (integracaocyvelor_retornoRepositorio repRetorno = new integracaocyvelor_retornoRepositorio(pTransacao.getContext()))
                                        {
                                            var resRetorno = new integracaocyvelor_retorno();
                                            resRetorno.acao = ipedido.acao;
                                            resRetorno.idintegsilv = res.id;
                                            resRetorno.fl_proc_id = ipedido.fl_proc_id;
                                            resRetorno.situacao = 1; //Recebido
                                            resRetorno.dtinc = DateTime.Now;
                                            // The whole incoming pedido is kept as JSON in
                                            // retornows.
                                            resRetorno.retornows = new JavaScriptSerializer().Serialize(ipedido); ;

                                            repRetorno.Adicionar(resRetorno);
                                            repRetorno.SaveAll();
                                        }
                                        pTransacao.Commit();

                                        // The list is created lazily, right before an Add, so a
                                        // non-null orders list always holds at least one id.
                                        if (filaParam.orders == null)
                                            filaParam.orders = new List<long>();

                                        // Queuing happens only after Commit, so an order whose
                                        // insert failed never has its fl_proc_id reported back.
                                        filaParam.orders.Add(ipedido.fl_proc_id);

                                    }
                                    catch (Exception e)
                                    {
                                        // Rollback undoes whichever of the two inserts already
                                        // reached the context. The loop then continues with the
                                        // next order.
                                        pTransacao.Rollback();
                                        plog.GravarLog(
                                            Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                                            ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido",
                                            fl_proc: ipedido.fl_proc_id,
                                            erro: e,
                                            logEventoWindow: EventoWindowsLog,
                                            logEventoWindowFonte: EventoWindowsFonte);
                                    }
                                }
                                else
                                {
                                    using (integracaocyvelor_retornoRepositorio repRetorno = new integracaocyvelor_retornoRepositorio(pTransacao.getContext()))
                                    {

                                        // An order that was already imported is matched on both
                                        // its row id and its fl_proc_id. A new queue entry for the
                                        // same num_pedido therefore adds another retorno row
                                        // instead of another order row.
                                        integracaocyvelor_retorno resRetorno = repRetorno.Get(x => x.idintegsilv == EncontrouRegistro.id && x.fl_proc_id == ipedido.fl_proc_id).FirstOrDefault();

                                        if (resRetorno == null)
                                        {
                                            var res = new integracaocyvelor_retorno();
                                            res.acao = ipedido.acao;
                                            res.idintegsilv = EncontrouRegistro.id;
                                            res.fl_proc_id = ipedido.fl_proc_id;
                                            res.situacao = 1; //Recebido
                                            res.dtinc = DateTime.Now;
                                            res.retornows = new JavaScriptSerializer().Serialize(ipedido); ;

                                            // This insert is saved directly, without the
                                            // Begin/Commit pair used for new orders.
                                            repRetorno.Adicionar(res);
                                            repRetorno.SaveAll();

                                            if (filaParam.orders == null)
                                                filaParam.orders = new List<long>();

                                            filaParam.orders.Add(ipedido.fl_proc_id);
                                        }
                                        else
                                        {
                                            // A retorno row already exists for this fl_proc_id,
                                            // yet the id is still queued for the POST, so a
                                            // repeated queue entry is reported again.
                                            if (filaParam.orders == null)
                                                filaParam.orders = new List<long>();

                                            filaParam.orders.Add(ipedido.fl_proc_id);
                                        }
                                    }

                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure outside the new-order catch, such as in the lookups or the
                            // existing-order insert, is logged with the order's fl_proc_id, and
                            // the loop moves on.
                            plog.GravarLog(
                                Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                                ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido",
                                fl_proc: ipedido.fl_proc_id,
                                erro: e,
                                logEventoWindow: EventoWindowsLog,
                                logEventoWindowFonte: EventoWindowsFonte);
                        }

                        // The batch check runs after every order, whether or not that order
                        // succeeded. For example, 250 queued orders are posted as 100, then 100,
                        // with the last 50 sent by the flush after the loop.
                        if (filaParam.orders != null && filaParam.orders.Count() >= 100)
                        {
                            retornoWSCyvelor retornop = TransmitirPostProcessarFila(ParametroSistema.TokenIntegracaoCYVELOR, ParametroSistema.UrlCYVELORPostProcessarFila, filaParam);

                            if (retornop.erro)
                            {
                                String mensagemp = String.Format("Erro ao transmitir método POST Processar Fila: {0}.", retornop.mensagem);
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido.TransmitirPostProcessarFila", mensagemp);
                                // A failed batch POST ends the whole run. The remaining orders are
                                // not read and the final flush is skipped, but the orders already
                                // committed stay saved.
                                return;
                            }
                            //Depois de processar o retorno com sucesso eu limpo a lista para iniciar uma nova
                            filaParam.orders = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception thrown by TransmitirPostProcessarFila inside the loop lands
                    // here before the list is reset, so the flush below posts that same list
                    // again.
                    plog.GravarLog(
                       Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                       ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido",
                       erro: e,
                       logEventoWindow: EventoWindowsLog,
                       logEventoWindowFonte: EventoWindowsFonte);
                }

                // A non-null list always holds at least one id, so this posts the remainder
                // whenever anything was queued after the last batch. A failure here is only
                // logged.
                if (filaParam.orders != null && filaParam.orders.Count() >= 0)
                {
                    retornoWSCyvelor retornop = TransmitirPostProcessarFila(ParametroSistema.TokenIntegracaoCYVELOR, ParametroSistema.UrlCYVELORPostProcessarFila, filaParam);

                    if (retornop.erro)
                    {
                        String mensagemp = String.Format("Erro ao transmitir método POST Processar Fila: {0}.", retornop.mensagem);
                        plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Warning, ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido.TransmitirPostProcessarFila", mensagemp);
                    }
                }
            }
            catch (Exception e)
            {
                // Catches failures from the GET call, the final POST and anything else not handled
                // above, so the method returns normally to its caller.
                plog.GravarLog(
                    Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                    ToString() + ".ProcessarIntegracaoCYVELOR_ImportarPedido",
                    erro: e,
                    logEventoWindow: EventoWindowsLog,
                    logEventoWindowFonte: EventoWindowsFonte);
            }
        }
    }
}

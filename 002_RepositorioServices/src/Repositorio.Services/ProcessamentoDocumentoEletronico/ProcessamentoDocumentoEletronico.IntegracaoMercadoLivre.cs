/*
 * Runs two integration jobs for the document-processing service. The Fusion job confirms carga
 * usage through a web service. It also pulls events from each configured endpoint, passes them to
 * a database function in ascending id order, and keeps the highest id seen in a parameter row and
 * in ParametroSistema; that id is sent on the next obtemEventos call. A failed call adds one to
 * the row's qtdtentativatransmissao rather than stopping the batch. The MercadoLivre job is a
 * dispatcher loop that, while bNonStop holds, keeps at most one worker thread per process name in
 * ControleExecucaoThreadMercadoLivre. Each worker opens its own Transacao and LogIncluir, runs
 * once and ends.
 */
using DrateVio.Helpers;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;
using Services.WS.Fusion;
using Services.WS.FUSIONDMS;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Threading;
using System.Web.Script.Serialization;
using static Repositorio.Services.AvaCTe.AvaCTeConsultas;
using Repositorio.DAL.Impl.AI;
using Repositorio.Entidades.Repositorios.AI;
using Repositorio.Services.SolreZo;
using System.Web;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        #region INTEGRAÇÃO FUSION

        /// <summary>
        /// PROCESSAR INTEGRAÇÃO FUSION CARGA
        /// SOMENTE CONFIRMAÇÃO DE UTILIZAÇÃO NO CONSUMO DO WEBSERVICE FUSION CCLIENTE 
        /// </summary>
        /// <param name="pGrupo"></param>
        /// <param name="pEmpresa"></param>
        /// <param name="pListaCargas"></param>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        public void ProcessarIntegracaoFusionCarga(int pGrupo, int pEmpresa, List<integracaofusion_carga> pListaCargas, Transacao pTransacao, LogIncluir plog)
        {
            // This outer handler only catches what escapes the per-item handling, such as a
            // failure while raising the counter inside the inner catch. Such a failure ends the
            // whole batch and is logged with the Windows event log names.
            try
            {
                foreach (var item in pListaCargas)
                {
                    try
                    {
                        // A new proxy is created for each carga and disposed after its single
                        // call.
                        using (global::Services.WS.Fusion.Fusion ws = new global::Services.WS.Fusion.Fusion())
                        {
                            // The fixed path is appended directly to cUrlWebService, so the base
                            // address must already end with a separator.
                            ws.Url = "" + cUrlWebService + "DrateVio/EDIWS/Fusion.asmx";
                            // A reported failure comes back as ret.erro with ret.mensagem rather
                            // than as an exception, so it gets its own branch next to the catch
                            // below.
                            var ret = ws.ConfirmarUtilizacaoCarga(item.id);

                            if (ret.erro)
                            {
                                // Log de erro
                                plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarIntegracaoFusionCarga"
                                    , ret.mensagem
                                    , grupo: item.grupo
                                    , empresa: item.empresa
                                    , idIntegracaoFusionCarga: item.id);

                                //Atualiza qtdtentativaprocessamento
                                using (var rep = new integracaofusion_cargaRepositorio(pTransacao.getContext()))
                                {
                                    // The row is reloaded by id, and only qtdtentativatransmissao
                                    // is named in Atualizar. SaveAll runs for each item, so an
                                    // increment made earlier in the batch stays saved even if a
                                    // later item fails.
                                    integracaofusion_carga ent = rep.Find(item.id);
                                    ent.qtdtentativatransmissao += 1; //Soma  1
                                    rep.Atualizar(ent, new string[] { "qtdtentativatransmissao" });
                                    rep.SaveAll();
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Log de erro
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegracaoFusionCarga"
                            , e.Message
                            , grupo: item.grupo
                            , empresa: item.empresa
                            , idIntegracaoFusionCarga: item.id);

                        //Atualiza qtdtentativaprocessamento
                        using (var rep = new integracaofusion_cargaRepositorio(pTransacao.getContext()))
                        {
                            integracaofusion_carga ent = rep.Find(item.id);
                            ent.qtdtentativatransmissao += 1; //Soma  1
                            rep.Atualizar(ent, new string[] { "qtdtentativatransmissao" });
                            rep.SaveAll();
                        }

                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                // Log de erro
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegracaoFusion"
                    , e
                    , true
                    , EventoWindowsLog
                    , EventoWindowsFonte);
            }
        }

        /// <summary>
        /// PROCESSAR INTEGRAÇÃO FUSION OCORRENCIA
        /// CONSUMO DO WEBSERVICE FUSION cOBTEMEVENTOS 
        /// </summary>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        public void ProcessarIntegracaoFusionOcorrencia(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                using (var rep = new integracaofusion_configuracaoRepositorio(pTransacao.getContext()))
                {
                    // ret is shared across configurations, but each pass assigns it before using
                    // it.
                    string ret = null;
                    var result = rep.BuscarIntegracaoFusionConfiguracao();
                    if (result != null)
                    {
                        foreach (var item in result)
                        {
                            // A configuration missing any of URL, user or password is skipped
                            // without a log entry.
                            if (!string.IsNullOrWhiteSpace(item.urlwebservice) && !string.IsNullOrWhiteSpace(item.usuariowebservice) && !string.IsNullOrWhiteSpace(item.senhawebservice))
                            {
                                using (FusiontrakWSService wsFusion = new FusiontrakWSService())
                                {
                                    wsFusion.Url = item.urlwebservice;
                                    // The last imported id comes from memory and falls back to "0"
                                    // when it is null. For example, on a first run with no value
                                    // loaded, "0" is sent.
                                    ret = wsFusion.obtemEventos(item.usuariowebservice, item.senhawebservice, ParametroSistema.UltimoIdImportadoObtemEventos?.ToString() ?? "0");
                                }

                                // If this throws, for example on a blank or undeserializable
                                // return, control jumps to the outer catch and the remaining
                                // configurations are not processed in this call.
                                ProcessarRetornoIntegracaoFusionOcorrencia(pTransacao, plog, item.grupo, item.empresa, ret);
                            }
                        }
                    }
                    else
                    {
                        // Only a null list raises this. An empty list just processes nothing, and
                        // the exception is caught and logged below.
                        throw new Exception(string.Format("Processo Abortado! Não foi encontrada configuração de integração."));
                    }
                }
            }
            catch (Exception e)
            {
                // Log de erro
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarIntegracaoFusionOcorrencia"
                    , e
                    , true
                    , EventoWindowsLog
                    , EventoWindowsFonte);
            }
        }

        /// <summary>
        /// PROCESSAR RETORNO INTEGRAÇÃO FUSION OCORRENCIA
        /// </summary>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        /// <param name="pgrupo"></param>
        /// <param name="pempresa"></param>
        /// <param name="retObtemEventos"></param>
        private void ProcessarRetornoIntegracaoFusionOcorrencia(Transacao pTransacao, LogIncluir plog, int pgrupo, int pempresa, string retObtemEventos)
        {
            // A blank response is treated as a failed call and stops processing for this
            // configuration.
            if (String.IsNullOrWhiteSpace(retObtemEventos))
            {
                throw new Exception(string.Format("Ocorreu erro ao consumir o webservice não foi possível obter o retorno."));
            }

            JavaScriptSerializer js = new JavaScriptSerializer();
            // The response must be a JSON array matching RetObtemEventos. A JSON null yields null
            // and reaches the else branch below.
            var ret = js.Deserialize<List<RetObtemEventos>>(retObtemEventos);
            if (ret != null)
            {
                // Ascending order lets the stored id grow step by step. For example, ids 7, 5, 9
                // are processed as 5, 7, 9, and the parameter goes 5 → 7 → 9. Each of those is
                // accepted because it is greater than the previous one.
                foreach (var objRet in ret.OrderBy(x => x.t15_id))
                {
                    // Each event is turned back into JSON on its own and passed whole as the last
                    // argument of the database function.
                    string json = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(objRet);
                    // The id is recorded before the function runs, so an event whose function
                    // returns erro still moves the stored id past it.
                    GravarUltimoIdIntegracaoFusionOcorrencia(pTransacao, plog, objRet.t15_id.ToString());
                    var r = new fnc_ocorrencia_processar_integracaofusionFuncao(pTransacao.getContext()).Executar(1, pgrupo, pempresa, objRet.t32_seq_pedido_erp, objRet.t15_tipo,
                        objRet.t15_dataHora, 2, 2, json);
                    // The function reports failure through r.erro instead of throwing, so the loop
                    // goes on to the next event either way.
                    if (r.erro)
                    {
                        // For the log, this builds a SELECT text with literal values. Non-null
                        // values are single-quoted, the date is formatted as yyyy-MM-dd HH:mm:ss,
                        // null is written as null, and r.mensagem is appended on the next line.
                        var query = $"SELECT * FROM dratevioi.fnc_ocorrencia_processar_integracaofusion({1}, {pgrupo}, {pempresa}, {(objRet.t32_seq_pedido_erp != null ? "'" + objRet.t32_seq_pedido_erp.ToString() + "'" : "null")}, {(objRet.t15_tipo != null ? "'" + objRet.t15_tipo.ToString() + "'" : "null")}, {(objRet.t15_dataHora != null ? "'" + Convert.ToDateTime(objRet.t15_dataHora).ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null")}, {2}, {1}, {(json != null ? "'" + json.ToString() + "'" : "null")}): " + Environment.NewLine + r.mensagem;
                        //Log de erro
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoIntegracaoFusionOcorrencia"
                            , query
                            , grupo: pgrupo
                            , empresa: pempresa);
                    }
                    else
                    {
                        //Log
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ProcessarRetornoIntegracaoFusionOcorrencia"
                        , r.mensagem
                        , grupo: pgrupo
                        , empresa: pempresa);
                    }
                }
            }
            else
            {
                // Reached when deserialization returned null. The caller's catch logs it.
                throw new Exception(string.Format("Ocorreu erro ao deserializar o json de retorno do webservice na classe RetObtemEventos."));
            }
        }

        /// <summary>
        /// Grava o último id importado da obtem eventos na gerenciamentoservico_parametro
        /// </summary>
        /// <param name="pTransacao"></param>
        /// <param name="plog"></param>
        /// <param name="pid"></param>
        private void GravarUltimoIdIntegracaoFusionOcorrencia(Transacao pTransacao, LogIncluir plog, string pid)
        {
            // An empty id leaves the parameter untouched.
            if (!String.IsNullOrEmpty(pid))
            {
                using (var rep = new gerenciamentoservico_parametroRepositorio(pTransacao.getContext()))
                {
                    try
                    {
                        // If the parameter row is missing, Find's result is null and the next
                        // access throws; the catch below logs that.
                        var gerenciamentoservico_parametro = rep.Find(14, "UltimoIDImportadoObtemEventos");
                        long NovoId = Convert.ToInt64(pid);
                        // Both values must parse as Int64. A non-numeric stored or new value
                        // throws FormatException, which is logged below.
                        long UltimoGravadoId = Convert.ToInt64(gerenciamentoservico_parametro.valorparametro);
                        // Only a larger id is saved. With stored "120", a pid of "118" changes
                        // nothing and "125" is saved.
                        if (NovoId > UltimoGravadoId)
                        {
                            gerenciamentoservico_parametro.valorparametro = pid;
                            rep.Atualizar(gerenciamentoservico_parametro, new string[] { "valorparametro" });
                            rep.SaveAll();
                            // The in-memory copy is kept in step, so the next obtemEventos call
                            // uses the new id without reading the table again.
                            ParametroSistema.UltimoIdImportadoObtemEventos = pid;
                        }
                    }
                    catch (Exception e)
                    {
                        plog.GravarLog(enuTipoLog.Error, this.ToString() + ".GravarUltimoIdIntegracaoFusionOcorrencia", observacao: pid, exception: e, eventoWindowsLogName: EventoWindowsLog, eventoWindowsFonte: EventoWindowsFonte);
                        // Errors are logged and swallowed, so the caller goes on to run the
                        // database function for this event.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rotina para ver se tem threads que finalizaram para serem removidas a lista de controle
        /// </summary>
        private void RemoveThreadListaIntegracaoFusion(LogIncluir plog)
        {
            try
            {
                // ToList takes a snapshot, so Remove can change the list while the loop runs.
                foreach (ControleEmissao item in ControleExecucaoThreadIntegracaoFusion.ToList())
                {
                    if (!item.thrd.IsAlive)
                    {
                        // plog is optional here, and every log call is guarded.
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "RemoveThreadListaIntegracaoFusion", processo: item.processo, controle: item.controle, observacao: "REMOVIDO");
                        }
                        ControleExecucaoThreadIntegracaoFusion.Remove(item);
                    }
                    else
                    {
                        // Once bNonStop is false, each live worker is joined, which blocks until
                        // it finishes, and then removed. A shutdown call therefore waits for every
                        // tracked thread.
                        if (!bNonStop)
                        {
                            item.thrd.Join();
                            ControleExecucaoThreadIntegracaoFusion.Remove(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "RemoveThreadListaIntegracaoFusion", exception: e, eventoWindowsLogName: EventoWindowsLog, eventoWindowsFonte: EventoWindowsFonte);
                }
            }
        }

        #endregion

        #region MercadoLivre Transportes
        public void ExecutarProcedimentoIntegracaoMercadoLivre()
        {
            try
            {
                // Each pass runs only while bNonStop is set. The loop also ends after one pass
                // when processarIntegracaoMercadoLivre is false.
                while (bNonStop)
                {
                    // A fresh transaction and log are made for each pass and disposed at its end.
                    // The workers started here open their own, so they do not depend on this one.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                        pTransacao.SetProcedureLog(plog.GravaLog);

                        RemoveThreadListaMercadoLivre(plog);

                        #region Integração Mercado Livre

                        // A worker starts only when no entry with the same processo and controle
                        // is in the list. While that entry stays, no second MERCADOLIVRE worker is
                        // started.
                        if (ControleExecucaoThreadMercadoLivre.Where(x => (x.processo == "MERCADOLIVRE") && (x.controle == "MERCADOLIVRE")).FirstOrDefault() == null)
                        {
                            ControleEmissao item = new ControleEmissao();
                            item.processo = "MERCADOLIVRE";
                            item.controle = "MERCADOLIVRE";
                            item.dtexecucao = DateTime.Now;
                            // The thread is created with default settings, so it is a foreground
                            // thread and keeps the process running until it returns.
                            item.thrd = new Thread(() => ThreadIntegracaoMercadoLivre());
                            item.thrd.Start();
                            // The entry is added after Start, from this dispatcher thread only.
                            ControleExecucaoThreadMercadoLivre.Add(item);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMercadoLivre", processo: item.processo, controle: item.controle, observacao: "ADICIONADO");
                        }

                        #endregion

                        #region Integração Mercado Livre Vinculo Coleta

                        // This check is independent of the first, so the two workers can run at
                        // the same time.
                        if (ControleExecucaoThreadMercadoLivre.Where(x => (x.processo == "MERCADOLIVREVINCULOCOLETA") && (x.controle == "MERCADOLIVREVINCULOCOLETA")).FirstOrDefault() == null)
                        {
                            ControleEmissao item = new ControleEmissao();
                            item.processo = "MERCADOLIVREVINCULOCOLETA";
                            item.controle = "MERCADOLIVREVINCULOCOLETA";
                            item.dtexecucao = DateTime.Now;
                            item.thrd = new Thread(() => ThreadIntegracaoMercadoLivreVinculoColeta());
                            item.thrd.Start();
                            ControleExecucaoThreadMercadoLivre.Add(item);
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadMercadoLivre", processo: item.processo, controle: item.controle, observacao: "ADICIONADO");
                        }

                        #endregion
                    }

                    // When the flag is off, the loop breaks after this single pass without waiting
                    // for the threads it started.
                    if (!this.ParametroSistema.processarIntegracaoMercadoLivre)
                        break;

                    // bNonStop is checked again so that no sleep is taken once a stop has been
                    // requested.
                    if (bNonStop)
                    {
                        Thread.Sleep(BuscaTempoPadrao(this.ParametroSistema.TempoPadraoIntegracaoMercadoLivre));
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the dispatcher loop. It goes to the Windows event log because
                // plog is scoped inside the loop.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }

        public void ThreadIntegracaoMercadoLivre()
        {
            try
            {
                // The worker needs its own transaction because it runs on a separate thread, and
                // the dispatcher's transaction is disposed at the end of each pass.
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    // Runs one integration round and returns, which ends the thread. The
                    // dispatcher starts another only once this entry is gone from its list.
                    ExecutarIntegracaoMercadoLivre(pTransacao, plog);
                }
            }
            catch (Exception e)
            {
                // Catches failures in creating the transaction or log, which
                // ExecutarIntegracaoMercadoLivre's own catch cannot cover.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }

        private void ExecutarIntegracaoMercadoLivre(Transacao pTransacao, LogIncluir plog)
        {
            try
            {
                // The same fixed strings are passed as group and company to both SolreZo and
                // AvaImportacao.
                string pGrupoPadrao = "SolreZo";
                string pEmpresaPadrao = "SolreZo";

                var imp = new AvaImportacao(new Maintenance.SolreZo(pGrupoPadrao, pEmpresaPadrao, null, true, null), pGrupoPadrao, pEmpresaPadrao);

                #region MercadoLivreImportarHU

                using (var rep = new integracaomercadolivreRepositorio(pTransacao.getContext()))
                {
                    // The query is materialized before the loop, so updates through the same
                    // repository do not disturb enumeration. Only rows with fewer than 3 tries are
                    // picked: a row at 2 that fails again goes to 3 and is left out on later
                    // rounds.
                    foreach (var item in rep.Get(x => (x.situacao == 1) && x.qtdtentativatransmissao < 3).ToList())
                    {
                        var ret = imp.MercadoLivreImportarHU(item.id);
                        if (ret.erro)
                        {
                            plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarIntegracaoMercadoLivre"
                               , ret.mensagem
                               , "MercadoLivreImportarHU"
                               , idIntegracaoMercadoLivre: item.id);


                            // The row is reloaded by id before its counter is raised, and only
                            // that column is saved.
                            var obj = rep.Get(x => (x.id == item.id)).FirstOrDefault();
                            obj.qtdtentativatransmissao += 1;
                            rep.Atualizar(obj, new string[] { "qtdtentativatransmissao" });
                            rep.SaveAll();
                        }
                    }
                }

                #endregion

                #region MercadoLivreImportarXML

                List<integracaomercadolivre_detalhedocumento> lstIntegMerclivre_Doc = null;
                //Enquanto for selecionar documento liberado para download
                using (var rep = new integracaomercadolivre_detalhedocumentoRepositorio(pTransacao.getContext()))
                {
                    // The list is read and the repository disposed before any import runs. The
                    // rows are used only as a snapshot of ids.
                    lstIntegMerclivre_Doc = rep.Get(x => (x.situacaodownloadxml == 1) && x.qtdtentativatransmissao < 3).ToList();
                }

                // Documents are grouped by header and detail id, so three documents sharing the
                // same pair lead to one import call. Each group keeps its documents for the
                // counter update.
                var GroupedObjs = lstIntegMerclivre_Doc.GroupBy(x => new { x.idintegmerclivre, x.idintegmerclivredet }).Select(y => new { y.Key.idintegmerclivre, y.Key.idintegmerclivredet, listDoc = y });
                foreach (var item in GroupedObjs)
                {
                    // One XML import per header and detail pair. A failure is returned in
                    // retImp.erro instead of being thrown.
                    var retImp = imp.MercadoLivreImportarXML(item.idintegmerclivre, item.idintegmerclivredet);
                    if (retImp.erro)
                    {
                        plog.GravarLog(enuTipoLog.Warning, this.ToString() + ".ExecutarIntegracaoMercadoLivre"
                               , retImp.mensagem
                               , "MercadoLivreImportarXML"
                               , idIntegracaoMercadoLivreDetalheDocumento: item.idintegmerclivredet);

                        //Obtém os registros que estão com situação = aguardando download na tabela: integracaomercadolivre_detalhedocumento
                        #region Incrementa a quantidade de tentativas que o sistema tentou Importar o XML do WS do Mercado Livre

                        using (var rep = new integracaomercadolivre_detalhedocumentoRepositorio(plog.GravaLog))
                        {
                            // The repository above is built from plog.GravaLog instead of the
                            // transaction context. Each document is re-read so that its state
                            // after the import attempt is what gets checked.
                            foreach (integracaomercadolivre_detalhedocumento integmerclivredet in item.listDoc)
                            {
                                var obj = rep.Get(x => (x.id == integmerclivredet.id)).FirstOrDefault();
                                // Documents whose situacaodownloadxml has become 2 since the
                                // snapshot keep their counter. Only the others get one more try
                                // counted.
                                if (obj.situacaodownloadxml != 2)
                                {
                                    obj.qtdtentativatransmissao += 1;
                                    rep.Atualizar(obj, new string[] { "qtdtentativatransmissao" });
                                    rep.SaveAll();
                                }
                            }
                            

                        }

                        #endregion
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                // An exception ends this round, and items not yet handled wait for the next worker
                // the dispatcher starts.
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarIntegracaoMercadoLivre"
                      , e
                      , false
                      , EventoWindowsLog
                      , EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Follows the same pattern as ThreadIntegracaoMercadoLivre: it has its own transaction and
        /// log, runs once, and its thread ends on return.
        /// </summary>
        public void ThreadIntegracaoMercadoLivreVinculoColeta()
        {
            try
            {
                using (Transacao pTransacao = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext(), false, false, false, false, false);
                    pTransacao.SetProcedureLog(plog.GravaLog);

                    // Runs a single round. Once this returns, the thread ends and the dispatcher
                    // may start a new VINCULOCOLETA worker.
                    ExecutarIntegracaoMercadoLivreVinculoColeta(pTransacao, plog);
                }
            }
            catch (Exception e)
            {
                // Errors are logged to the Windows event log, since plog may not exist if setup
                // itself failed.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, e);
            }
        }
        #endregion
    }

}

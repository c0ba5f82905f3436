/*
 * Runs a background export pipeline. A polling loop finds pending export headers and starts one
 * worker thread per header, up to a configured limit. Each worker turns every pending composition
 * row of its header into files stored in the database.
 * ExecutarProcedimentoProcessarPreExportacaoArquivo is the loop;
 * ThreadProcessarPreExportacaoArquivo gives each thread its own Transacao and calls
 * ProcessarPreExportacaoArquivo, which passes each composition to
 * ProcessarPreExportacaoArquivoComposicao. That method gets report output from GerarArquivoRPT and
 * XML from GerarArquivoXML, then writes the status and the files in one transaction, while the
 * loop and RemoveThreadListaProcessarPreExportacaoArquivo share the running-thread list.
 */
using Repositorio.Entidades.Repositorios;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Contexto;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

using System.IO;
using System.Xml.XPath;
using Repositorio.Services.NFsGatewayWS;
using Repositorio.Services.Maintenance;
using System.Security.Permissions;
using System.Security.Policy;
using Repositorio.Services.WS;
using static Repositorio.Services.Maintenance.Enums;
using System.Configuration;
using AvaWebRPT = Repositorio.Services.WS.AvaWebRPT;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {

        /// <summary>
        /// Builds one output file for a composition and returns it in a retGerarArquivo instead of
        /// throwing. Electronic service invoices come straight from the NFS-e web service.
        /// Everything else is rendered by the remote report service from a stored report upload,
        /// the composition's JSON parameters and the database connection settings. Any exception is
        /// logged and turned into erro = true with the message, inner exception and stack trace in
        /// mensagem.
        /// </summary>
        private retGerarArquivo GerarArquivoRPT(Transacao pTransacao, LogIncluir plog, preexportacaoarquivo_composicao pPreExportacaoArqComp)
        {
            retGerarArquivo ret = new retGerarArquivo();

            try
            {
                // Only tipodocumento 10 with emissaoeletronica 1 takes this shortcut. A type-10
                // document without electronic issue falls through to the report service and gets
                // an "NFS_" file name below.
                if (pPreExportacaoArqComp.tipodocumento == 10 && pPreExportacaoArqComp.emissaoeletronica == 1)
                {
                    using (var nfse = new global::Services.WS.NFSe.NFSe())
                    {
                        // Adds a trailing slash to the shared root URL once, so the relative
                        // service path can be appended directly. For example, a root ending in
                        // "/EDI" becomes "/EDI/" and then gets "DrateVio/EDIWS/NFSe.asmx".
                        if (ParametroSistema.EDIWS_RaizUrl.Substring(ParametroSistema.EDIWS_RaizUrl.Length - 1, 1) != "/")
                        {
                            ParametroSistema.EDIWS_RaizUrl = ParametroSistema.EDIWS_RaizUrl + "/";
                        }
                        nfse.Url = ParametroSistema.EDIWS_RaizUrl + "DrateVio/EDIWS/NFSe.asmx";
                        // Every key field is read with .Value, so a composition with any of these
                        // nullable fields unset throws here and ends up in the catch as an error
                        // result.
                        ret.conteudoarquivo = nfse.GerarDANFSe(pPreExportacaoArqComp.grupo.Value, pPreExportacaoArqComp.empresa.Value, pPreExportacaoArqComp.filial.Value, pPreExportacaoArqComp.unidade.Value, pPreExportacaoArqComp.diferenciadornumero.Value, pPreExportacaoArqComp.serie.Value, pPreExportacaoArqComp.numerosequencia.Value);
                        ret.erro = false;
                        ret.mensagem = "Sucesso!";
                        // The file name is built from the access key, and the PDF extension is
                        // stored separately. With chaveacesso "ABC" the stored name is "NFS-e_ABC"
                        // and the extension is "pdf".
                        ret.nomearquivo = string.Format("NFS-e_{0}", pPreExportacaoArqComp.chaveacesso);
                        ret.extensao = "pdf";
                        ret.tamanho = ret.conteudoarquivo.Length;
                        if (ret.conteudoarquivo == null || ret.conteudoarquivo.Length == 0)
                        {
                            ret.arquivovazio = true;
                        }
                        else
                        {
                            ret.arquivovazio = false;
                        }
                        return ret;
                    }
                }

                relatorio r = null;
                relatorio_upload ru = null;
                // Picks the report upload to render. An explicit idrelatorio_upload wins.
                // Otherwise the newest upload (highest id) of the given idrelatorio is used. If
                // neither is set, ru stays null and the method aborts below.
                using (var cDAL = new relatorio_uploadRepositorio(pTransacao.getContext()))
                {
                    if(pPreExportacaoArqComp.idrelatorio_upload!=null)
                    {
                        ru = cDAL.Find(pPreExportacaoArqComp.idrelatorio_upload);

                    }
                    else if (pPreExportacaoArqComp.idrelatorio != null)
                    {
                        ru = cDAL.Get(x => x.idrelatorio==pPreExportacaoArqComp.idrelatorio).OrderByDescending(x=>x.id).FirstOrDefault();
                    }
                        
                }

                if (ru == null)
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Relatório não encontrado.";
                    return ret;
                }

                // The report row is needed only for its nomerelatorio, which names the report for
                // the service and appears in the failure message.
                using (var cDAL = new relatorioRepositorio(pTransacao.getContext()))
                {
                    r = cDAL.Find(ru.idrelatorio);
                }

                AvaWebRPT.ConexaoBD cBD = new AvaWebRPT.ConexaoBD();
                // Copies server, port, database, user and password from the "ConnDB" connection
                // string into the object sent to the report service, so the report runs its
                // queries against the same database as this service.
                ConnectionString conn = new ConnectionString(ConfigurationManager.ConnectionStrings["ConnDB"].ProviderName, ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);
                cBD.servidor = conn.Servidor;
                cBD.porta = Convert.ToString(conn.Porta);
                cBD.banco = conn.NomeBanco;
                cBD.usuario = conn.Usuario;
                cBD.senha = conn.Senha;

                List<AvaWebRPT.Param> lparametros = new List<AvaWebRPT.Param>();
                // The stored parameter JSON uses the key "valor", and every occurrence is renamed
                // to "value" before it is deserialized into the report parameter list. A null
                // parametro throws here and becomes an error result.
                lparametros = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<AvaWebRPT.Param>>(pPreExportacaoArqComp.parametro.Replace("\"valor\"", "\"value\""));

                string nomeArquivoPDF = "";
                // The output name depends on tipodocumentogerar. Values 1 and 3 produce a PDF
                // name, and 4 produces a timestamped ".txt" name. Any other value leaves the name
                // empty, although the composition method only calls this for 1, 3 and 4.
                if (pPreExportacaoArqComp.tipodocumentogerar == 1 || pPreExportacaoArqComp.tipodocumentogerar == 3)
                {
                    // Correction events use the "CCe_" prefix. For example, numerosequencia 15 and
                    // chaveacesso "K1" give "CCe_CT-e_15-K1.pdf".
                    if (pPreExportacaoArqComp.tipodocumento == 59) //evento de correcao ccte|nfe
                    {
                        nomeArquivoPDF = string.Format("CCe_{0}_{1}-{2}.pdf", pPreExportacaoArqComp.tipodocumento==12?"NF-e":"CT-e", pPreExportacaoArqComp.numerosequencia, pPreExportacaoArqComp.chaveacesso);
                    }
                    else if (pPreExportacaoArqComp.tipodocumento == 10) //NFSe
                    {
                        nomeArquivoPDF = string.Format("NFS_{0}.pdf", pPreExportacaoArqComp.numerosequencia);
                    }
                    else if (pPreExportacaoArqComp.tipodocumento == 13) //CRT
                    {
                        nomeArquivoPDF = string.Format("CRT_{0}.pdf", pPreExportacaoArqComp.numerosequencia);

                    }
                    else
                    {
                        // Maps the remaining document types to a prefix, then appends the sequence
                        // number and "-" plus the access key when one exists. Type 6 with sequence
                        // 123 and key "ABC" gives "CT-e_123-ABC.pdf". Type 7 with upload id 45 and
                        // no key gives "45FAT_123.pdf". An unlisted type 99 gives "DOC99_123.pdf".
                        nomeArquivoPDF = string.Format("{0}_{1}{2}.pdf", pPreExportacaoArqComp.tipodocumento == 12 ? "NF-e" : (pPreExportacaoArqComp.tipodocumento == 6 ? "CT-e" : (pPreExportacaoArqComp.tipodocumento == 7 ? (ru.id.ToString() + "FAT") : (pPreExportacaoArqComp.tipodocumento == 142) ? "MDF-e" : "DOC" + pPreExportacaoArqComp.tipodocumento.ToString())), pPreExportacaoArqComp.numerosequencia, pPreExportacaoArqComp.chaveacesso == null ? "" : "-" + pPreExportacaoArqComp.chaveacesso);
                    }
                }
                else if (pPreExportacaoArqComp.tipodocumentogerar == 4)
                {
                    
                    // The timestamp is precise to the minute, so sequence 7 produces an "EDI_7_"
                    // name followed by a yyyyMMddHHmm value. Two runs in the same minute produce
                    // the same name.
                    nomeArquivoPDF = string.Format("EDI_{0}_{1}.txt"
                                                                    , pPreExportacaoArqComp.numerosequencia
                                                                    , DateTime.Now.ToString("yyyyMMddHHmm")
                                                                    );
                }

                // Sends a single render request: one report that carries the uploaded report
                // bytes, with one print item that holds the target file name and the parameters.
                using (var client = new AvaWebRPT.WebRPT())
                {
                    client.Url = ParametroSistema.AvaWebRPT_Url;
                    client.Timeout = (ParametroSistema.TimeOutAvaWebRPTConsultaLatromi * 1000000);

                    List<AvaWebRPT.ImpItem> limpitem = new List<AvaWebRPT.ImpItem>();
                    limpitem.Add(new AvaWebRPT.ImpItem()
                    {
                        nomePDF = nomeArquivoPDF,
                        paramList = lparametros.ToArray()
                    });

                    List<AvaWebRPT.Rpt> llistrpt = new List<AvaWebRPT.Rpt>();
                    llistrpt.Add(new AvaWebRPT.Rpt()
                    {
                        nome = Path.GetFileName(r.nomerelatorio),
                        arquivoRPT = ru.conteudoarquivo,
                        caminhoRPT = null,
                        conexaoBD = cBD,
                        impList = limpitem.ToArray()
                    });

                    AvaWebRPT.SolicImp param = new AvaWebRPT.SolicImp();
                    param.versao = "1.00";
                    param.RPT = llistrpt.ToArray();
                    AvaWebRPT.RetSolicImp retSolicImp = client.GerarPDF(param);

                    // On success only the first returned item is read, because exactly one print
                    // item was sent.
                    if (retSolicImp.situacaoProcessamento == AvaWebRPT.enumStatusRetorno.Sucesso)
                    {
                        ret.erro = false;
                        ret.mensagem = "Sucesso!";
                        // The name and extension are split from the requested file name.
                        // "CT-e_123-ABC.pdf" becomes nomearquivo "CT-e_123-ABC" and extensao
                        // "pdf", and the EDI case gives extensao "txt".
                        ret.nomearquivo = Path.GetFileNameWithoutExtension(nomeArquivoPDF);
                        ret.conteudoarquivo = retSolicImp.retImpList[0].arquivoGerado;
                        ret.extensao = Path.GetExtension(nomeArquivoPDF).Replace(".", string.Empty);
                        ret.tamanho = ret.conteudoarquivo.Length;
                        // The file counts as empty when the report reports zero records or returns
                        // no content. It is still returned as a success.
                        if (retSolicImp.retImpList[0].quantidadeRegistro > 0 && ret.conteudoarquivo != null)
                        {
                            ret.arquivovazio = false;
                        }
                        else
                        {
                            ret.arquivovazio = true;
                        }
                    }
                    else
                    {
                        // A non-success status from the service is reported as an error that
                        // carries the report name and the service's message. No file content is
                        // set in this case.
                        ret.erro = true;
                        ret.mensagem = string.Format("Processo Abortado! Erro ao gerar PDF a partir do RPT: {0}, Mensagem: {1}."
                                                                                                                      , r.nomerelatorio
                                                                                                                      , retSolicImp.mensagemRespota);
                        ret.nomearquivo = nomeArquivoPDF;
                    }
                }
            }
            catch (Exception ex)
            {

                // Logs the exception through the caller's log, with the method name as context,
                // before converting it into the returned error.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                            ToString() + ".GerarArquivoRPT",
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            null,
                            ex,
                            EventoWindowsLog,
                            EventoWindowsFonte);

                // Each part is guarded against null so the combined message can always be
                // formatted.
                string cErrMsg = ex.Message == null ? "" : ex.Message.ToString();
                string cErrInn = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string cErrStak = ex.StackTrace == null ? "" : ex.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", cErrMsg, cErrInn, cErrStak);
            }

            return ret;
        }


        /// <summary>
        /// Polling loop that runs until bNonStop is cleared, or after one pass when
        /// ProcessarPreExportacaoArquivo is off. Each cycle opens a fresh Transacao and log, prunes
        /// finished threads, and then either loads pending headers or reuses the ones left over
        /// from the previous cycle. It starts one thread per header not already running, keeping
        /// the thread count within QtdThreadPreExportacaoArquivo. Exceptions that escape the loop
        /// go to the Windows event log and end the loop.
        /// </summary>
        public void ExecutarProcedimentoProcessarPreExportacaoArquivo()
        {
            string cGefu = "";

            try
            {
                // Carry-over list of headers that found no free slot. When it is not null, the
                // next cycle processes exactly these instead of querying the database again.
                List<preexportacaoarquivo> lPreExportacaoArq = null;

                while (bNonStop)
                {
                    using (var t = new Transacao())
                    {

                        LogIncluir plog = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                        t.SetProcedureLog(plog.GravaLog);

                        //elimina threads concluídas.  é propositalmente primeiro.. deve ser feito antes de iniciar novas threads
                        RemoveThreadListaProcessarPreExportacaoArquivo(plog);

                        //controle de qtd max em paralelo
                        int qtdmaxemexec = this.ParametroSistema.QtdThreadPreExportacaoArquivo;
                        int qtdemexec = 0;

                        //definir data de inclusão filtro
                        DateTime dtInclusaoFiltro = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                        List<preexportacaoarquivo> lPreExportacaoArqNovos = null;
                        // Queries headers only when nothing was carried over. It takes status 1 or
                        // 5 rows included within the last DiaAnteriorProcessarDocumento days, in
                        // id order, so older requests are tried first.
                        if (lPreExportacaoArq == null)
                        {
                            using (var PExpArqDAL = new preexportacaoarquivoRepositorio(t.getContext()))
                            {
                                lPreExportacaoArqNovos =
                                    PExpArqDAL
                                       .Get(x => (x.situacao == 1 || x.situacao == 5) && x.dtinc >= dtInclusaoFiltro)
                                       .OrderBy(x => x.id)
                                        .ToList();
                            }
                        }
                        else
                        {
                            // Takes ownership of the carried-over items and clears the field, so
                            // that only items deferred again in this cycle are carried into the
                            // next one.
                            lPreExportacaoArqNovos = lPreExportacaoArq;
                            lPreExportacaoArq = null;
                        }

                        foreach (var item in lPreExportacaoArqNovos)
                        {
                            try
                            {
                                // The running count is read again for every item, so threads that
                                // finish during the loop free slots for later items in the same
                                // cycle. If the read throws, the error is logged and the count
                                // from the previous item is kept (0 at the start of a cycle).
                                qtdemexec = ControleExecucaoThreadProcessarPreExportacaoArquivo.Count;
                            }
                            catch (Exception ex)
                            {
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                                                ToString() + ".ExecutarProcedimentoProcessarPreExportacaoArquivo",
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                null,
                                                ex,
                                                EventoWindowsLog,
                                                EventoWindowsFonte);
                            }



                            // With a limit of 4 and 4 threads running, this item and any others
                            // that meet the same condition are deferred to the next cycle, which
                            // also switches the wait to the other interval below.
                            if (qtdemexec >= qtdmaxemexec)
                            {
                                if (lPreExportacaoArq == null)
                                {
                                    lPreExportacaoArq = new List<preexportacaoarquivo>();
                                }

                                lPreExportacaoArq.Add(item);

                                continue;

                            }

                            // The header id as text is the key used to find this header among the
                            // running threads.
                            cGefu = string.Format("{0}", item.id);

                            //somente aciona se n tiver uma correspondente na lista
                            if (ControleExecucaoThreadProcessarPreExportacaoArquivo.Where(x => x.processo == "PREEXPORTACAOARQUIVO" && x.controle == cGefu).FirstOrDefault() == null)
                            {


                                ControleEmissao ControleExecucaoThreadProcessarPreExportacaoID = new ControleEmissao();
                                ControleExecucaoThreadProcessarPreExportacaoID.processo = "PREEXPORTACAOARQUIVO";
                                ControleExecucaoThreadProcessarPreExportacaoID.controle = cGefu;
                                ControleExecucaoThreadProcessarPreExportacaoID.dtexecucao = DateTime.Now;

                                //cria thread e roda o procedimento
                                ControleExecucaoThreadProcessarPreExportacaoID.thrd = new System.Threading.Thread(() => ThreadProcessarPreExportacaoArquivo(item));
                                ControleExecucaoThreadProcessarPreExportacaoID.thrd.Start();


                                // The entry is added after the thread starts. It stays in the list
                                // until RemoveThreadListaProcessarPreExportacaoArquivo prunes it
                                // in a later cycle.
                                ControleExecucaoThreadProcessarPreExportacaoArquivo.Add(ControleExecucaoThreadProcessarPreExportacaoID);
                                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Debug,
                                               "ControleExecucaoThreadProcessarPreExportacaoArquivo",
                                               ControleExecucaoThreadProcessarPreExportacaoID.processo,
                                               ControleExecucaoThreadProcessarPreExportacaoID.controle,
                                               null, null, null, null, null, null, null, null,
                                               "ADICIONADO", null, null, null, null, null, null);
                            }
                        }
                    }

                    // With processing disabled the loop exits after one pass. bNonStop is then
                    // still true, so the final wait for threads below is skipped.
                    if (!ParametroSistema.ProcessarPreExportacaoArquivo) break;

                    if (bNonStop)
                    {
                        // Waits between cycles with the interval BuscaTempoPadrao returns. A
                        // different pair of arguments is used when headers are waiting for a free
                        // slot.
                        if (lPreExportacaoArq == null)
                        {
                            System.Threading.Thread.Sleep(BuscaTempoPadrao(5, 1));
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(BuscaTempoPadrao(10, 2));
                        }
                    }

                }

                // On a stop request, RemoveThreadListaProcessarPreExportacaoArquivo is called once
                // more with no log, after the last cycle has started its threads.
                if (!bNonStop)
                {
                    //se terminou a execução, espera terminar as thread de procseamento
                    RemoveThreadListaProcessarPreExportacaoArquivo(null);
                }

            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Thread entry point. Each thread opens its own Transacao and log, so no database context
        /// is shared with the loop or with other workers. Anything that escapes goes to the Windows
        /// event log, because the thread has no caller to report to.
        /// </summary>
        public void ThreadProcessarPreExportacaoArquivo(preexportacaoarquivo pRegistro)
        {
            try
            {
                using (var t = new Transacao())
                {
                    LogIncluir plog = new LogIncluir(enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, t.getContext());
                    t.SetProcedureLog(plog.GravaLog);

                    ProcessarPreExportacaoArquivo(t, plog, pRegistro);
                }
            }
            catch (Exception ex)
            {
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }



        /// <summary>
        /// Processes every composition of one header that is in status 1 or 5, one after another.
        /// It then calls AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo for the
        /// header. Errors are logged, not rethrown.
        /// </summary>
        public void ProcessarPreExportacaoArquivo(Transacao pTransacao, LogIncluir plog, preexportacaoarquivo pRegistro)
        {
            try
            {
                using (var pDAL = new preexportacaoarquivo_composicaoRepositorio(pTransacao.getContext()))
                {
                    // ToList loads all matching compositions before the first one is processed, so
                    // the per-composition transactions do not run while this query is still being
                    // read.
                    foreach (var pPreExportacaoArqComp
                          in pDAL
                                .Get(x => x.idpreexportacaoarquivo == pRegistro.id
                                       && (x.situacao == 1 || x.situacao == 5))
                                .ToList())
                    {
                        ProcessarPreExportacaoArquivoComposicao(pTransacao, plog, pRegistro, pPreExportacaoArqComp);
                    }

                    AtualizarSituacaoPreExportacaoArquivoGerarExportacaoArquivo(pTransacao, plog, pRegistro);

                }

            }
            catch (Exception ex)
            {
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                                ToString() + ".ProcessarPreExportacaoArquivo",
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                ex,
                                EventoWindowsLog,
                                EventoWindowsFonte);
            }
        }

        /// <summary>
        /// Generates the files for one composition according to tipodocumentogerar. Value 1 uses
        /// the report, 2 uses XML, 3 uses both and 4 uses the report as EDI text, while any other
        /// value becomes an error result. It then saves the status and, on success, the files
        /// inside one transaction. Generation happens before Begin, so the remote service calls run
        /// outside the transaction.
        /// </summary>
        public void ProcessarPreExportacaoArquivoComposicao(Transacao pTransacao, LogIncluir plog, preexportacaoarquivo pPreExportArq, preexportacaoarquivo_composicao pPreExportArqComp)
        {
            try
            {
                List<retGerarArquivo> lretGerarArquivo = new List<retGerarArquivo>();

                // An unsupported value such as 5 yields a single error result. The composition is
                // then marked as status 3 below, and no files are generated.
                if (!new List<int>() { 1, 2, 3, 4 }.Contains(pPreExportArqComp.tipodocumentogerar))
                {
                    retGerarArquivo ret = new retGerarArquivo();
                    ret.erro = true;
                    ret.mensagem = string.Format("Processo Abortado! Tipodocumentogerar {0} não homologado.", pPreExportArqComp.tipodocumentogerar);
                    lretGerarArquivo.Add(ret);
                }
                else
                {

                    // The checks are independent, so value 3 adds a report result and then an XML
                    // result. Both become separate file rows if both succeed.
                    if (new List<int>() { 1, 3, 4 }.Contains(pPreExportArqComp.tipodocumentogerar))
                    {
                        retGerarArquivo ret = GerarArquivoRPT(pTransacao, plog, pPreExportArqComp);
                        lretGerarArquivo.Add(ret);
                    }
                    if (new List<int>() { 2, 3 }.Contains(pPreExportArqComp.tipodocumentogerar))
                    {
                        retGerarArquivo ret = GerarArquivoXML(pTransacao, plog, pPreExportArqComp);
                        lretGerarArquivo.Add(ret);
                    }

                }



                pTransacao.Begin();

                try
                {
                    /*
                        Atualiza situacao da composicao
                        1	Aguardando processamento  
                        2	Processamento concluido  
                        3	Erro no processamento    
                                      
                     */


                    preexportacaoarquivo_composicao ppreexportacaoarquivo_composicao = null;
                    // Reloads the composition by id in the transaction's context before updating
                    // it. A missing row throws, which rolls the transaction back.
                    using (var pDAL = new preexportacaoarquivo_composicaoRepositorio(pTransacao.getContext()))
                    {
                        ppreexportacaoarquivo_composicao = pDAL.Find(pPreExportArqComp.id);
                        if (ppreexportacaoarquivo_composicao == null)
                        {
                            throw new Exception("Processo Abortado! Registro da composição não encontrado.");
                        }

                        ppreexportacaoarquivo_composicao.tipoarmazenamento = 2; //banco de dados
                        ppreexportacaoarquivo_composicao.dtgeracaodocumento = DateTime.Now;
                        ppreexportacaoarquivo_composicao.observacao = null;

                        // A single failed result marks the whole composition as status 3, and no
                        // files are stored. For example, a failing report with message "A" and a
                        // working XML leave observacao as "Erros:" followed by a new line and "A".
                        if (lretGerarArquivo.Where(x => x.erro).FirstOrDefault() != null)
                        {
                            ppreexportacaoarquivo_composicao.situacao = 3; //erro
                            ppreexportacaoarquivo_composicao.observacao = "Erros:";
                            foreach (var v in lretGerarArquivo)
                            {
                                if (v.erro)
                                {
                                    ppreexportacaoarquivo_composicao.observacao = ppreexportacaoarquivo_composicao.observacao + Environment.NewLine + v.mensagem;
                                }
                            }
                        }
                        else
                        {
                            ppreexportacaoarquivo_composicao.situacao = 2; //concluido
                        }

                        // Only these four columns are updated, and observacao is reset first so
                        // that a successful rerun clears earlier error text.
                        pDAL.Atualizar(ppreexportacaoarquivo_composicao, new string[] { "tipoarmazenamento", "dtgeracaodocumento", "situacao", "observacao" });
                        pDAL.SaveAll();
                    }

                    if (ppreexportacaoarquivo_composicao.situacao == 2)
                    {

                        // Status 5 on either the header or the composition first deletes the
                        // composition's existing file rows, so the new files replace the old ones
                        // instead of being added next to them.
                        if (pPreExportArq.situacao == 5 || pPreExportArqComp.situacao == 5)
                        {
                            using (var preDAL = new preexportacaoarquivo_composicao_arquivoRepositorio(pTransacao.getContext()))
                            {
                                preDAL.Excluir(x => x.idpreexportacaoarquivocomp == pPreExportArqComp.id);
                                preDAL.SaveAll();
                            }
                        }

                        // Stores one file row per generated result. Each row gets its id from the
                        // repository's Sequence call and is saved right away.
                        foreach (retGerarArquivo r in lretGerarArquivo)
                        {
                            using (var preDAL = new preexportacaoarquivo_composicao_arquivoRepositorio(pTransacao.getContext()))
                            {
                                preexportacaoarquivo_composicao_arquivo pea = new preexportacaoarquivo_composicao_arquivo();
                                pea.id = (long)preDAL.Sequence("preexportacaoarquivo_composicao_arquivo", "arquivo");
                                pea.idpreexportacaoarquivocomp = pPreExportArqComp.id;
                                pea.nomearquivo = r.nomearquivo;
                                pea.conteudoarquivo = r.conteudoarquivo;
                                pea.extensao = r.extensao;
                                pea.tamanho = r.tamanho;
                                pea.dtinc = DateTime.Now;
                                preDAL.Incluir(pea);
                                preDAL.SaveAll();
                            }
                        }
                    }

                    // The status change, the deletions and the new file rows are committed
                    // together. Any exception in between rolls all of them back and is logged.
                    pTransacao.Commit();
                }
                catch (Exception exTran)
                {
                    pTransacao.Rollback();

                    plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                                   ToString() + ".ProcessarPreExportacaoArquivoComposicao",
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   null,
                                   exTran,
                                   EventoWindowsLog,
                                   EventoWindowsFonte);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the transaction block, such as an unexpected exception
                // while generating the results, and logs them without changing the composition.
                plog.GravarLog(Repositorio.Services.Maintenance.Enums.enuTipoLog.Error,
                               ToString() + ".ProcessarPreExportacaoArquivoComposicao",
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               null,
                               ex,
                               EventoWindowsLog,
                               EventoWindowsFonte);
            }
        }


    }



}

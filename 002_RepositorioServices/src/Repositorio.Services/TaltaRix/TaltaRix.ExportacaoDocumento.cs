/*
 * Produces export documents on a schedule. A polling loop loads the due schedule rows, groups them
 * by export document and schedule, and starts one worker thread per group up to a configured
 * limit; groups over the limit are held for the next pass. Each worker picks a generator from the
 * export type of the group's first row, collects one or more results, and records every result
 * against every row of the group, sending errors and empty files to a separate handler. For type 1
 * the file comes from sending uploaded RPT content, parameters and connection data to the WebRPT
 * service, optionally after opening an EDI batch header.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades;
using Repositorio.Entidades.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using Repositorio.Services.WS.PelvivioWebRPT;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.TaltaRix
{
    public partial class TaltaRix
    {
        /// <summary>
        /// Método responsável por gerar o arquivo a partir do relatório RPT
        /// </summary>
        private retGerarArquivo GerarArquivoRPT(Transacao pTransacao, LogIncluir plog, fnc_exportacaodocumento_retornar_horarioexecucao pRegistro)
        {
            // ret is returned on every path; failures are reported through erro and mensagem
            // instead of being thrown, since both try blocks catch and fill them.
            retGerarArquivo ret = new retGerarArquivo();

            try
            {
                //Variáveis gerais
                string mNomeArquivo = trataNomeArquivo(pRegistro, pRegistro.nomearquivo, pRegistro.datahoraexecucao);
                // The computed name is split with Path: "relatorio.pdf" gives nomearquivo
                // "relatorio" and extensao "pdf", while a name without a dot gives an empty
                // extension.
                ret.nomearquivo = Path.GetFileNameWithoutExtension(mNomeArquivo);
                ret.extensao = Path.GetExtension(mNomeArquivo).Replace(".", string.Empty);

                // An empty base name, such as a computed name of only ".pdf", aborts before any
                // batch is created or the service is called.
                if (string.IsNullOrEmpty(ret.nomearquivo))
                {
                    ret.erro = true;
                    ret.mensagem = "Processo Abortado! Não foi possível definir o nome do arquivo.";
                    return ret;
                }

                loteexportacaoedi loteexportacaoedi = null;
                // When geraedi is 1 an EDI batch header in state Aberto is added and saved through
                // SaveAll before the report runs; its grupo, empresa and sequencia are copied to
                // ret so the caller can find the batch.
                if (pRegistro.geraedi == 1)
                {
                    //Cabeçalho do Lote
                    using (var lote = new loteexportacaoediRepositorio(pTransacao.getContext()))
                    {
                        loteexportacaoedi = new loteexportacaoedi();
                        // The batch number comes from Sequence keyed by table, schema, grupo and
                        // empresa; the same number is later passed to atribuiValor for each
                        // parameter.
                        loteexportacaoedi.sequencia = lote.Sequence("loteexportacaoedi", "public", pRegistro.grupo, pRegistro.empresa, null, null);
                        // These .Value reads throw InvalidOperationException if the nullable field
                        // is empty; the outer catch then logs it as critical and fills ret.
                        loteexportacaoedi.grupo = pRegistro.grupo.Value;
                        loteexportacaoedi.empresa = pRegistro.empresa.Value;
                        loteexportacaoedi.filial = pRegistro.filial.Value;
                        loteexportacaoedi.unidade = pRegistro.unidade.Value;
                        // A missing inclusion user falls back to user 1.
                        loteexportacaoedi.usuarioinclusao = (pRegistro.usuarioinclusao.HasValue ? pRegistro.usuarioinclusao.Value : 1);
                        loteexportacaoedi.nomearquivo = mNomeArquivo;
                        loteexportacaoedi.origem = (short)enumExportacaoDocumentoForma.Automatico;

                        loteexportacaoedi.tipoarquivo = pRegistro.tipoarquivo;
                        loteexportacaoedi.tipogeracao = (short)enumTipoGeracao.Normal;

                        loteexportacaoedi.situacao = (short)LoteExportacaoEdiSituacao.Aberto;
                        loteexportacaoedi.dtinc = DateTime.Now;

                        lote.Adicionar(loteexportacaoedi);
                        lote.SaveAll();
                    }

                    ret.grupoEdiLote = loteexportacaoedi.grupo;
                    ret.empresaEdiLote = loteexportacaoedi.empresa;
                    ret.sequenciaEdiLote = loteexportacaoedi.sequencia;
                }

                //Parâmetros - RPT
                List<exportacaodocumento_horario_parametro> lstExportacaoDocumentoHorarioParametro = null;
                using (var exportacaodocumento_horario_parametro = new exportacaodocumento_horario_parametroRepositorio(pTransacao.getContext()))
                {
                    // Only the parameter rows configured for this schedule id are loaded.
                    lstExportacaoDocumentoHorarioParametro = exportacaodocumento_horario_parametro.Get(x => x.idexportacaodocumentohorario == pRegistro.idexportacaodocumentohorario).ToList();
                }

                // lstParametros stays null, not empty, when the schedule has no parameter rows;
                // that null later makes the service parameter array null as well.
                ret.lstParametros = null;
                foreach (var nParametro in lstExportacaoDocumentoHorarioParametro)
                {
                    if (ret.lstParametros == null)
                    {
                        ret.lstParametros = new List<exportacaodocumento_destino_horario_status_parametro>();
                    }

                    exportacaodocumento_destino_horario_status_parametro parametro = new exportacaodocumento_destino_horario_status_parametro();

                    // atribuiValor receives the raw name, value and date settings of the parameter
                    // plus the record context, with client and file sequences defaulting to 0 and
                    // the batch sequence or null; only the nome and valor of its result are kept.
                    exportacaoarquivo_parametro nParametroArquivo = atribuiValor(pRegistro.grupo.Value, pRegistro.empresa.Value, pRegistro.filial.Value, pRegistro.unidade.Value, pRegistro.sequenciacliente.HasValue ? pRegistro.sequenciacliente.Value : 0, pRegistro.sequenciaarquivo.HasValue ? ((int)pRegistro.sequenciaarquivo.Value) : 0, pRegistro.sequenciainicialcliente, pRegistro.cnpjcpfcodigo, nParametro.nomeparametro, nParametro.valorparametro, mNomeArquivo, nParametro.tipoparametro, nParametro.tipodata, nParametro.quantidadedias, nParametro.mascaradata, (loteexportacaoedi != null ? loteexportacaoedi.sequencia : ((long?)null)), pRegistro.datahoraexecucao, 1);
                    
                    parametro.nome = nParametroArquivo.nome;
                    parametro.valor = nParametroArquivo.valor;

                    ret.lstParametros.Add(parametro);
                }

                //Gerar arquivo RPT
                try
                {
                    // The item name sent to the service depends on geraedi, text for EDI batches
                    // and pdf otherwise; it only labels the service item, and the returned name
                    // still comes from mNomeArquivo.
                    string nNomePdf = null;
                    if (pRegistro.geraedi == 1)
                    {
                        nNomePdf = "EDISvc3.txt";
                    }
                    else
                    {
                        nNomePdf = "EDISvc3.pdf";
                    }


                    using (var ws = new WebRPT())
                    {
                        ws.Url = ParametroSistema.AvaWebRPT_Url;
                        ws.Timeout = ParametroSistema.TimeOutAvaWebRPTConsultaLatromi * 1000000;  //<- converte em microsegundos

                        // Connection data for the report has three sources in order: a DSN found
                        // by odbcalternativonome, then the alternative fields of the record, then
                        // the ConnDB connection string from configuration.
                        ConexaoBD cb = new ConexaoBD();

                        if (!string.IsNullOrEmpty(pRegistro.odbcalternativonome))
                        {
                            //Trata Alternativo para ODBC
                            Connection connection = ODBC.findDSN(pRegistro.odbcalternativonome);

                            if (connection.Found)
                            {
                                cb.servidor = connection.Host;
                                cb.porta = connection.Port.ToString();
                                cb.banco = connection.Database;
                                cb.usuario = connection.Username;
                                cb.senha = connection.Password;
                            }
                            else
                            {
                                // When no DSN of that name exists, the name itself is used as the
                                // server host together with the record's alternative port,
                                // database and credentials.
                                cb.servidor = pRegistro.odbcalternativonome;
                                cb.porta = pRegistro.odbcalternativoporta.ToString();
                                cb.banco = pRegistro.odbcalternativonomedatabase;
                                cb.usuario = pRegistro.odbcalternativousuario;
                                cb.senha = pRegistro.odbcalternativosenha;
                            }
                        }
                        else
                        {
                            // ConnDB must exist in the configuration; if it is missing the indexer
                            // returns null, the property access throws, and the inner catch
                            // reports the error.
                            ConnectionString connectionstring = new ConnectionString(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ProviderName, System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                            cb.servidor = connectionstring.Servidor;
                            cb.porta = Convert.ToString(connectionstring.Porta);
                            cb.banco = connectionstring.NomeBanco;
                            cb.usuario = connectionstring.Usuario;
                            cb.senha = connectionstring.Senha;
                        }

                        List<Param> pl = new List<Param>();
                        
                        //Relatório
                        relatorio_upload relatorio_upload = null;
                        using (var irelatorio_upload = new relatorio_uploadRepositorio(pTransacao.getContext()))
                        {
                            // The report binary is read from relatorio_upload by
                            // idrelatorioupload; a missing record aborts with an error message.
                            relatorio_upload = irelatorio_upload.Find(pRegistro.idrelatorioupload);
                        }
                        if (relatorio_upload == null)
                        {
                            ret.erro = true;
                            ret.mensagem = "Processo Abortado! Não foi possível identificar o relatório.";
                            return ret;
                        }


                        //Parâmetros
                        if (ret.lstParametros != null)
                        {
                            // Each computed parameter is copied by name and value into the service
                            // Param type.
                            foreach (var parametro in ret.lstParametros)
                            {
                                Param p = new Param();
                                p.nome = parametro.nome;
                                p.value = parametro.valor;

                                pl.Add(p);
                            }
                        }

                        List<ImpItem> il = new List<ImpItem>();
                        // A single print item is sent, and its parameter list is null rather than
                        // an empty array when there are no parameters.
                        il.Add(new ImpItem { nomePDF = nNomePdf, paramList = (pl.Count() > 0 ? pl.ToArray() : null) });
                        
                        List<Rpt> lr = new List<Rpt>();
                        // A single Rpt is sent; Path.GetFileName keeps only the file name of
                        // nomerelatorio, dropping any directory part.
                        lr.Add(new Rpt
                        {
                            nome = Path.GetFileName(pRegistro.nomerelatorio),
                            arquivoRPT = relatorio_upload.conteudoarquivo,    //<- indica a nova implementação de preenchimento de conteúdo binário, um array de byte
                            caminhoRPT = null,  //<- informar o caminho do arquivo RPT nova versão não vai utilizar o caminho físico no servidor, mas fica na tabela de relatorio_upload
                            conexaoBD = cb,
                            impList = il.ToArray()
                        });

                        // The request wraps the Rpt array together with a fixed version string.
                        SolicImp s = new SolicImp();
                        s.versao = "1.00";
                        s.RPT = lr.ToArray();

                        // The call is synchronous, so this thread waits until the service answers
                        // or the configured timeout ends the request.
                        RetSolicImp r = ws.GerarPDF(s);

                        // Only the first entry of retImpList is read, matching the single print
                        // item that was sent.
                        if (r.situacaoProcessamento == RetSolicImp.SituacaoProcessamento.SUCESSO)
                        {
                            ret.erro = false;
                            ret.mensagem = "Sucesso!";
                            ret.nomearquivo = Path.GetFileNameWithoutExtension(mNomeArquivo);

                            ret.conteudoarquivo = r.retImpList[0].arquivoGerado;
                            ret.extensao = Path.GetExtension(mNomeArquivo).Replace(".", string.Empty);

                            // A null content gives tamanho 0.
                            ret.tamanho = ret.conteudoarquivo == null ? 0 : ret.conteudoarquivo.Length;

                            // The file counts as empty when the service reports zero or fewer
                            // records or returns no content; for example quantidadeRegistro 0 with
                            // non-null bytes is still empty, and the worker then routes it to the
                            // error and empty-file handler.
                            if (r.retImpList[0].quantidadeRegistro <= 0 || ret.conteudoarquivo == null)
                            {
                                ret.arquivovazio = true;
                            }
                            else
                            {
                                ret.arquivovazio = false;
                            }
                        }
                        else
                        {
                            // A non-success status from the service is reported with the report
                            // name and the service message.
                            ret.erro = true;
                            ret.mensagem = string.Format("Processo Abortado! Erro ao gerar PDF a partir do RPT: {0}, Mensagem: {1}.", pRegistro.nomerelatorio, r.mensagemRespota);
                        }
                    }
                }
                catch (Exception errGerarArquivo)
                {
                    // The exception is flattened into mensagem with null parts turned into empty
                    // strings; this catch does not write to plog, unlike the outer one.
                    string ErroPelvivioWeb_Message = errGerarArquivo.Message == null ? "" : errGerarArquivo.Message.ToString();
                    string ErroPelvivioWeb_InnerException = errGerarArquivo.InnerException == null ? "" : errGerarArquivo.InnerException.ToString();
                    string ErroPelvivioWeb_StackTrace = errGerarArquivo.StackTrace == null ? "" : errGerarArquivo.StackTrace.ToString();

                    ret.erro = true;
                    ret.mensagem = string.Format("Processo Abortado! Ocorreu erro ao gerar o arquivo, Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", ErroPelvivioWeb_Message, ErroPelvivioWeb_InnerException, ErroPelvivioWeb_StackTrace);
                }

            }
            catch (Exception err)
            {
                //Rotina de GravarLog
                plog.GravarLog(enuTipoLog.Critico, ToString() + ".GerarArquivoRPT", null, null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , null
                , err, EventoWindowsLog, EventoWindowsFonte, null);

                // The outer catch first writes a critical log entry, then fills mensagem with the
                // same flattened details but without the abort prefix.
                string Erro_Message = err.Message == null ? "" : err.Message.ToString();
                string Erro_InnerException = err.InnerException == null ? "" : err.InnerException.ToString();
                string Erro_StackTrace = err.StackTrace == null ? "" : err.StackTrace.ToString();

                ret.erro = true;
                ret.mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Erro_Message, Erro_InnerException, Erro_StackTrace);
            }

            return ret;
        }

        /// <summary>
        /// Runs the dispatch loop while bNonStop holds; each pass uses its own transaction and log,
        /// starts worker threads and sleeps before the next pass.
        /// </summary>
        public void ExecutarProcedimentoProcessarExportacaoDocumento()
        {
            // cGefu holds the control key of the group being dispatched, built from export
            // document id and schedule id.
            string cGefu = "";

            try
            {
                // This list lives across passes: null means the next pass queries the schedule
                // function, while non-null holds rows deferred by the thread limit, which are
                // dispatched next pass without a new query.
                List<fnc_exportacaodocumento_retornar_horarioexecucao> lstExportacaoDocumento = null;
                while (bNonStop)
                {
                    using (var trans = new Transacao())
                    {
                        // The log is bound to this pass's context and registered as the
                        // transaction's log procedure.
                        LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, trans.getContext());
                        trans.SetProcedureLog(plog.GravaLog);

                        #region remove as threads finalizada
                        // Finished threads are cleared first so the count taken below reflects
                        // only threads still in the control list.
                        RemoveThreadListaProcessarExportacaoDocumento(plog);
                        #endregion

                        #region verifica qtd de thread ativa no momento
                        // nSaldoThread starts at 0 and is refreshed for each group before the
                        // limit check.
                        int nMaxThread = ParametroSistema.QtdThreadExportacaoDocumento, nSaldoThread = 0;
                        #endregion
                        if (lstExportacaoDocumento == null)
                        {
                            #region Lista os registros de exportação de documento
                            using (var ExportacaoDocumento = new fnc_exportacaodocumento_retornar_horarioexecucaoFuncao(trans.getContext()))
                            {
                                lstExportacaoDocumento = ExportacaoDocumento.Executar(null);
                            }
                            #endregion
                        }

                        #region Grava Log de registros com problemas
                        // Rows flagged erro are logged but not removed, so they still take part in
                        // grouping and dispatch below.
                        foreach (var item in lstExportacaoDocumento.Where(x => x.erro))
                        {
                            plog.GravarLog(enuTipoLog.Error, "ExecutarProcedimentoProcessarExportacaoDocumento.BuscarHorarioExecucao", item.mensagem, item.exceptioncontext, null, null, null, null, null, null, null, item.idexportacaodocumento);
                        }
                        #endregion

                        if (lstExportacaoDocumento.Count() > 0)
                        {
                            #region Agrupar por exportação documento e exportação documento horário
                            // Grouping is by the id pair; rows with keys (10,1), (10,1) and (10,2)
                            // give two groups, the first holding two rows.
                            var lstExportacaoDocumentoAgrupada = lstExportacaoDocumento.GroupBy(x => new { x.idexportacaodocumento, x.idexportacaodocumentohorario })
                                .Select(y => new { IdExportacaoDocumento = y.Key.idexportacaodocumento, IdExportacaoDocumentoHorario = y.Key.idexportacaodocumentohorario, listDoc = y }).ToList();

                            // Reset so that only rows deferred in this pass survive; if none are
                            // deferred, the next pass queries again.
                            lstExportacaoDocumento = null;
                            #endregion

                            #region Monta Lote e Cronogramas e envia para tratar em threads
                            foreach (var item in lstExportacaoDocumentoAgrupada)
                            {
                                try
                                {
                                    // If reading the count throws, the error is logged and the
                                    // previous nSaldoThread value is used for the check.
                                    nSaldoThread = ControleExecucaoThreadProcessarExportacaoDocumento.Count();
                                }
                                catch (Exception err) { plog.GravarLog(enuTipoLog.Error, ToString() + ".ExecutarProcedimentoProcessarExportacaoDocumento", null, null, null, null, null, null, null, null, null, null, null, null, null, null, err, EventoWindowsLog, EventoWindowsFonte); }
                                //Enquanto o Número de Thread ativo seja > que o máximo de Thread, armazena os cronogramas que excederam o máximo de uma Thread executando
                                if (nSaldoThread >= nMaxThread)
                                {
                                    // The limit is checked per group: with a maximum of 3 and 2
                                    // live threads, the first group starts a thread, the count
                                    // becomes 3, and the following groups are appended here and
                                    // skipped.
                                    if (lstExportacaoDocumento == null)
                                    {
                                        lstExportacaoDocumento = new List<fnc_exportacaodocumento_retornar_horarioexecucao>();
                                    }

                                    #region Adiciona registro para ser processado na proxima execução do ThreadPrincipal
                                    foreach (var itemexportacaodocumentohorario in item.listDoc)
                                    {
                                        lstExportacaoDocumento.Add(itemexportacaodocumentohorario);
                                    }
                                    #endregion

                                    continue;
                                }

                                //Monta Controle da Thread
                                cGefu = string.Format("{0}-{1}", item.IdExportacaoDocumento, item.IdExportacaoDocumentoHorario);
                                // A group whose key is already in the control list is neither
                                // started again nor deferred, so its rows are dropped for this
                                // pass and return only when the function yields them again.
                                if (ControleExecucaoThreadProcessarExportacaoDocumento.Where(xc => xc.controle.Equals(cGefu)).FirstOrDefault() == null)
                                {
                                    ControleEmissao nTreadProcessarExportacaoDocumento = new ControleEmissao();
                                    nTreadProcessarExportacaoDocumento.processo = "EXPORTACAODOCUMENTOTIPOEXPORTACAO";
                                    nTreadProcessarExportacaoDocumento.controle = cGefu;
                                    nTreadProcessarExportacaoDocumento.dtexecucao = DateTime.Now;
                                    // The lambda captures the current group; the rows are copied
                                    // into a list inside the thread when it runs.
                                    nTreadProcessarExportacaoDocumento.thrd = new Thread(() => ThreadProcessarExportacaoDocumento(item.listDoc.ToList()));
                                    nTreadProcessarExportacaoDocumento.thrd.Start();
                                    // The thread is started before being added to the control list
                                    // that the limit check and cleanup read.
                                    ControleExecucaoThreadProcessarExportacaoDocumento.Add(nTreadProcessarExportacaoDocumento);

                                    //Rotina de GravarLog
                                    plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadProcessarExportacaoDocumento", nTreadProcessarExportacaoDocumento.processo, nTreadProcessarExportacaoDocumento.controle, null, null, null, null, null, null, null, null, "ADICIONADO");
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            // An empty result leaves the list null so the next pass queries again.
                            lstExportacaoDocumento = null;
                        }
                    }

                    #region DESATIVADO
                    // Checked after every pass; when the parameter is off the loop ends after one
                    // pass even if bNonStop is still true.
                    if (!ParametroSistema.ProcessarExportacaoDocumento)
                    {
                        break;
                    }
                    #endregion

                    if (bNonStop)
                    {
                        //Intervalo entre a busca de registros para a exportação de documento
                        if (lstExportacaoDocumento == null)
                        {
                            // With nothing deferred the longer default wait is used; pending
                            // deferred rows use the shorter one so they are retried sooner.
                            Thread.Sleep(this.BuscaTempoPadrao(30, 2));
                        }
                        else
                        {
                            Thread.Sleep(this.BuscaTempoPadrao(10, 2));
                        }
                    }
                }

                if (!bNonStop)
                {
                    // On stop, the control list is processed once more, with no log object.
                    RemoveThreadListaProcessarExportacaoDocumento(null);
                }
            }
            catch (Exception err)
            {
                // Any error escaping the loop ends it and goes only to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, err);
            }
        }

        /// <summary>
        /// Runs one group on its own thread with its own transaction; the generator is chosen from
        /// the first row only, and every result is then applied to each row of the group.
        /// </summary>
        public void ThreadProcessarExportacaoDocumento(List<fnc_exportacaodocumento_retornar_horarioexecucao> pLstRegistro)
        {
            try
            {
                using (var trans = new Transacao())
                {
                    #region Prepara o class Logsistema
                    LogIncluir plog = new LogIncluir(Maintenance.Enums.enuCodigoServico.TaltaRix, EventoWindowsLog, EventoWindowsFonte, trans.getContext());
                    trans.SetProcedureLog(plog.GravaLog);
                    #endregion

                    // Groups built by the dispatcher always hold at least one row; an empty list
                    // would make this null and the type check would throw into the outer catch.
                    fnc_exportacaodocumento_retornar_horarioexecucao horarioPrincipal = pLstRegistro.FirstOrDefault();
                
                    retGerarArquivo nretGerarArquivo =null;
                    // Types 1 to 3 add one result, types 4 and 5 replace the list with the results
                    // of their generator, and any other type gets a single error result.
                    List<retGerarArquivo> lstretGerarArquivo = new List<retGerarArquivo>();

                    //Verficações e Geração do Arquivo
                    if (horarioPrincipal.tipoexportacao == 1) //RPT - Exportação Convencional Customizado
                    {
                        nretGerarArquivo = GerarArquivoRPT(trans, plog, horarioPrincipal);
                        lstretGerarArquivo.Add(nretGerarArquivo);
                    }
                    else if (horarioPrincipal.tipoexportacao == 2) //Generico - Latromi
                    {
                        nretGerarArquivo = GerarArquivoLatromi(trans, plog, horarioPrincipal);
                        lstretGerarArquivo.Add(nretGerarArquivo);
                    }
                    else if (horarioPrincipal.tipoexportacao == 3) //Generico - Caquedi
                    {
                        nretGerarArquivo = GerarArquivoCaquedi(trans, plog, horarioPrincipal);
                        lstretGerarArquivo.Add(nretGerarArquivo);
                    }
                    else if (horarioPrincipal.tipoexportacao == 4) //Generico - Função
                    {
                        lstretGerarArquivo = GerarArquivoFuncao(trans, plog, horarioPrincipal);
                    }
                    else if (horarioPrincipal.tipoexportacao == 5) //Generico - Menu
                    {
                        lstretGerarArquivo = GerarArquivoMenu(trans, plog, horarioPrincipal);
                    }
                    else
                    {
                        nretGerarArquivo = new retGerarArquivo();
                        nretGerarArquivo.erro = true;
                        // A null export type is shown as 0 in the message.
                        nretGerarArquivo.mensagem = string.Format("Processo Abortado! Tipo de exportação {0} não homologado.", horarioPrincipal.tipoexportacao == null ? 0 : horarioPrincipal.tipoexportacao);
                        nretGerarArquivo.nomearquivo = horarioPrincipal.nomearquivo;

                        lstretGerarArquivo.Add(nretGerarArquivo);
                    }


                    // Every row is paired with every result: 2 rows and 3 results from a type 4
                    // export give 6 handler calls.
                    foreach (var itemHorarioAgrupador in pLstRegistro)
                    {
                        foreach (var itemretGerarArquivo in lstretGerarArquivo)
                        {
                            // Each pair has its own try, so a failure is logged as critical and
                            // the remaining pairs are still processed.
                            try
                            {
                                // The condition reduces to erro or arquivovazio, so errors and
                                // empty files go to the same handler and only non-empty successes
                                // are recorded as exported.
                                if (itemretGerarArquivo.erro || (!itemretGerarArquivo.erro && itemretGerarArquivo.arquivovazio))
                                {
                                    ProcessarExportacaoDocumentoRegistroErroArquivoVazio(trans, plog, itemHorarioAgrupador, itemretGerarArquivo);
                                }
                                else //Sucesso
                                {
                                    ProcessarExportacaoDocumentoRegistro(trans, plog, itemHorarioAgrupador, itemretGerarArquivo);
                                }
                            }
                            catch (Exception err)
                            {
                                //Rotina de GravarLog
                                plog.GravarLog(enuTipoLog.Critico, ToString() + ".ThreadProcessarExportacaoDocumento", null, null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , null
                                    , err, EventoWindowsLog, EventoWindowsFonte);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Errors outside the per-pair handling, including transaction or log setup, end
                // the worker and go to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, err);
            }
        }
    }
}

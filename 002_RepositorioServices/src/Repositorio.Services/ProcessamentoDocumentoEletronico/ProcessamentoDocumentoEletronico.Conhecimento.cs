/*
 * Prints and reissues conhecimento (CTe) documents whose inclusion type is the number-swap type.
 * ExecutarProcedimentoConhecimento loops while bNonStop. On each pass it opens a Transacao, prunes
 * the ControleExecucaoThreadConhecimento list, fetches recent CTe records and groups them by
 * grupo, empresa, filial and unidade. It starts one worker thread per group key that has no listed
 * thread; the worker runs ThreadConhecimento, which opens its own transaction and log and calls
 * ProcessarConhecimento. BuscarConfiguracaoImpressao works out the series, number range and batch
 * size for printing one number, and RemoveThreadListaTrocaNro prunes the separate
 * ControleExecucaoThreadTrocaNro list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Repositorios;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Buscar as configurações de impressão
        /// </summary>
        private ConfiguracaoImpressao BuscarConfiguracaoImpressao(Transacao pTransacao,
           int ptipodocumento, int pGrupo, int pEmpresa, int pFilial, int pUnidade, int pDiferenciadorNumero,
           int? pSerie, int pNumero, string pCnpjCpfCodigo, string pDtEmissao, int pCodigoUsuario)
        {
            // Every field starts at zero or empty, so an early return carries a Mensagem plus only
            // the fields filled in before it.
            var resposta = new ConfiguracaoImpressao()
            {
                DiferenciadorNumeroaserUtilizado = 0,
                SerieaserUtilizada = 0,
                CnpjCpfCodigoaserUtilizado = "",
                NumeroInicialASerImpresso = 0,
                NumerofinalaSerImpresso = 0,
                NumeroControleFormulario = 0,
                NumeroInicial = 0,
                FiltrarPorSituacao = null,
                EmissaoEletronica = 0,
                QuantidadeDocumentosLote = 0,
                Contingencia = 0,
                ModalidadeContingencia = 0
            };

            // Both helpers use the caller's transaction context, so these reads run inside that
            // transaction.
            unidade_parametroRepositorio _unidade_parametroRepositorio = new unidade_parametroRepositorio(pTransacao.getContext());
            fnc_busca_dados_imprimirFuncao _fnc_busca_dados_imprimirFuncao = new fnc_busca_dados_imprimirFuncao(pTransacao.getContext());

            try
            {
                //Buscar os parâmetros da unidade
                var parametroControleGraficas = _unidade_parametroRepositorio.Find(pGrupo, pEmpresa, pFilial, pUnidade, ptipodocumento);
                // Without unit parameters for this document type nothing else can be decided. The
                // message names conhecimento whatever ptipodocumento is.
                if (parametroControleGraficas == null)
                {
                    resposta.Mensagem = string.Format("Tipo de Documento conhecimento não possui parâmetros da unidade.");

                    return resposta;
                }

                resposta.EmissaoEletronica = parametroControleGraficas.emitirdocumentoeletronico;
                resposta.Contingencia = parametroControleGraficas.contingenciadocumentoeletronico;
                // A null modalidadecontingencia becomes 2.
                resposta.ModalidadeContingencia = (parametroControleGraficas.modalidadecontingencia ?? 2);

                // Only a Contingencia of 1 selects the contingency batch size; any other value
                // uses the normal one. A null quantity becomes 1 in both cases.
                if (resposta.Contingencia == 1)
                {
                    resposta.QuantidadeDocumentosLote = parametroControleGraficas.quantidadedocumentosloteemissaocontingencia ?? 1;
                }
                else
                {
                    resposta.QuantidadeDocumentosLote = parametroControleGraficas.quantidadedocumentosloteemissaonormal ?? 1;
                }

                // With utilizarseriedistinta equal to 1, the unit's seriepadrao replaces the
                // caller's pSerie, and that series is the one passed to the database function
                // below.
                if (parametroControleGraficas.utilizarseriedistinta == 1)
                {
                    resposta.SerieaserUtilizada = parametroControleGraficas.seriepadrao;
                }
                else
                {
                    resposta.SerieaserUtilizada = pSerie;
                }

                //Buscar informações da nota 
                var resultado = _fnc_busca_dados_imprimirFuncao.ExecuteProc("fnc_busca_dados_imprimir",
                ptipodocumento.ToString(),
                pGrupo.ToString(),
                pEmpresa.ToString(),
                pFilial.ToString(),
                pUnidade.ToString(),
                pDiferenciadorNumero.ToString(),
                (resposta.SerieaserUtilizada == null ? "NULL" : resposta.SerieaserUtilizada.ToString()),
                pNumero.ToString(),
                string.IsNullOrEmpty(pCnpjCpfCodigo) ? "NULL" : "'" + pCnpjCpfCodigo.Replace("'", "''") + "'",
                string.IsNullOrEmpty(pDtEmissao) ? "NULL" : "'" + pDtEmissao.Replace("'", "''") + "'",
                "'I'",
                "NULL",
                pCodigoUsuario.ToString()).FirstOrDefault();

                // The function gets every argument as literal SQL text: a null series and an empty
                // CNPJ/CPF or date become NULL, and strings are quoted with their single quotes
                // doubled. A non-empty mensagem in the first row means the function refused, and
                // its text is returned unchanged.
                if (!string.IsNullOrEmpty(resultado.mensagem))
                {
                    resposta.Mensagem = resultado.mensagem;

                    return resposta;
                }
                resposta.DiferenciadorNumeroaserUtilizado = resultado.diferenciadornumeropadrao_unidade_parametro;
                resposta.CnpjCpfCodigoaserUtilizado = resultado.cnpjcpfcodigoempresafilial;
                // A null range bound becomes 0. With both bounds at 0, any positive pNumero fails
                // the availability check below.
                resposta.NumeroInicialASerImpresso = resultado.numeroInicialaserimpresso_tela ?? 0;
                resposta.NumerofinalaSerImpresso = resultado.numerofinalaserimpresso_tela ?? 0;
                resposta.NumeroInicial = resultado.numeroinicial_tela;
                // NumeroControleFormulario keeps its initial 0 when the function returns null.
                if (resultado.numerocontroleformulario_tela != null)
                {
                    resposta.NumeroControleFormulario = resultado.numerocontroleformulario_tela;
                }

                //verificar se o número está disponível.
                if (pNumero < resposta.NumeroInicialASerImpresso || pNumero > resposta.NumerofinalaSerImpresso)
                {
                    // The requested number must lie inside the returned range. For example, with a
                    // range of 100 to 150, pNumero 151 is rejected here.
                    resposta.Mensagem = "Documento não está disponível para impressão.";

                    return resposta;
                }

                // On success the range shrinks to the single requested number; pNumero 120 gives
                // 120 to 120.
                resposta.NumeroInicialASerImpresso = pNumero;
                resposta.NumerofinalaSerImpresso = pNumero;

            }
            catch (Exception ex)
            {
                // The same formatted text goes to the Windows event log and into Mensagem, so the
                // caller gets the stack trace as its message.
                string Message = ex.Message == null ? "" : ex.Message.ToString();
                string InnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string StackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte,
                    string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), System.Diagnostics.EventLogEntryType.Error, null);

                resposta.Mensagem = string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace);
            }

            return resposta;
        }

        /// <summary>
        /// remover da lista os thread que terminaram.
        /// </summary>
        public void RemoveThreadListaTrocaNro(LogIncluir plog)
        {
            try
            {
                // ToList takes a snapshot, so removing items from the list inside the loop does
                // not break the enumeration.
                foreach (var item in ControleExecucaoThreadTrocaNro.ToList())
                {
                    // Finished threads are logged as REMOVIDO, but only when a log is given, and
                    // are then dropped from the list.
                    if (!item.thrd.IsAlive)
                    {
                        if (plog != null)
                            plog.GravarLog(enuTipoLog.Debug,
                                              "ControleExecucaoThreadTrocaNro",
                                              item.processo,
                                              item.controle,
                                              null,
                                              null,
                                              null,
                                              null,
                                              null,
                                              null,
                                              null,
                                              null,
                                              "REMOVIDO",
                                              null,
                                              null,
                                              null,
                                              null, null, null, null);

                        ControleExecucaoThreadTrocaNro.Remove(item);
                    }
                    else if (!bNonStop)
                    {
                        // Once a stop is requested, a thread that is sleeping or waiting is
                        // aborted; any other live thread is joined, which blocks this call until
                        // that thread ends.
                        if (item.thrd.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        {
                            item.thrd.Abort();
                        }
                        else
                        {
                            item.thrd.Join();
                        }

                        ControleExecucaoThreadTrocaNro.Remove(item);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are recorded only when plog is supplied; with a null plog they are
                // swallowed.
                if (plog != null)
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte, null);
            }
        }

        public void ExecutarProcedimentoConhecimento()
        {
            // Holds the key of the group being handled. It is reassigned for each group, so after
            // the loop it holds the last key seen.
            string chaveFilaProcessamento = "";

            try
            {
                while (bNonStop)
                {
                    using (Transacao transacao = new Transacao())
                    {
                        // Each pass gets a new log bound to that pass's transaction context, and
                        // SetProcedureLog sends procedure messages to log.GravaLog.
                        LogIncluir log = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                        transacao.SetProcedureLog(new Action<string>(log.GravaLog));
                        // Pruning runs before scheduling, so a unit whose earlier thread has
                        // finished can get a new thread on this same pass.
                        this.RemoveThreadListaConhecimento(log);

                        using (conhecimentoRepositorio _conhecimentoRepositorio = new conhecimentoRepositorio(transacao.getContext()))
                        {
                            // The look-back window is DiaAnteriorProcessarDocumento days. With a
                            // value of 3, the cutoff is the current time minus three days.
                            var dataCTe = DateTime.Now.AddDays(-ParametroSistema.DiaAnteriorProcessarDocumento);
                            List<conhecimento> cteTrocaNumero = _conhecimentoRepositorio.BuscarCTePorTipoInclusaoTrocarNumero(ParametroSistema.TipoInclusaoCTe_TrocarNumero, dataCTe);
                            if (cteTrocaNumero.Count() > 0)
                            {
                                // Each group pairs one unit key with its own documents, so each
                                // unit is handled by a single thread.
                                foreach (var item in cteTrocaNumero.GroupBy(x => new { x.grupo, x.empresa, x.filial, x.unidade }).Select(y => new { y.Key.grupo, y.Key.empresa, y.Key.filial, y.Key.unidade, item = y }))
                                {
                                    chaveFilaProcessamento = string.Format("{0}.{1}.{2}.{3}", item.grupo, item.empresa, item.filial, item.unidade);
                                    ControleEmissao controle = ControleExecucaoThreadConhecimento.Where(x => x.controle == chaveFilaProcessamento).FirstOrDefault();
                                    // While a thread for this key is still listed, no second
                                    // thread is started, and that unit's documents are not
                                    // scheduled on this pass.
                                    if (controle == null)
                                    {
                                        controle = new ControleEmissao()
                                        {
                                            processo = "CTE",
                                            controle = chaveFilaProcessamento,
                                            dtexecucao = DateTime.Now,
                                            thrd = new Thread(delegate ()
                                            {
                                                // The lambda captures the foreach variable, which is
                                                // a new variable on each iteration, so each thread
                                                // receives its own group.
                                                ThreadConhecimento(item.grupo, item.empresa, item.filial, item.unidade, item.item.ToList());
                                            })
                                        };
                                        // The thread is started before it is added to the shared
                                        // list that RemoveThreadListaConhecimento prunes.
                                        controle.thrd.Start();
                                        ControleExecucaoThreadConhecimento.Add(controle);

                                        log.GravarLog(enuTipoLog.Debug,
                                                           "ControleExecucaoThreadConhecimento",
                                                           controle.processo,
                                                           controle.controle,
                                                           null,
                                                           null,
                                                           null,
                                                           null,
                                                           null,
                                                           null,
                                                           null,
                                                           null,
                                                           "ADICIONADO",
                                                           null,
                                                           null,
                                                           null,
                                                           null, null, null, null);
                                    }
                                }
                            }
                        }
                    }

                    // The flag is checked only after a pass, so with processarCTe_TrocarNumero off
                    // the loop runs exactly once.
                    if (!ParametroSistema.processarCTe_TrocarNumero) { break; }

                    // The pause between passes comes from BuscaTempoPadrao, using the configured
                    // time value and interval type.
                    if (bNonStop)
                        Thread.Sleep(this.BuscaTempoPadrao(ParametroSistema.TempoPadraoProcessamento, ParametroSistema.TipoIntervaloProcessamento));
                }

                // After a stop, the thread list is handled one last time without a log.
                if (!bNonStop)
                {
                    this.RemoveThreadListaConhecimento(null);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception ends the whole loop; it is only written to the Windows event log.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Runs on a worker thread with its own Transacao, apart from the dispatcher's context,
        /// which is disposed at the end of each pass.
        /// </summary>
        public void ThreadConhecimento(int pGrupo, int pEmpresa, int pFilial, int pUnidade,
            List<conhecimento> pConhecimento)
        {
            try
            {
                using (Transacao transacao = new Transacao())
                {
                    LogIncluir log = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, transacao.getContext(), false, false, false, false, false);
                    transacao.SetProcedureLog(new Action<string>(log.GravaLog));

                    this.ProcessarConhecimento(pGrupo, pEmpresa, pFilial, pUnidade, pConhecimento, transacao, log);
                    
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception from leaving the worker thread, where an
                // unhandled exception would end the process.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
    }
}

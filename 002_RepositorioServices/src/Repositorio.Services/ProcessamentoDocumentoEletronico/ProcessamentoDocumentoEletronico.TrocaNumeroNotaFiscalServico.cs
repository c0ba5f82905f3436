/*
 * Runs a database-driven number exchange for a service invoice and keeps the list of worker
 * threads for that kind of document tidy. trocarNumeroNotaFiscalServico takes the invoice and the
 * caller's Transacao, fetches a ConfiguracaoImpressao, then runs a verification procedure, then a
 * procedure that returns a numeric range, then a further procedure once per number in that range,
 * all through the transaction's context. Every failure, whether a message from the database or an
 * exception, comes back as a retornoTrocaNumero with erro set. Exceptions are also written to the
 * Windows event log under the source pair declared below. RemoveThreadListaNotaFiscalServico
 * prunes ControleEmissao entries whose threads have ended, and when bNonStop is false it also
 * waits for the live ones.
 */
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.DAL.Repositorios.Base;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Repositorio.DAL.Funcoes;
using Repositorio.Entidades.Funcoes;
using static Repositorio.Util.Tools;
using Repositorio.Entidades;
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        /// <summary>
        /// Log name and source used by both catch blocks of the number exchange (through
        /// EventoWindows.GravarEvento) and by the error log call in the thread cleanup.
        /// </summary>
        private static string EventoWindowsLog = "ZaldeTor";
        private static string EventoWindowsFonte = "ServicoProcessarDocumentoEletronico";

        /// <summary>
        /// One tracked worker: the thread itself plus identifying values. Only processo and
        /// controle are read here, and only for the debug entry written when the entry is removed.
        /// </summary>
        private class ControleEmissao
        {
            public string processo { get; set; }
            public string controle { get; set; }
            public DateTime dtexecucao { get; set; }
            public int? grupo { get; set; }
            public int? empresa { get; set; }
            public int? filial { get; set; }
            public Thread thrd { get; set; }
        }

        /// <summary>
        /// Per-kind registries of started threads, kept as separate lists so that one kind can be
        /// pruned without touching another.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThread = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadCTe = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadCTeFilial = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadNFSe = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadNFe = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadMDe = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadPEF = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadPEFEncerramento = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadMDFe = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadGNRE = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadDadosAuxiliares = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadGR = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadAverbacao = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadValePedagio = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadIntegracaoFusion = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadGT = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadMercadoLivre = new List<ControleEmissao>();
        /// <summary>
        /// While this is true, the cleanup leaves running threads in place. Once it is false, the
        /// cleanup blocks on each running thread with Join before dropping its entry, so the next
        /// cleanup becomes a wait for all tracked work to finish.
        /// </summary>
        public bool bNonStop = true;
        private List<ControleEmissao> ControleExecucaoThreadTrocaNro = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadConhecimento = new List<ControleEmissao>();
        /// <summary>
        /// The list that RemoveThreadListaNotaFiscalServico prunes.
        /// </summary>
        private List<ControleEmissao> ControleExecucaoThreadNotaFiscalServico = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadManifesto = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadNotaFiscalSaida = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadRecibo = new List<ControleEmissao>();
        private List<ControleEmissao> ControleExecucaoThreadCRT = new List<ControleEmissao>();

        /// <summary>
        /// Outcome of the number exchange: when erro is true, mensagem holds either a database
        /// message or exception text; on success erro is false and mensagem stays null.
        /// </summary>
        private class retornoTrocaNumero
        {
            public bool erro { get; set; }
            public string mensagem { get; set; }
        }

        /// <summary>
        /// Errors never propagate, because both nested try blocks turn exceptions into a
        /// retornoTrocaNumero, so callers must check erro. The steps run in a fixed order
        /// (configuration, verification, exchange, per-number lookup), and the first failure stops
        /// the rest.
        /// </summary>
        private retornoTrocaNumero trocarNumeroNotaFiscalServico(notafiscalservico pNotafiscalservico, Transacao pTransacao, LogIncluir plog)
        {
            retornoTrocaNumero ret = new retornoTrocaNumero { };
            var verifica_dados_imprimirFuncao = new fnc_verifica_dados_imprimirFuncao(pTransacao.getContext());
            var conhecimento_busca_numeroFuncao = new fnc_conhecimento_busca_numeroFuncao(pTransacao.getContext());
            var busca_faturas_documentosFuncao = new fnc_busca_faturas_documentosFuncao(pTransacao.getContext());
            var busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao = new fnc_busca_bancos_dasfaturas_dosdocumentos_na_impressaoFuncao(pTransacao.getContext());
            try
            {
                var empresa_configuracaoRepositorio = new empresa_configuracaoRepositorio(pTransacao.getContext()).Find(pNotafiscalservico.grupo, pNotafiscalservico.empresa);
                var filialRepositorio = new filialRepositorio(pTransacao.getContext()).Find(pNotafiscalservico.grupo, pNotafiscalservico.empresa, pNotafiscalservico.filial);

                // The value 10 sent here and to every procedure below is the one that the
                // range-check message labels tipodocumento. codigousuario.Value throws
                // InvalidOperationException when the user code is null, and the outer catch
                // reports that.
                ConfiguracaoImpressao ci = BuscarConfiguracaoImpressao(pTransacao
                , (pNotafiscalservico == null ? 10 : 10)
                , pNotafiscalservico.grupo
                , (pNotafiscalservico == null ? pNotafiscalservico.empresa : pNotafiscalservico.empresa)
                , (pNotafiscalservico == null ? pNotafiscalservico.filial : pNotafiscalservico.filial)
                , (pNotafiscalservico == null ? pNotafiscalservico.unidade : pNotafiscalservico.unidade)
                , Convert.ToInt32((pNotafiscalservico == null ? pNotafiscalservico.diferenciadornumero : pNotafiscalservico.diferenciadornumero))
                , Convert.ToInt32((pNotafiscalservico == null ? pNotafiscalservico.serie : pNotafiscalservico.serie))
                , pNotafiscalservico.numero
                , null
                , null
                , pNotafiscalservico.codigousuario.Value);
                // A non-empty Mensagem means the configuration could not be resolved; its text is
                // returned unchanged and nothing else runs.
                if (!String.IsNullOrEmpty(ci.Mensagem))
                {
                    ret.erro = true;
                    ret.mensagem = ci.Mensagem;
                    return ret;
                }

                // Arguments are passed as text shaped like SQL literals. Absent values are the
                // bare word NULL, and strings are wrapped in single quotes with embedded quotes
                // doubled, so a code O'B becomes 'O''B'. Nullable ints from ci become an empty
                // string when null, except FiltrarPorSituacao, which is mapped to NULL explicitly.
                // Only the first returned row is used.
                var verifica_dados_imprimir = verifica_dados_imprimirFuncao.ExecuteProc("fnc_verifica_dados_imprimir"
                        , "10"
                        , (pNotafiscalservico == null ? pNotafiscalservico.grupo : pNotafiscalservico.grupo).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.empresa : pNotafiscalservico.empresa).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.filial : pNotafiscalservico.filial).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.unidade : pNotafiscalservico.unidade).ToString()
                        , ci.DiferenciadorNumeroaserUtilizado.ToString()
                        , ci.SerieaserUtilizada.ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.numero : pNotafiscalservico.numero).ToString()
                        , (String.IsNullOrEmpty(ci.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + ci.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'")
                        , "NULL"
                        , (pNotafiscalservico == null ? pNotafiscalservico.codigousuario : pNotafiscalservico.codigousuario).ToString()
                        , ci.NumeroInicialASerImpresso.ToString()
                        , ci.NumerofinalaSerImpresso.ToString()
                        , "'I'"
                        , ci.NumeroControleFormulario.ToString()
                        , ci.NumeroInicial.ToString()
                        , (ci.FiltrarPorSituacao == null ? "NULL" : ci.FiltrarPorSituacao.ToString())).FirstOrDefault();
                // If the procedure returns no row, FirstOrDefault gives null and reading mensagem
                // throws, which the outer catch then reports. A non-empty mensagem stops
                // processing before any exchange takes place.
                if (!String.IsNullOrEmpty(verifica_dados_imprimir.mensagem))
                {
                    ret.erro = true;
                    ret.mensagem = verifica_dados_imprimir.mensagem;
                    return ret;
                }

                var troca_numeros_documentos_na_impressaoFuncao = new fnc_troca_numeros_documentos_na_impressaoFuncao(pTransacao.getContext());

                var cte_documentoeletronicolote_insert = new fnc_cte_documentoeletronicolote_insert { };
                // Exceptions from the exchange and from the per-number loop are caught here rather
                // than in the outer block. The handling is identical, so the caller sees the same
                // message format either way.
                try
                {
                    // Uses the same argument shaping as the verification call, but codigousuario
                    // moves after the printed range, and the form-control number and the 'I' flag
                    // are not sent. The returned row gives the first and last numbers to process.
                    var troca_numeros_documentos_na_impressao = troca_numeros_documentos_na_impressaoFuncao.ExecuteProc<fnc_troca_numeros_documentos_na_impressao>("fnc_troca_numeros_documentos_na_impressao"
                        , "10"
                        , (pNotafiscalservico == null ? pNotafiscalservico.grupo : pNotafiscalservico.grupo).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.empresa : pNotafiscalservico.empresa).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.filial : pNotafiscalservico.filial).ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.unidade : pNotafiscalservico.unidade).ToString()
                        , ci.DiferenciadorNumeroaserUtilizado.ToString()
                        , ci.SerieaserUtilizada.ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.numero : pNotafiscalservico.numero).ToString()
                        , (String.IsNullOrEmpty(ci.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + ci.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'")
                        , "NULL"
                        , ci.NumeroInicialASerImpresso.ToString()
                        , ci.NumerofinalaSerImpresso.ToString()
                        , (pNotafiscalservico == null ? pNotafiscalservico.codigousuario : pNotafiscalservico.codigousuario).ToString()
                        , ci.NumeroInicial.ToString()
                        , (ci.FiltrarPorSituacao == null ? "NULL" : ci.FiltrarPorSituacao.ToString())).FirstOrDefault();
                    // A zero at either end is reported as a failure that lists the key values. For
                    // example, grupo 1, empresa 2 and filial 3 give a tuple starting (10, 1, 2, 3,
                    // ...).
                    if (troca_numeros_documentos_na_impressao.numeroinicialaserretornado == 0 || troca_numeros_documentos_na_impressao.numerofinalaserretornado == 0)
                    {
                        ret.erro = true;
                        ret.mensagem = String.Format("Não foi possível imprimir o documento, (tipodocumento, Grupo, Empresa, Filial, Unidade, DiferenciadorNumero, Serie, Numero) = ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}).", 10, pNotafiscalservico.grupo, pNotafiscalservico.empresa, pNotafiscalservico.filial, pNotafiscalservico.unidade, pNotafiscalservico.diferenciadornumero, pNotafiscalservico.serie, pNotafiscalservico.numero);
                        return ret;
                    }
                    // The range is inclusive: bounds 5 and 7 run the lookup for 5, 6 and 7. If the
                    // start exceeds the end, the loop body never runs and the method still reports
                    // success. The number goes in as unquoted digits, and the tipodocumento value
                    // follows it.
                    for (int i = troca_numeros_documentos_na_impressao.numeroinicialaserretornado; i <= troca_numeros_documentos_na_impressao.numerofinalaserretornado; i++)
                    {
                        var busca_faturas_documentos = troca_numeros_documentos_na_impressaoFuncao.ExecuteProc<fnc_busca_faturas_documentos>("fnc_busca_faturas_documentos"
                            , pNotafiscalservico.grupo.ToString()
                            , pNotafiscalservico.empresa.ToString()
                            , pNotafiscalservico.filial.ToString()
                            , pNotafiscalservico.unidade.ToString()
                            , ci.DiferenciadorNumeroaserUtilizado.ToString()
                            , ci.SerieaserUtilizada.ToString()
                            , i.ToString()
                            , "10"
                            , (String.IsNullOrEmpty(ci.CnpjCpfCodigoaserUtilizado) ? "NULL" : "'" + ci.CnpjCpfCodigoaserUtilizado.Replace("'", "''") + "'")
                            , "NULL");
                    }
                }
                catch (Exception ex)
                {
                    // Each part is normalised to a string, empty when absent, before it goes into
                    // the log text and the returned text.
                    string strMessageException = (ex.Message == null ? "" : ex.Message.ToString());
                    string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                    string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                    // Before logging, the value of any password or pwd key is replaced by ***,
                    // matched case-insensitively: Server=s;Pwd=x;Database=d becomes
                    // Server=s;Pwd=***;Database=d. The connection string goes only to the event
                    // log, never into the returned message.
                    string strConection = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString, "(?i)(password|pwd)\\s*=[^;]*", "$1=***");

                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte,
                        String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", strMessageException, strInnerException, strStackTrace, strConection),
                        EventLogEntryType.Error);
                    ret.erro = true;
                    // The returned text carries the message, inner exception and stack trace,
                    // joined with line breaks.
                    ret.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMessageException, strInnerException, strStackTrace);
                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the repository lookups, the configuration fetch and the
                // verification, including a null invoice or a null user code. The handling mirrors
                // the inner catch.
                string strMessageException = (ex.Message == null ? "" : ex.Message.ToString());
                string strInnerException = (ex.InnerException == null ? "" : ex.InnerException.ToString());
                string strStackTrace = (ex.StackTrace == null ? "" : ex.StackTrace.ToString());
                string strConection = Regex.Replace(ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString, "(?i)(password|pwd)\\s*=[^;]*", "$1=***");

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte,
                    String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", strMessageException, strInnerException, strStackTrace, strConection),
                    EventLogEntryType.Error);
                ret.erro = true;
                ret.mensagem = String.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}", strMessageException, strInnerException, strStackTrace);
                return ret;
            }

            // Reached only after the per-number loop completes; mensagem is left null.
            ret.erro = false;
            return ret;
        }

        /// <summary>
        /// Iterates over a snapshot taken with ToList, so entries can be removed from the live list
        /// during the loop without breaking enumeration.
        /// </summary>
        private void RemoveThreadListaNotaFiscalServico(LogIncluir plog)
        {
            try
            {
                foreach (ControleEmissao ce in ControleExecucaoThreadNotaFiscalServico.ToList())
                {
                    // Finished threads are dropped. When a logger is given, each removal is
                    // recorded at Debug level with processo, controle and the text REMOVIDO.
                    if (ce.thrd.IsAlive == false)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThreadNotaFiscalServico", ce.processo, ce.controle, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (long?)null, "REMOVIDO", (DateTime?)null, (string)null, (long?)null, (Exception)null);
                        }
                        ControleExecucaoThreadNotaFiscalServico.Remove(ce);
                    }
                    else
                    {
                        // Join blocks the caller until the thread ends. Entries removed this way
                        // are not logged.
                        if (!bNonStop)
                        {
                            ce.thrd.Join();
                            ControleExecucaoThreadNotaFiscalServico.Remove(ce);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Without a logger, an exception here is swallowed, and the remaining entries stay
                // until the next call.
                if (plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThreadNotaFiscalServico", (string)null, (string)null, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (int?)null, (long?)null, (string)null, (DateTime?)null, (string)null, (long?)null, ex, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }

        /// <summary>
        /// Print settings returned by BuscarConfiguracaoImpressao. A non-empty Mensagem means
        /// failure; otherwise the other values feed the arguments of the verification, exchange and
        /// lookup procedures.
        /// </summary>
        private class ConfiguracaoImpressao
        {
            public string Mensagem { get; set; }
            public int? DiferenciadorNumeroaserUtilizado { get; set; }
            public int? SerieaserUtilizada { get; set; }
            public string CnpjCpfCodigoaserUtilizado { get; set; }
            /// <summary>
            /// The printed range bounds and NumeroInicial are plain ints, so they always reach the
            /// procedures as digits. The nullable fields can arrive as empty strings.
            /// </summary>
            public int NumeroInicialASerImpresso { get; set; }
            public int NumerofinalaSerImpresso { get; set; }
            public int? NumeroControleFormulario { get; set; }
            public int NumeroInicial { get; set; }
            public int? FiltrarPorSituacao { get; set; }
            public int QuantidadeDocumentosLote { get; set; }
            public int Contingencia { get; set; }
            public int ModalidadeContingencia { get; set; }
            public int EmissaoEletronica { get; set; }
        }
    }
}

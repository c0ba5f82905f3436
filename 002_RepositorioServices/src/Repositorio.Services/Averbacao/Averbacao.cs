/*
 * Finds pending insurance endorsement (averbação) records and submits each eligible one to a SOAP
 * web service. One Transacao context is shared by every repository used in a run.
 * VerificarAverbacaoPendente reads the configured retryable error codes and selects type 6 records
 * inside the emission and inclusion time windows. It skips error records whose stored return XML
 * has no retryable code, and skips documents found in a manifest composition. It passes the rest
 * to AverbarDocumento, which turns the service reply into a log result that the caller writes.
 * Failures go to the Windows event log with the password masked, and also to the LogIncluir log
 * when one exists.
 */
using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;
using Repositorio.DAL;
using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.Repositorios;
using Repositorio.Util;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Repositorio.Services.Averbacao
{
    public class Averbacao
    {
        #region Globais
        /// <summary>
        /// Full endpoint address, built once by the constructor and assigned to every web service
        /// proxy that AverbarDocumento creates.
        /// </summary>
        private string cUrlWebService = "";
        /// <summary>
        /// Minimum age, in minutes, that a record's dtinc must reach before it is picked up.
        /// </summary>
        private int nMinutosInclusao = 0;
        /// <summary>
        /// Added to DateTime.Now to get the earliest accepted emission date, so a negative value
        /// looks back in time; for example, -5 run at noon accepts documents emitted from noon five
        /// days earlier.
        /// </summary>
        private int nDiaAnteriorProcessarDocumento = 0;
        /// <summary>
        /// Log name and source that every Windows event entry written by this class goes to.
        /// </summary>
        private static string EventoWindowsLog = "ZaldeTor";
        private static string EventoWindowsFonte = "ServicoProcessarDocumentoEletronico";
        #endregion

        /// <summary>
        /// The base URL must be non-empty: on an empty string, Substring(-1, 1) throws
        /// ArgumentOutOfRangeException, and on null it throws NullReferenceException.
        /// </summary>
        public Averbacao(string pUrlWebService, int pMinutosInclusao, int pDiaAnteriorProcessarDocumento)
        {
            cUrlWebService = pUrlWebService;
            nMinutosInclusao = pMinutosInclusao;
            nDiaAnteriorProcessarDocumento = pDiaAnteriorProcessarDocumento;
            if (cUrlWebService.Substring(cUrlWebService.Length - 1, 1) != "/")
                cUrlWebService += @"/DrateVio/EDIWS/Averbacao.asmx";
            else
                cUrlWebService += @"DrateVio/EDIWS/Averbacao.asmx";
        }

        /// <summary>
        /// Processes one batch and never lets an exception escape. Each document is handled inside
        /// its own try, so one failing record is logged and the loop moves on to the next.
        /// </summary>
        public void VerificarAverbacaoPendente()
        {
            try
            {
                // The Transacao is disposed when the using block ends, and every repository below
                // is built on its context.
                using (Transacao contexto = new Transacao())
                {
                    LogIncluir log = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, contexto.getContext());
                    // Registers the logger's GravaLog method with the transaction.
                    contexto.SetProcedureLog(log.GravaLog);

                    string cMensagem = "";


                    try
                    {
                        // Error codes flagged with servicoreprocessarerro == 1; only error records
                        // whose return XML contains one of these codes are sent again.
                        List<string> listaCodigosReprocessar = new averbacaoseguro_listaerroRepositorio(contexto.getContext())
                            .Get(x => x.servicoreprocessarerro == 1)
                            .Select(x => x.codigoerroadministradora).ToList();


                        using (var repositorioAverbacaoSeguro = new averbacaoseguroRepositorio(contexto.getContext()))
                        {

                            // Status values to select: 1 is a generated record and 3 is a record
                            // that previously failed.
                            int[] situacaoAverbar = { 1, 3 }; //1-gerado, 3-erro

                            var dtEmissaoFiltro = DateTime.Now.AddDays(nDiaAnteriorProcessarDocumento);
                            // With nMinutosInclusao = 10 at 12:00, only records included at or
                            // before 11:50 qualify, which keeps very recent inserts out of the
                            // batch.
                            var dtInclusaoFiltro = DateTime.Now - new TimeSpan(0, nMinutosInclusao, 0);

                            // With no retryable codes configured, error records could never
                            // qualify, so the query is narrowed to status 1 only.
                            if (listaCodigosReprocessar.Count() == 0)
                            {
                                situacaoAverbar = new int[] { 1 }; //1-gerado
                            }

                            // Document type 6 within both time windows and with a selected status;
                            // the query is built over the shared context.
                            var listaAverbacaoSeguro = repositorioAverbacaoSeguro.Get(x => x.tipodocumento == 6
                                                                            && x.dtemissaodocumento >= dtEmissaoFiltro
                                                                            && x.dtinc <= dtInclusaoFiltro
                                                                            && situacaoAverbar.Contains(x.situacao))
                                                                            ;

                            foreach (var averbacao in listaAverbacaoSeguro)
                            {
                                try
                                {
                                    // Only failed records that carry a stored reply are screened
                                    // by error code; a status 3 record with an empty xmlretorno
                                    // goes straight on to the composition check and the web
                                    // service.
                                    if (averbacao.situacao == 3 &&
                                        !String.IsNullOrEmpty(averbacao.xmlretorno))
                                    {
                                        string codigoerro = "";

                                        bool encontrouCodigo = false;

                                        if (listaCodigosReprocessar.Count() == 0)
                                        {
                                            cMensagem = string.Format("Documento em situação de erro, não existem códigos configurados para efetuar nova tentativa, averbação interrompida.");
                                            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".VerificarAverbacaoPendente", cMensagem, null, 146, averbacao.grupo, averbacao.empresa, null, null, null, null, averbacao.sequencia);
                                            continue;
                                        }

                                        // Lazily captures the first CODIGO inside each ERRODETALHE
                                        // block, case-insensitively; for example,
                                        // "<ErroDetalhe><Codigo>X1</Codigo></ErroDetalhe>" yields
                                        // "X1".
                                        string padrao = "<ERRODETALHE>.*?<CODIGO>(.*?)</CODIGO>.*?</ERRODETALHE>";
                                        // Line breaks are removed because '.' in the pattern does
                                        // not match '\n' without RegexOptions.Singleline, so a
                                        // block split across lines would otherwise never match.
                                        averbacao.xmlretorno = averbacao.xmlretorno.Replace("\r", "");
                                        averbacao.xmlretorno = averbacao.xmlretorno.Replace("\n", "");
                                        var m = System.Text.RegularExpressions.Regex.Match(averbacao.xmlretorno, padrao, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                                        // Walks the matches in order and stops at the first code
                                        // in the retry list. When none qualifies, codigoerro holds
                                        // the last code examined, or stays "" when the XML has no
                                        // matching block, and that value is what the message below
                                        // reports.
                                        while (m.Success)
                                        {
                                            codigoerro = m.Groups[1].Value;
                                            if (listaCodigosReprocessar.Contains(codigoerro))
                                            {
                                                encontrouCodigo = true;
                                                break;
                                            }
                                            else
                                            {
                                                m = m.NextMatch();
                                            }
                                        }
                                        if (!encontrouCodigo)
                                        {
                                            cMensagem = string.Format("Documento em situação de erro código {0}, este código não está configurar para efetuar nova tentativa, averbação interrompida.", codigoerro);
                                            log.GravarLog(enuTipoLog.Debug, this.ToString() + ".VerificarAverbacaoPendente", cMensagem, null, 146, averbacao.grupo, averbacao.empresa, null, null, null, null, averbacao.sequencia);
                                            continue;
                                        }
                                    }

                                    // Supplies the access key sent to the web service; if Find
                                    // returns null, reading the key below throws and the
                                    // per-document catch logs the error.
                                    empresa_configuracao empresaconfiguracao = null;
                                    using (var repositorioempresaconfiguracao = new empresa_configuracaoRepositorio(contexto.getContext()))
                                    {
                                        empresaconfiguracao = repositorioempresaconfiguracao.Find(averbacao.grupo, averbacao.empresa);
                                    }

                                    manifesto_composicao composicao = null;
                                    using (var repositoriocomposicao = new manifesto_composicaoRepositorio(contexto.getContext()))
                                    {
                                        // Looks for a composition row with the same group,
                                        // company, branch, unit, differentiator, series and number
                                        // as the record; a match means the document is part of a
                                        // manifest.
                                        composicao = repositoriocomposicao.Get(x => x.tipodocumento == 6
                                                                              && x.grupo == averbacao.grupo
                                                                              && x.empresa == averbacao.empresa
                                                                              && x.filialdocumento == averbacao.filialdocumento
                                                                              && x.unidadedocumento == averbacao.unidadedocumento
                                                                              && x.diferenciadornumerodocumento == averbacao.diferenciadornumerodocumento
                                                                              && x.seriedocumento == averbacao.seriedocumento
                                                                              && x.numerodocumento == averbacao.numerodocumento
                                                        ).FirstOrDefault();
                                    }

                                    // Only documents that are not part of a manifest are sent; the
                                    // others get a Debug entry and keep their current status as
                                    // far as this method is concerned.
                                    if (composicao == null)
                                    {
                                        var retorno = AverbarDocumento(empresaconfiguracao.chaveacessowebservicedocumentoeletronico, averbacao.grupo, averbacao.empresa, averbacao.sequencia);
                                        // AverbarDocumento returns a result instead of logging, so
                                        // the entry written here carries the record's group,
                                        // company and sequence.
                                        if (retorno.gravarlog)
                                        {
                                            log.GravarLog(retorno.tipolog, retorno.rotina, retorno.mensagem, null, 146, averbacao.grupo, averbacao.empresa, null, null, null, null, averbacao.sequencia);
                                        }
                                    }
                                    else
                                    {
                                        cMensagem = string.Format("Documento manifestado não será averbado, Averbação seguro grupo: {0}, empresa: {1}, sequencia: {2}.", averbacao.grupo, averbacao.empresa, averbacao.sequencia);
                                        log.GravarLog(enuTipoLog.Debug, this.ToString() + ".VerificarAverbacaoPendente", cMensagem, null, 146, averbacao.grupo, averbacao.empresa, null, null, null, null, averbacao.sequencia);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Null parts of the exception are replaced with "" so that
                                    // string.Format gets usable text in every case.
                                    var cMessage = ex.Message == null ? "" : ex.Message.ToString();
                                    var cInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                                    var cStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                                    // The ConnDB connection string is passed through OcultarSenha
                                    // before it is written into the event text.
                                    var cConexao = OcultarSenha(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", cMessage, cInnerException, cStackTrace, cConexao));

                                    cMensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                                                                    cMessage,
                                                                    cInnerException,
                                                                    cStackTrace
                                                                   );

                                    // Unlike the event log entry, this log message leaves out the
                                    // connection string.
                                    log.GravarLog(enuTipoLog.Error, this.ToString() + ".VerificarAverbacaoPendente", cMensagem);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches failures outside the per-document loop, such as the error code
                        // query or the record query, after the transaction and logger already
                        // exist.
                        string cMessage = ex.Message == null ? "" : ex.Message.ToString();
                        string cInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                        string cStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                        string cConexao = OcultarSenha(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                        EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", cMessage, cInnerException, cStackTrace, cConexao));

                        cMensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                                                        cMessage,
                                                        cInnerException,
                                                        cStackTrace
                                                       );

                        log.GravarLog(enuTipoLog.Error, this.ToString() + ".VerificarAverbacaoPendente", cMensagem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Outermost catch, for failures such as creating Transacao or LogIncluir, where no
                // LogIncluir is available, so only the Windows event log is written.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Calls the service's Averbar method for one record and maps its SituacaoEnvio into a
        /// retornoaverbardocumento. It writes nothing to LogIncluir itself; the caller decides
        /// whether to log the result.
        /// </summary>
        public retornoaverbardocumento AverbarDocumento(string pChaveAcessoWebServiceDocumentoEletronico, int pGrupo, int pEmpresa, long pSequencia)
        {
            Services.WS.Averbacao.Averbacao averbacao = new Services.WS.Averbacao.Averbacao();
            averbacao.Url = cUrlWebService;
            // The timeout is in milliseconds, so 600000 allows ten minutes for the call.
            averbacao.Timeout = 600000;

            retornoaverbardocumento retorno = new retornoaverbardocumento();
            // Every path below sets this to true, so callers always receive a message to log.
            retorno.gravarlog = false;
            try
            {
                WS.Averbacao.RetornoWSDrateVio retornoWS = averbacao.Averbar(pChaveAcessoWebServiceDocumentoEletronico, pGrupo, pEmpresa, pSequencia);
                // Item2 is reported as a processing error (Warning) and Item3 as endorsed (Debug);
                // any other value is logged as a generic Warning error, and all three include the
                // service's MensagemCompleta.
                if (retornoWS.SituacaoEnvio == WS.Averbacao.SituacaoEnvio.Item2)
                {
                    retorno.gravarlog = true;
                    retorno.tipolog = enuTipoLog.Warning;
                    retorno.mensagem = string.Format("Erro processamento, averbação seguro grupo: {0}, empresa: {1}, sequencia: {2}, Mensagem de retorno: {3}", pGrupo, pEmpresa, pSequencia, retornoWS.MensagemCompleta);
                    retorno.rotina = this.ToString() + ".AverbarDocumento";
                }
                else if (retornoWS.SituacaoEnvio == WS.Averbacao.SituacaoEnvio.Item3)
                {
                    retorno.gravarlog = true;
                    retorno.tipolog = enuTipoLog.Debug;
                    retorno.mensagem = string.Format("Documento averbado, averbação seguro grupo: {0}, empresa: {1}, sequencia: {2}, Mensagem de retorno: {3}", pGrupo, pEmpresa, pSequencia, retornoWS.MensagemCompleta);
                    retorno.rotina = this.ToString() + ".AverbarDocumento";
                }
                else
                {
                    retorno.gravarlog = true;
                    retorno.tipolog = enuTipoLog.Warning;
                    retorno.mensagem = string.Format("Erro, averbação seguro grupo: {0}, empresa: {1}, sequencia: {2}, Mensagem de retorno: {3}", pGrupo, pEmpresa, pSequencia, retornoWS.MensagemCompleta);
                    retorno.rotina = this.ToString() + ".AverbarDocumento";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the call are turned into an Error result rather than rethrown,
                // and are also written to the Windows event log with the masked connection string.
                string cMessage = ex.Message == null ? "" : ex.Message.ToString();
                string cInnerException = ex.InnerException == null ? "" : ex.InnerException.ToString();
                string cStackTrace = ex.StackTrace == null ? "" : ex.StackTrace.ToString();
                string cConexao = OcultarSenha(System.Configuration.ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString);

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2};\r\n Conexao: {3}", cMessage, cInnerException, cStackTrace, cConexao));

                retorno.gravarlog = true;
                retorno.tipolog = enuTipoLog.Error;
                retorno.mensagem = string.Format("Message: {0}," + Environment.NewLine + " InnerException: {1}," + Environment.NewLine + " StackTrace: {2}",
                                                                cMessage,
                                                                cInnerException,
                                                                cStackTrace
                                                               );
                retorno.rotina = this.ToString() + ".AverbarDocumento";
            }
            finally
            {
                // The proxy is disposed on every path, whether the call succeeded or threw.
                averbacao.Dispose();
            }

            return retorno;
        }

        /// <summary>
        /// Masks the value of any password or pwd key, in any case and with optional spaces around
        /// '='. For example, "Server=x;Pwd = abc;" becomes "Server=x;Pwd=***;". The key keeps its
        /// original spelling, the value is cut at ';' or a quote, and null input returns null.
        /// </summary>
        private static string OcultarSenha(string conexao)
        {
            if (conexao == null)
                return null;
            return System.Text.RegularExpressions.Regex.Replace(conexao, @"(password|pwd)\s*=\s*[^;""']*", "$1=***", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }


        /// <summary>
        /// Result handed from AverbarDocumento to its caller: whether to log, the log level, the
        /// message text and the routine name.
        /// </summary>
        public class retornoaverbardocumento
        {
            public bool gravarlog { get; set; }
            public Maintenance.Enums.enuTipoLog tipolog { get; set; }
            public string mensagem { get; set; }
            public string rotina { get; set; }
        }

    }
}

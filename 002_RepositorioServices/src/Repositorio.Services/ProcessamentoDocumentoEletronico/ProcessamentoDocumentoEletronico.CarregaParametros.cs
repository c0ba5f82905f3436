/*
 * Runs the service's background loops and loads the parameters they depend on. CarregaParametros
 * creates a log bound to the transaction, loads or periodically reloads the shared
 * ParametroSistema, records the service's last execution and makes the web service base URLs end
 * with a slash. ProcessarTrocaNumero and ThreadDownloadXML repeat their work while bNonStop is
 * true, sleeping between passes for an interval computed by BuscaTempoPadrao. RemoveThreadLista
 * prunes the shared ControleExecucaoThread list and, once bNonStop is false, also stops the
 * threads still alive. Failures are written to the log or the Windows event log instead of being
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Diagnostics;
using System.Configuration;
using System.Threading;
using System.Web.Services.Description;


using Repositorio.DAL.Contexto;
using Repositorio.DAL.Repositorios;

using Repositorio.Entidades.Repositorios;


using Repositorio.DAL.Funcoes;
using Repositorio.DAL.Repositorios.Base;


using Repositorio.Services.Maintenance;
using static Repositorio.Services.Maintenance.Enums;

using Repositorio.Util;

namespace Repositorio.Services.ProcessamentoDocumentoEletronico
{
    public partial class ProcessamentoDocumentoEletronico
    {
        public void RemoveThreadLista(LogIncluir plog)
        {
            try
            {
                // Enumerates a snapshot made by ToList so entries can be removed from
                // ControleExecucaoThread inside the loop without breaking enumeration.
                foreach (ControleEmissao obj in ControleExecucaoThread.ToList())
                {
                    if (!obj.thrd.IsAlive)
                    {
                        if (plog != null)
                        {
                            plog.GravarLog(enuTipoLog.Debug, "ControleExecucaoThread", obj.processo, obj.controle, null, null, null, null, null, null, null, null, "REMOVIDO");
                        }

                        ControleExecucaoThread.Remove(obj);
                    }
                    else
                    {
                        // While stopping, a thread blocked in sleep, wait or join is aborted, and
                        // any other live thread is joined, which blocks this call until it
                        // finishes; either way its entry is removed.
                        if (bNonStop == false)
                        {
                            if (obj.thrd.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                                obj.thrd.Abort();
                            else
                                obj.thrd.Join();

                            ControleExecucaoThread.Remove(obj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole sweep, so entries after the failing one stay in the
                // list until the next call.
                if(plog != null)
                {
                    plog.GravarLog(enuTipoLog.Error, "ControleExecucaoThread", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog, EventoWindowsFonte);
                }
            }
        }

        public void ProcessarTrocaNumero(ZaldeTor pParametroSistema)
        {
            // TipoIntervalo 1 selects minutes in BuscaTempoPadrao, so passes are spaced one minute
            // apart.
            int TipoIntervalo = 1;
            int TempoIntervaloMinuto = 1;
            while (bNonStop == true)
            {
                try
                {
                    ExecutarProcedimentoTrocaNro();
                }
                catch (Exception ex)
                {
                    string Message = (ex.Message == null) ? "" : ex.Message.ToString();
                    string InnerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                    string StackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();
                    string Conexao = ConfigurationManager.ConnectionStrings["ConnDB"].ConnectionString;

                    // The exception is recorded and the loop goes on with the next pass.
                    EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
                }
                // Checking bNonStop again means a stop requested during the pass does not also
                // wait out a full interval.
                if (bNonStop == true)
                    Thread.Sleep(BuscaTempoPadrao(TempoIntervaloMinuto, TipoIntervalo));
            }
        }

        public LogIncluir CarregaParametros(Transacao pTransacao)
        {
            LogIncluir plog = null;
            try
            {
                plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                pTransacao.SetProcedureLog(plog.GravaLog);

                // The first call creates the parameters. Later calls reload them only after
                // TempoPadraoParametrosRecarregar minutes; with 10, a load at 08:00 is kept at
                // 08:09 and reloaded at 08:10.
                if (ParametroSistema == null)
                {
                    ParametroSistema = new ZaldeTor(EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                    dtHoraCarregamentoParametro = DateTime.Now;
                }
                else
                {
                    CultureInfo culture = new CultureInfo("pt-BR");
                    if ((DateTime.Now - dtHoraCarregamentoParametro) >= new TimeSpan(0, ParametroSistema.TempoPadraoParametrosRecarregar, 0))
                    {
                        ParametroSistema.CarregarParametros(pTransacao.getContext());
                        dtHoraCarregamentoParametro = DateTime.Now;
                    }
                }

                fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao fnc_gerenciamentoservico_atualizarultimaexecucao = new fnc_gerenciamentoservico_atualizarultimaexecucaoFuncao(pTransacao.getContext());
                // Marks this service's code as executed now, on every call.
                fnc_gerenciamentoservico_atualizarultimaexecucao.Executar((Int32)ParametroSistema.CodigoServico);

                cUrlWebService = ParametroSistema.EDIWS_RaizUrl;
                if (cUrlWebService.Substring(cUrlWebService.Length - 1, 1) != "/")
                    cUrlWebService = cUrlWebService + "/";
                
                using (aboutjetclassRepositorio _aboutjetclass = new aboutjetclassRepositorio(pTransacao.getContext()))
                {
                    // Only the first row is read. With no rows, cUrlWebServiceSolreZo keeps
                    // whatever value it had before.
                    aboutjetclass aux = _aboutjetclass.GetAll().FirstOrDefault();
                    if (aux != null)
                        cUrlWebServiceSolreZo = aux.urlwsimpressao;
                }

                // This URL may be empty, so the slash check is guarded to keep Substring from
                // throwing.
                if (string.IsNullOrEmpty(cUrlWebServiceSolreZo) == false)
                {
                    if (cUrlWebServiceSolreZo.Substring(cUrlWebServiceSolreZo.Length - 1, 1) != "/")
                        cUrlWebServiceSolreZo = cUrlWebServiceSolreZo + "/";
                }

            }
            catch (Exception ex)
            {
                plog.GravarLog(enuTipoLog.Error, this.ToString() + ".ExecutarProcedimento_ErroCarregarParametros", ex, true, EventoWindowsLog, EventoWindowsFonte);
            }

            // Returned even after a logged failure, so callers can keep logging through the same
            // transaction.
            return plog;
        }

        /// <summary>
        /// Interval type 1 means minutes and any other value means seconds: (5, 1) gives five
        /// minutes, (5, 2) five seconds. If the TimeSpan constructor throws, a zero TimeSpan is
        /// returned, and the caller's sleep then ends at once.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int pTempoMinuto, int pTipoIntervalo)
        {
            TimeSpan result = new TimeSpan();
            try
            {                
                if (pTipoIntervalo == 1)
                {
                    result = new TimeSpan(0, pTempoMinuto, 0);
                }
                else
                {
                    result = new TimeSpan(0, 0, pTempoMinuto);
                }
            }
            catch (Exception ex)
            {
                string Message = (ex.Message == null) ? "" : ex.Message.ToString();
                string InnerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                string StackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);
            }

            return result;
        }
        /// <summary>
        /// Minutes-only variant with the same zero-interval fallback on failure.
        /// </summary>
        private TimeSpan BuscaTempoPadrao(int TempoMinuto)
        {
            TimeSpan result = new TimeSpan();
            try
            {
                result = new TimeSpan(0, TempoMinuto, 0);
            }
            catch (Exception ex)
            {
                string Message = (ex.Message == null) ? "" : ex.Message.ToString();
                string InnerException = (ex.InnerException == null) ? "" : ex.InnerException.ToString();
                string StackTrace = (ex.StackTrace == null) ? "" : ex.StackTrace.ToString();

                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, String.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", Message, InnerException, StackTrace), EventLogEntryType.Error);
            }

            return result;
        }

        private void ThreadDownloadXML()
        {
            try
            {
                while (bNonStop == true)
                {
                    // Each pass opens its own transaction and log, and they are disposed before
                    // the sleep.
                    using (Transacao pTransacao = new Transacao())
                    {
                        LogIncluir plog = new LogIncluir(enuCodigoServico.ZaldeTor, EventoWindowsLog, EventoWindowsFonte, pTransacao.getContext());
                        pTransacao.SetProcedureLog(plog.GravaLog);
                        ExecutarDownloadXML(pTransacao, plog);
                    }

                    // The flag is checked after the pass, so one download always runs. When the
                    // flag is false the thread stops after that single pass.
                    if (!ParametroSistema.DownloadXMLChaveAcesso)
                        break;

                    if (bNonStop == true)
                        Thread.Sleep(BuscaTempoPadrao(ParametroSistema.TempoPadraoDownloadXML));
                }

            }


            catch (Exception ex)
            {
                // Any exception ends the thread for good. It is only recorded here and not
                // restarted.
                EventoWindows.GravarEvento(EventoWindowsLog, EventoWindowsFonte, null, EventLogEntryType.Error, ex);
            }
        }
    }
}

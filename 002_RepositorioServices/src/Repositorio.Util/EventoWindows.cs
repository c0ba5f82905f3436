using System;
using System.Diagnostics;

namespace Repositorio.Util
{
    /// <summary>
    /// Gravação no log de eventos do Windows (no Mono, conforme MONO_EVENTLOG_TYPE).
    /// </summary>
    public static class EventoWindows
    {
        /// <summary>
        /// Grava um evento na fonte pEventoWindowsFonte do log pEventoWindowsLog, criando a fonte quando não existir.
        /// </summary>
        /// <param name="pMensagem">Mensagem do evento; com pException, os dados da exceção são acrescentados.</param>
        public static void GravarEvento(string pEventoWindowsLog, string pEventoWindowsFonte, string pMensagem, EventLogEntryType pTipo = EventLogEntryType.Error, Exception pException = null)
        {
            try
            {
                if (pException != null)
                {
                    pMensagem = (string.IsNullOrEmpty(pMensagem) ? "" : pMensagem + Environment.NewLine)
                        + string.Format("Message: {0};\r\n InnerException: {1};\r\n StackTrace: {2}", pException.Message, pException.InnerException, pException.StackTrace);
                }

                if (!EventLog.SourceExists(pEventoWindowsFonte))
                {
                    EventLog.CreateEventSource(pEventoWindowsFonte, pEventoWindowsLog);
                }
                EventLog.WriteEntry(pEventoWindowsFonte, pMensagem, pTipo);
            }
            catch
            {
                // O log de eventos não pode interromper a rotina que o chamou.
            }
        }
    }
}

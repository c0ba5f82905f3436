using System;
using System.ServiceProcess;
using System.Threading;

namespace Repositorio.Services.WindowsService
{
    /// <summary>
    /// Base dos serviços: um timer executa a rotina do serviço e agenda a próxima execução
    /// para o intervalo (em minutos) que a rotina devolve, lido da sua classe de parâmetros.
    /// </summary>
    public abstract class ServicoBase : ServiceBase
    {
        private Timer tmrProcessamento;
        private bool bExecutando;

        protected ServicoBase(string pNomeServico)
        {
            ServiceName = pNomeServico;
        }

        /// <summary>
        /// Executa um turno da rotina e devolve o intervalo, em minutos, até o próximo.
        /// </summary>
        protected abstract int Executar();

        protected override void OnStart(string[] args)
        {
            // Due time 0 runs the first turn at once; period Infinite makes the timer fire only
            // once, and each turn schedules the next itself.
            tmrProcessamento = new Timer(Processar, null, 0, Timeout.Infinite);
        }

        /// <summary>
        /// Para o timer; as threads das rotinas só param com o processo, que termina, como quando o gerenciador de serviços
        /// do Windows encerra o serviço, logo depois que o mono-service o dá por parado (e apaga o arquivo de trava).
        /// </summary>
        protected override void OnStop()
        {
            tmrProcessamento.Dispose();
            // Exit runs on a background thread two seconds later, so OnStop can return first and
            // the service is reported as stopped.
            new Thread(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(2));
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
        }

        private void Processar(object pEstado)
        {
            // A callback that arrives while a turn is still running is dropped.
            if (bExecutando)
            {
                return;
            }
            bExecutando = true;
            // One minute is the interval when Executar throws; Math.Max also turns a zero or
            // negative return into one minute.
            int intervalo = 1;
            try
            {
                intervalo = Math.Max(1, Executar());
            }
            catch (Exception)
            {
                // a rotina é executada de novo no próximo intervalo
            }
            finally
            {
                bExecutando = false;
                // Rescheduling in finally keeps the loop alive after failures, and the timer again
                // fires only once.
                tmrProcessamento.Change(TimeSpan.FromMinutes(intervalo), Timeout.InfiniteTimeSpan);
            }
        }
    }
}

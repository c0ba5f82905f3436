using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel.Web;
using System.Threading;

namespace SolreZo.Host
{
    /// <summary>
    /// Abre um WebServiceHost para cada serviço da API (classes de SolreZo que derivam de Startup),
    /// em urlBase + Nome + ".svc", até o processo receber Ctrl+C ou SIGTERM.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string urlBase = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["urlBase"];
            var hosts = new List<WebServiceHost>();

            foreach (var servico in typeof(Startup).Assembly.GetTypes().Where(x => x.IsSubclassOf(typeof(Startup))).OrderBy(x => x.Name))
            {
                var host = new WebServiceHost(servico, new Uri(urlBase + servico.Name + ".svc"));
                host.Description.Behaviors.Add(new OperacaoAssincrona());
                host.Open();
                hosts.Add(host);
                Console.WriteLine(urlBase + servico.Name + ".svc");
            }

            var fim = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; fim.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => fim.Set();
            fim.WaitOne();
            hosts.ForEach(x => x.Close());
        }
    }
}

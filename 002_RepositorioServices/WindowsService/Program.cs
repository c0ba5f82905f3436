using System;
using System.Linq;
using System.ServiceProcess;

namespace Repositorio.Services.WindowsService
{
    public static class Program
    {
        /// <summary>
        /// Serviços deste executável (as classes que derivam de ServicoBase); mono-service -n:&lt;ServiceName&gt; escolhe qual iniciar.
        /// </summary>
        public static void Main()
        {
            ServiceBase.Run(typeof(Program).Assembly.GetTypes()
                .Where(x => x.IsSubclassOf(typeof(ServicoBase)) && !x.IsAbstract)
                .Select(x => (ServiceBase)Activator.CreateInstance(x))
                .ToArray());
        }
    }
}

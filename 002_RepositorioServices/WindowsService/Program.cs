using System.ServiceProcess;

namespace Repositorio.Services.WindowsService
{
    public static class Program
    {
        /// <summary>
        /// Serviços deste executável; mono-service -n:&lt;ServiceName&gt; escolhe qual iniciar.
        /// </summary>
        public static void Main()
        {
            ServiceBase.Run(new ServiceBase[]
            {
                new CleanService()
            });
        }
    }
}

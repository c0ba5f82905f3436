// Substitutos dos servidores de fora: um HttpListener que entrega cada caminho à classe do serviço.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Substitutos
{
    /// <summary>
    /// Um serviço substituto: responde a uma requisição HTTP.
    /// </summary>
    public interface IServico
    {
        /// <summary>
        /// Caminhos (Url.AbsolutePath) que o serviço atende; um caminho terminado em / atende também os que começam por ele.
        /// </summary>
        string[] Caminhos { get; }

        void Responder(HttpListenerContext pContexto);
    }

    public static class Program
    {
        /// <summary>
        /// Serviços pelo caminho em que respondem.
        /// </summary>
        public static readonly Dictionary<string, IServico> Servicos = typeof(Program).Assembly.GetTypes()
            .Where(x => typeof(IServico).IsAssignableFrom(x) && x.IsClass && !x.IsAbstract)
            .Select(x => (IServico)Activator.CreateInstance(x))
            .SelectMany(x => x.Caminhos.Select(c => new KeyValuePair<string, IServico>(c, x)))
            .ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase);

        /// <param name="args">Endereço em que escutar (padrão http://127.0.0.1:8091/).</param>
        public static void Main(string[] args)
        {
            var servidor = Iniciar(args.Length > 0 ? args[0] : "http://127.0.0.1:8091/");
            Console.WriteLine("Substitutos em " + string.Join(", ", servidor.Prefixes));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Começa a atender em pEndereco, numa thread de fundo.
        /// </summary>
        public static HttpListener Iniciar(string pEndereco)
        {
            var servidor = new HttpListener();
            servidor.Prefixes.Add(pEndereco);
            servidor.Start();
            new Thread(() =>
            {
                while (servidor.IsListening)
                {
                    HttpListenerContext contexto;
                    try
                    {
                        contexto = servidor.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(x => Atender(contexto));
                }
            }) { IsBackground = true }.Start();
            return servidor;
        }

        private static void Atender(HttpListenerContext pContexto)
        {
            try
            {
                IServico servico;
                string caminho = pContexto.Request.Url.AbsolutePath;
                if (Servicos.TryGetValue(caminho, out servico)
                    || (servico = Servicos.Where(x => x.Key.EndsWith("/") && caminho.StartsWith(x.Key, StringComparison.OrdinalIgnoreCase))
                        .OrderByDescending(x => x.Key.Length).Select(x => x.Value).FirstOrDefault()) != null)
                {
                    servico.Responder(pContexto);
                }
                else
                {
                    Escrever(pContexto, 404, "text/plain", "Serviço não encontrado: " + pContexto.Request.Url.AbsolutePath);
                }
            }
            catch (Exception ex)
            {
                Escrever(pContexto, 500, "text/plain", ex.ToString());
            }
        }

        public static void Escrever(HttpListenerContext pContexto, int pStatus, string pTipo, string pConteudo)
        {
            var bytes = Encoding.UTF8.GetBytes(pConteudo);
            pContexto.Response.StatusCode = pStatus;
            pContexto.Response.ContentType = pTipo + "; charset=utf-8";
            pContexto.Response.ContentLength64 = bytes.Length;
            pContexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            pContexto.Response.Close();
        }
    }
}

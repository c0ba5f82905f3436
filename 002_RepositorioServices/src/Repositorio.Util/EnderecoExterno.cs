using System;
using System.Configuration;

namespace Repositorio.Util
{
    /// <summary>
    /// Endereço de um serviço de fora escrito no código. Com a configuração "Substitutos" (appSettings), a chamada vai
    /// ao servidor dos substitutos, no caminho formado pelo host e caminho originais:
    /// https://viacep.com.br/ws/... passa a {Substitutos}/viacep.com.br/ws/...
    /// </summary>
    public static class EnderecoExterno
    {
        public static string Url(string pUrl)
        {
            string substitutos = ConfigurationManager.AppSettings["Substitutos"];
            if (string.IsNullOrEmpty(substitutos))
            {
                return pUrl;
            }
            var endereco = new Uri(pUrl);
            return endereco.IsLoopback ? pUrl : substitutos.TrimEnd('/') + "/" + endereco.Host + endereco.PathAndQuery;
        }
    }
}

/*
 * Reply shapes for a trip send. Errors can arrive in several fields, and success data sits in a
 * nested Body.
 */
using System.Collections.Generic;

namespace Repositorio.Entidades.SolreZo.Exportacao.EnvioViagem.Plataforma
{
    public class RetEnvioViagem
    {
        public RetEnvioViagemBody body { get; set; }
    }

    public class RetEnvioViagemBody
    {
        /// <summary>
        /// Error details can appear in errormsg, erro, error, stepError or the erros list, so
        /// callers must check each of them.
        /// </summary>
        public ErrorMsg errormsg { get; set; }
        public string erro { get; set; }
        public string stepError { get; set; }
        public string error { get; set; }
        public List<Retorno> retorno { get; set; }
        public List<string> erros { get; set; }
        /// <summary>
        /// This Body, inside body, holds the upload route reply with its protocol and status.
        /// </summary>
        public RetEnvioViagemResposta Body { get; set; }
    }

    public class ErrorMsg
    {
        public string msg { get; set; }
        public string reason { get; set; }
    }

    public class RetEnvioViagemResposta
    {
        public UploadRouteResponse uploadrouteresponse { get; set; }
    }

    public class UploadRouteResponse
    {
        public string protocolo { get; set; }
        public string status { get; set; }
    }
}

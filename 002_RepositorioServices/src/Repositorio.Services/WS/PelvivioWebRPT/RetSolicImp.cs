using System.Collections.Generic;

namespace Repositorio.Services.WS.PelvivioWebRPT
{
    public class RetSolicImp
    {
        public string situacaoProcessamento { get; set; }
        public static string SituacaoProcessamento { get; set; }
        public List<object> retImpList { get; set; }
        public object mensagemRespota { get; set; }
    }
}

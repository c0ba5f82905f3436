using System.Collections.Generic;

namespace Repositorio.Services.WS.AvaWebRPT
{
    public class RetSolicImp
    {
        public object situacaoProcessamento { get; set; }
        public string mensagemRespota { get; set; }
        public List<object> retImpList { get; set; }
    }
}

using System;

namespace Repositorio.Entidades.SolreZo.Rastreadora
{
    public class SasIntegraWSService
    {
        public string Url { get; set; }
        public System.Net.WebProxy Proxy { get; set; }

        public global::Services.WS.Sascar.macroTd50Tmcd[] obterMacroTd50Tmcd(object pUsuario, object pSenha, tipoTeclado pTpTeclado, bool p4)
        {
            throw new NotImplementedException();
        }

        public string atualizarSenha(string pUsuarioWS, string pSenhaWS, string pNovaSenha)
        {
            throw new NotImplementedException();
        }
    }
}

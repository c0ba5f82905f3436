using System;

namespace Repositorio.Util.Excecao
{
    /// <summary>
    /// Recusa devolvida por uma função de integração do EvneRa (fnc_evnera_*), com a mensagem da função.
    /// </summary>
    public class ProcessaFncIntegracaoEvneRaException : Exception
    {
        public ProcessaFncIntegracaoEvneRaException(string pMensagem)
            : base(pMensagem)
        {
        }
    }
}

using System;

namespace Repositorio.Util.Excecao
{
    /// <summary>
    /// Erro na carga de um arquivo EDI pelo seu leiaute (importação genérica).
    /// </summary>
    public class CarregaDadosException : Exception
    {
        public CarregaDadosException(string pMensagem)
            : base(pMensagem)
        {
        }

        public CarregaDadosException(string pMensagem, Exception pExcecao)
            : base(pMensagem, pExcecao)
        {
        }
    }
}

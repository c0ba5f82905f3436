namespace Repositorio.Util.Excecao
{
    public class ProcessaFncIntegracaoEvneRaException
    {
        public ProcessaFncIntegracaoEvneRaException()
        {
        }

        public ProcessaFncIntegracaoEvneRaException(object pMensagem)
        {
        }

        public string Message { get; set; }
    }
}

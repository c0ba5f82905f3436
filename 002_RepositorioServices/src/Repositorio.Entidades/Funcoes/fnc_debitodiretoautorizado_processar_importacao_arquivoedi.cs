/*
 * Outcome holder: an error flag with a message describing it.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_debitodiretoautorizado_processar_importacao_arquivoedi
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

/*
 * Outcome holder with only an error flag and a message.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_ocorrencia_processar_integracaofusion
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

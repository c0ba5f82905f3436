/*
 * Carries an error flag, a message and exception context text, with no logic of its own.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_exportacaoarquivo_processar_retornows
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
    }
}

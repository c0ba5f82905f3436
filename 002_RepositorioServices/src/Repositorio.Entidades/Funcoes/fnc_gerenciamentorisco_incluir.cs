/*
 * Error flag, message and exception context text, with no logic of its own.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerenciamentorisco_incluir
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
    }
}

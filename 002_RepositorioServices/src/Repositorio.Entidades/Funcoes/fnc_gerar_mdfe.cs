/*
 * Error flag, message and exception context text, with no logic of its own.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_gerar_mdfe
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string exceptioncontext { get; set; }
    }
}

/*
 * Error flag, message and a pending-document flag.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_integracaomercadolivre_processar
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public bool docpendente { get; set; }
    }
}

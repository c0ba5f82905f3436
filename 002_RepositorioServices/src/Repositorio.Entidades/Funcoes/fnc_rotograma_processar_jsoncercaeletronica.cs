/*
 * Error flag and message, with a web-service address and route text as strings.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_rotograma_processar_jsoncercaeletronica
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string enderecows { get; set; }
        public string percursotrajeto { get; set; }
    }
}

/*
 * Error flag and message, with a web-service address and a documents string.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_rotograma_processar_otimizacaoentregas
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string enderecows { get; set; }
        public string documentos { get; set; }
    }
}

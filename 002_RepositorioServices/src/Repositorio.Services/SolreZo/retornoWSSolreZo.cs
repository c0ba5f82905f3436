/*
 * Service reply holding an error flag and a message text.
 */
namespace Repositorio.Services.SolreZo
{
    public class retornoWSSolreZo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

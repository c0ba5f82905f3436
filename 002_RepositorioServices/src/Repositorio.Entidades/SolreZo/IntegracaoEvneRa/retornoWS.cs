/*
 * Minimal service result: an error flag and a message text.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa
{
    public class retornoWS
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

/*
 * Result of sending a tire: an error flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class retEnviarPneu
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

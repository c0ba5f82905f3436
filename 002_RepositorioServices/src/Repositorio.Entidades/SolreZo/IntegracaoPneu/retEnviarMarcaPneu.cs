/*
 * Result of sending a tire brand: an error flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class retEnviarMarcaPneu
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

/*
 * Result of sending a tire model: an error flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoPneu
{
    public class retEnviarModeloPneu
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}

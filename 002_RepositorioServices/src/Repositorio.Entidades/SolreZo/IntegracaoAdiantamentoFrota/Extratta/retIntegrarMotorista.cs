/*
 * Reply to a driver registration, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarMotorista
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

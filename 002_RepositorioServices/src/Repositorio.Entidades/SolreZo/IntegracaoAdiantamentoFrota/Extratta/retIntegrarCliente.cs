/*
 * Reply to a client registration, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarCliente
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

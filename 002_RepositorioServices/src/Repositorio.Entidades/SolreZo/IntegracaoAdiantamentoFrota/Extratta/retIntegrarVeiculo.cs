/*
 * Reply to a vehicle registration, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarVeiculo
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

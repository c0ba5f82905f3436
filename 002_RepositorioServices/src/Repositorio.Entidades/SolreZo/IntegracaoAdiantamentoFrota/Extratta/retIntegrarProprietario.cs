/*
 * Reply to an owner registration, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarProprietario
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

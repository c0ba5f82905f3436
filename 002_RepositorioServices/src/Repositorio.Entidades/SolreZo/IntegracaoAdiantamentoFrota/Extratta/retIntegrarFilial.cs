/*
 * Reply to a branch registration, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarFilial
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

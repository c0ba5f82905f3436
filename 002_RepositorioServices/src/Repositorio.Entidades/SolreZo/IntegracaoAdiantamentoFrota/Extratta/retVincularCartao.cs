/*
 * Reply to a card link request, giving only a success flag and a message.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retVincularCartao
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
    }
}

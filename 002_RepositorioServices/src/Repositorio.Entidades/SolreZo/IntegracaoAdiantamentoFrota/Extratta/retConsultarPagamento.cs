/*
 * Reply to a payment query: a success flag, a message, and an objeto holding the status, which is
 * null when absent.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retConsultarPagamento
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
        public objConsultarPagamento objeto { get; set; }
    }
}

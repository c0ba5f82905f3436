/*
 * Payload of a payment query reply, carrying only an integer status.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class objConsultarPagamento
    {
        public int status { get; set; }
    }
}

/*
 * Reply to a trip registration; besides success and message, objeto carries the trip's ids.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retIntegrarViagem
    {
        public bool sucesso { get; set; }
        public string mensagem { get; set; }
        public objIntegrarViagem objeto { get; set; }
    }
}

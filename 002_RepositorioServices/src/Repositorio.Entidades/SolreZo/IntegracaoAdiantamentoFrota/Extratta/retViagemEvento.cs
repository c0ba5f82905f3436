/*
 * One returned trip event: its nullable id and a token string.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class retViagemEvento
    {
        public long? idViagemEvento { get; set; }
        public string token { get; set; }
    }
}

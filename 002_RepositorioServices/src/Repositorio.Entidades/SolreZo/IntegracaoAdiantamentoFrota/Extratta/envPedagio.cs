/*
 * Toll block of an Extratta trip, holding only a numeric supplier code.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAdiantamentoFrota.Extratta
{
    public class envPedagio
    {
        public int fornecedor { get; set; }
    }
}

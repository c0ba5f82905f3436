/*
 * One vehicle entry: its plate and the carrier's CNPJ, both as strings.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoEvneRa.Veiculo
{
    public class TagVeiculo
    {
        public string placaVeiculo { get; set; }
        public string cnpjTransportadora { get; set; }
    }
}

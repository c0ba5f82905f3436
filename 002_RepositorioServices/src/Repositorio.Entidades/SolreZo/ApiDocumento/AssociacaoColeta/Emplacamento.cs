/*
 * Plate registration place as cidade, pais and uf strings, nested in RetornoVeiculo.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class Emplacamento
    {
        public string cidade { get; set; }
        public string pais { get; set; }
        public string uf { get; set; }
    }
}

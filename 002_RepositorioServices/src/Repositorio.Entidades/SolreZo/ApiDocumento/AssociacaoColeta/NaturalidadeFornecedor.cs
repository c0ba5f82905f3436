/*
 * Holds pais, uf and cidade strings, nested as PessoaFisicaFornecedor.naturalidade.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class NaturalidadeFornecedor
    {
        public string pais { get; set; }
        public string uf { get; set; }
        public string cidade { get; set; }
    }
}

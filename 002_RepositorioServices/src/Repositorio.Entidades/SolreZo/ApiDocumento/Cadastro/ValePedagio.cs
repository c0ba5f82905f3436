/*
 * Three string fields nested as RetornoVeiculo.valepedagio, separate from the Repositorios
 * valepedagio entity.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro
{
    public class ValePedagio
    {
        public string cnpjcpfadministradora { get; set; }
        public string formapagamento { get; set; }
        public string tipofavorecido { get; set; }
    }
}

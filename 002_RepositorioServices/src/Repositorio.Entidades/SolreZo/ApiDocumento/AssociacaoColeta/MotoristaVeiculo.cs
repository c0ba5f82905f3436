/*
 * A motorista linked to a RetornoVeiculo, with a bool active flag and a string padrao.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class MotoristaVeiculo
    {
        public string cnpjcpfmotorista { get; set; }
        public bool ativoinativo { get; set; }
        public string padrao { get; set; }
    }
}

/*
 * Reply to a received vehicle registration: error flag and message, the vehicle returned, the
 * action taken and the plate.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento
{
    public class RetornoReceberCadastroVeiculo
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta.RetornoVeiculo veiculo { get; set; }
        public string acao { get; set; }
        public string placa { get; set; }
    }
}

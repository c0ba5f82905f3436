/*
 * Envelope pairing acao and placa with the RetornoVeiculo payload; acao is a string here but an
 * int in JsonAssociacaoColeta.
 */
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro
{
    public class Veiculo
    {
        public string acao { get; set; }
        public string placa { get; set; }
        public RetornoVeiculo veiculo { get; set; }
    }
}

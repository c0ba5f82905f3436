/*
 * Envelope pairing a string acao and cnpjcpf with the RetornoMotorista payload.
 */
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro
{
    public class Motorista
    {
        public string acao { get; set; }
        public string cnpjcpf { get; set; }
        public RetornoMotorista motorista { get; set; }
    }
}

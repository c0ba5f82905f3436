/*
 * Envelope pairing a string acao and cnpjcpf with the RetornoFornecedor payload.
 */
using Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta;

namespace Repositorio.Entidades.SolreZo.ApiDocumento.Cadastro
{
    public class Fornecedor
    {
        public string acao { get; set; }
        public string cnpjcpf { get; set; }
        public RetornoFornecedor fornecedor { get; set; }
    }
}

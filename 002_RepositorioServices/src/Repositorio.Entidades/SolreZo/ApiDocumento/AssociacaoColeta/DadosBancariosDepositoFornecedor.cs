/*
 * Bank deposit details for a fornecedor, all as strings, so agencia and conta keep any leading
 * zeros.
 */
namespace Repositorio.Entidades.SolreZo.ApiDocumento.AssociacaoColeta
{
    public class DadosBancariosDepositoFornecedor
    {
        public string banco { get; set; }
        public string agencia { get; set; }
        public string conta { get; set; }
        public string cnpjcpffavorecido { get; set; }
        public string tipocontabancaria { get; set; }
        public string favorecido { get; set; }
    }
}

/*
 * Query for importing fuel transactions: customer and card type codes, a transaction date range as
 * text, and consideration, order and validation options.
 */
namespace Repositorio.Entidades.SolreZo.IntegracaoAbastecimento.TicketLog
{
    public class EnvImportarAbastecimento
    {
        public int codigoCliente { get; set; }
        public int codigoTipoCartao { get; set; }
        public string dataTransacaoInicial { get; set; }
        public string dataTransacaoFinal { get; set; }
        public string considerarTransacao { get; set; }
        public string ordem { get; set; }
        public string validacao { get; set; }
    }
}

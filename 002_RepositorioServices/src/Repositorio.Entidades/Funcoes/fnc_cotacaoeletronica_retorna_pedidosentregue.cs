/*
 * One delivered order from an electronic quotation: grupo, empresa, proposal id and order code. It
 * also holds the filial, unidade, differentiator and number of the purchase order; every numeric
 * field is nullable.
 */
namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cotacaoeletronica_retorna_pedidosentregue
    {
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public int? idPropostaCotacaoEletronica { get; set; }
        public string codigoPedido { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public int? diferenciadorNumeroOrdemCompra { get; set; }
        public long? numeroOrdemCompra { get; set; }
    }
}

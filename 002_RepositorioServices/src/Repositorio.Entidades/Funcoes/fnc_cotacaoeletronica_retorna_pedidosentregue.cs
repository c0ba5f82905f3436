namespace Repositorio.Entidades.Funcoes
{
    public class fnc_cotacaoeletronica_retorna_pedidosentregue
    {
        public int? grupo { get; set; }
        public int? empresa { get; set; }
        public long? idPropostaCotacaoEletronica { get; set; }
        public long codigoPedido { get; set; }
        public int? filial { get; set; }
        public int? unidade { get; set; }
        public object diferenciadorNumeroOrdemCompra { get; set; }
        public object numeroOrdemCompra { get; set; }
    }
}

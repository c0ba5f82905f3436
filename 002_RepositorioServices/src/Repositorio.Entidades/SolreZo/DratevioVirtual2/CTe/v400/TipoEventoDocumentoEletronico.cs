namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.CTe.v400
{
    public class TipoEventoDocumentoEletronico
    {
        public static TipoEventoDocumentoEletronico PrestacaoServicoDesacordo { get; set; }
        public static TipoEventoDocumentoEletronico ComprovanteEntrega { get; set; }
        public static TipoEventoDocumentoEletronico CancelamentoComprovanteEntrega { get; set; }
        public static TipoEventoDocumentoEletronico CancelarEvento { get; set; }
        public static TipoEventoDocumentoEletronico CartaCorrecao { get; set; }
    }
}

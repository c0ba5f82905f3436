namespace Repositorio.Entidades.SolreZo.DratevioVirtual2.Enums
{
    /// <summary>
    /// Tipo de evento do CT-e, pelo código do evento na SEFAZ (tpEvento), como gravado em
    /// documentoeletronicoeventoregistrado.documentoeletronicoevento.
    /// </summary>
    public enum TipoEventoDocumentoEletronico
    {
        CartaCorrecao = 110110,
        CancelarEvento = 110111,
        ComprovanteEntrega = 110180,
        CancelamentoComprovanteEntrega = 110181,
        PrestacaoServicoDesacordo = 610110
    }
}

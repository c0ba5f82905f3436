namespace Repositorio.Services.WS.PelvivioWebRPT
{
    /// <summary>
    /// Situação do lote de exportação EDI (loteexportacaoedi.situacao).
    /// </summary>
    public enum LoteExportacaoEdiSituacao : short
    {
        Aberto = 1
    }
}

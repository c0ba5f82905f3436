namespace Repositorio.Entidades
{
    /// <summary>
    /// Origem do lote de exportação EDI (1 = manual, 2 = automática).
    /// </summary>
    public enum enumExportacaoDocumentoForma
    {
        /// <summary>
        /// Only 2 is named. Manual, which is 1, has no member.
        /// </summary>
        Automatico = 2
    }
}

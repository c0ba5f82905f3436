namespace Repositorio.Services.Maintenance.Queue
{
    /// <summary>
    /// Tipo de documento da pré-exportação (preexportacaoarquivo.tipodocumento): 7 = fatura.
    /// </summary>
    public enum enuTipoDocumento
    {
        /// <summary>
        /// Must stay 7 to match the invoice code in preexportacaoarquivo.tipodocumento.
        /// </summary>
        Fatura = 7
    }
}

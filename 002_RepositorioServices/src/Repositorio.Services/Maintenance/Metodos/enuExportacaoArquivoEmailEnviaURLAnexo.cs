namespace Repositorio.Services.Maintenance.Metodos
{
    /// <summary>
    /// Envio dos arquivos do e-mail de exportação (exportacaoarquivo.emailenviaurlanexo): 1 = URL no texto, 2 = anexados.
    /// </summary>
    public enum enuExportacaoArquivoEmailEnviaURLAnexo
    {
        /// <summary>
        /// Must stay 2: the value is compared against the stored
        /// exportacaoarquivo.emailenviaurlanexo column.
        /// </summary>
        ArquivosAnexadosParametrosEnvio = 2
    }
}

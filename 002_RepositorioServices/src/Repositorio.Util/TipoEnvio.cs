namespace Repositorio.Util
{
    /// <summary>
    /// Tipo de envio da exportação de arquivo (exportacaoarquivo.tipoenvio).
    /// </summary>
    public enum TipoEnvio
    {
        Email = 1,
        Copiar = 2,
        FTP = 3,
        SFTP = 4,
        WebService = 5
    }
}

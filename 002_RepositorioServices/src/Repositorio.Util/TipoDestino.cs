namespace Repositorio.Util
{
    /// <summary>
    /// Destino da exportação de documento, nos códigos de exportacaoarquivo.tipoenvio.
    /// </summary>
    public enum TipoDestino
    {
        Email = 1,
        DiretorioRede = 2,
        FTP = 3,
        SFTP = 4,
        WebService = 5
    }
}

namespace Repositorio.Util
{
    public enum TipoEnvio
    {
        Email = 0,
        Copiar = 1,
        FTP = 2,
        SFTP = 3,
        WebService = 4
    }
}

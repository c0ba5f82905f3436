namespace Repositorio.Util
{
    public enum TipoDestino
    {
        Email = 0,
        DiretorioRede = 1,
        FTP = 2,
        SFTP = 3,
        WebService = 4
    }
}

namespace Repositorio.Util
{
    public enum enuTipoProcessamentoIntegracao
    {
        Email = 0,
        Diretorio = 1,
        FTP = 2,
        FTPS = 3
    }
}

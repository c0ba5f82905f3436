namespace Repositorio.Util
{
    public enum TipoExportacaoDocumento
    {
        Arquivo = 0
    }
}

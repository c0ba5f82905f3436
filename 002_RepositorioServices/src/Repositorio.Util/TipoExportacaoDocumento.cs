namespace Repositorio.Util
{
    /// <summary>
    /// Tipo da exportação de documento cujo resultado é um link (2 = Latromi).
    /// </summary>
    public enum TipoExportacaoDocumento
    {
        Arquivo = 2
    }
}

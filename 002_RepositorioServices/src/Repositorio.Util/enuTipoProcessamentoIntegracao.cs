namespace Repositorio.Util
{
    /// <summary>
    /// Destino da pré-exportação (preexportacaoarquivo.tipoenvio), nos códigos de exportacaoarquivo.tipoenvio.
    /// </summary>
    public enum enuTipoProcessamentoIntegracao
    {
        Email = 1,
        Diretorio = 2,
        FTP = 3,
        FTPS = 6
    }
}

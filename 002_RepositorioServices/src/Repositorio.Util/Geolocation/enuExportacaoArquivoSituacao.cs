namespace Repositorio.Util.Geolocation
{
    /// <summary>
    /// Situação do registro de exportação de arquivo (exportacaoarquivo.situacao), como a exportação por FTP a grava.
    /// </summary>
    public enum enuExportacaoArquivoSituacao
    {
        Concluido = 2,
        VerificarLog = 4
    }
}

namespace Repositorio.Entidades.Repositorios.Enums
{
    /// <summary>
    /// Situação do registro de exportação de arquivo (exportacaoarquivo.situacao).
    /// </summary>
    public enum enuExportacaoArquivoSituacao
    {
        Enviado = 2,
        Erro = 3
    }
}

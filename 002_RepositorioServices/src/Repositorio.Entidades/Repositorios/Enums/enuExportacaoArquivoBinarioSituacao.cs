namespace Repositorio.Entidades.Repositorios.Enums
{
    /// <summary>
    /// Situação do arquivo de uma exportação com erro (exportacaoarquivo_arquivobinario.situacao).
    /// </summary>
    public enum enuExportacaoArquivoBinarioSituacao
    {
        Erro = 3,
        ErroTentativa = 4
    }
}

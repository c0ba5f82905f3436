namespace Repositorio.Entidades
{
    /// <summary>
    /// Situação do arquivo de uma programação do EDI automático (ediautomatico_log.situacaoarquivo): a programação nasce
    /// com 1, a situação em que o arquivo é gerado, e passa a 2 ao ser processada.
    /// </summary>
    public enum enuSituacaoGeracaoArquivoECommerce
    {
        /// <summary>
        /// These numbers are stored in situacaoarquivo, so keep each value unchanged.
        /// </summary>
        Sucesso = 1,
        EmGeracao = 2,
        SemMovimento = 3,
        Error = 4
    }
}

namespace Repositorio.Util.Mail
{
    /// <summary>
    /// Tipo do arquivo de uma exportação (exportacaoarquivo_arquivobinario.tipoarquivo): 1 = arquivo a enviar, 2 = retorno.
    /// </summary>
    public enum enuExportacaoArquivoArquivoBinario_TipoArquivo
    {
        Anexo = 1
    }
}

namespace Repositorio.Entidades.Parametros
{
    /// <summary>
    /// Armazenamento do arquivo: 1 = conteúdo no banco (arquivobinario), 2 = no próprio registro ou fora do banco.
    /// </summary>
    public enum enuExportacaoArquivoArquivoBinario_TipoArmazenamento
    {
        ArquivoBinario = 1
    }
}

namespace Repositorio.Entidades.Parametros
{
    public enum enuExportacaoArquivoArquivoBinario_TipoArmazenamento
    {
        ArquivoBinario = 0
    }
}

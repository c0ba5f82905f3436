namespace Repositorio.Util.Mail
{
    public enum enuExportacaoArquivoArquivoBinario_TipoArquivo
    {
        Anexo = 0
    }
}

namespace Repositorio.Util
{
    /// <summary>
    /// Tipo do arquivo de uma exportação: 1 = arquivo a enviar.
    /// </summary>
    public enum enuArquivoBinarioTipoArquivo
    {
        PdfDocumento = 1
    }
}

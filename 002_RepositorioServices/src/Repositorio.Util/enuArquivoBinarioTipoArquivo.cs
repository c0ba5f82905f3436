namespace Repositorio.Util
{
    public enum enuArquivoBinarioTipoArquivo
    {
        PdfDocumento = 0
    }
}

namespace Repositorio.Util.Cfop
{
    /// <summary>
    /// Formato do e-mail de exportação (exportacaoarquivo.emailtipo): 1 = HTML, 2 = texto.
    /// </summary>
    public enum enuExportacaoArquivoEmailTipo
    {
        HTML = 1
    }
}

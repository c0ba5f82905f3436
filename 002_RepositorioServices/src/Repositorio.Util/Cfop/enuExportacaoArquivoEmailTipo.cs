namespace Repositorio.Util.Cfop
{
    public enum enuExportacaoArquivoEmailTipo
    {
        HTML = 0
    }
}

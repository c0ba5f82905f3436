namespace Repositorio.Entidades.Planejamento
{
    public enum enuExportacaoArquivoObrigatorioAnexoEmail
    {
        Sim = 0
    }
}

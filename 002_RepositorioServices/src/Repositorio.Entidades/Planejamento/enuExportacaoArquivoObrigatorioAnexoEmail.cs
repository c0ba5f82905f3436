namespace Repositorio.Entidades.Planejamento
{
    /// <summary>
    /// Anexo obrigatório no e-mail de exportação (1 = sim, 2 = não).
    /// </summary>
    public enum enuExportacaoArquivoObrigatorioAnexoEmail
    {
        Sim = 1
    }
}

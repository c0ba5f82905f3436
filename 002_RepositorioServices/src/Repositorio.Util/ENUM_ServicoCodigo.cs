namespace Repositorio.Util
{
    /// <summary>
    /// Códigos dos serviços em manutencao.gerenciamentoservico.
    /// </summary>
    public enum ENUM_ServicoCodigo
    {
        MDService = 1,
        CxExportacaoKnLogin = 28
    }
}

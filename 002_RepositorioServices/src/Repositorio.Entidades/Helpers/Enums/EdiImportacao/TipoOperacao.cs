namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    /// <summary>
    /// O que fazer com um campo que o registro já tem (importacaoedi_campo_tabela.tipooperacao).
    /// </summary>
    public enum TipoOperacao
    {
        Substituir = 0,
        Concatenar = 1
    }
}

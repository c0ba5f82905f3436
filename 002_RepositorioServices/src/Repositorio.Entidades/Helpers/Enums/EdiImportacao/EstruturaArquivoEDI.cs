namespace Repositorio.Entidades.Helpers.Enums.EdiImportacao
{
    /// <summary>
    /// Estrutura das linhas do arquivo (editipo.estruturadados).
    /// </summary>
    public enum EstruturaArquivoEDI
    {
        PosicaoFixa = 1,
        Delimitadores = 2
    }
}

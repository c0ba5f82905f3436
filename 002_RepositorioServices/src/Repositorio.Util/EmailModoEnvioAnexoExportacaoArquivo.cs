namespace Repositorio.Util
{
    /// <summary>
    /// Modo de envio do arquivo no e-mail da exportação de documento (1 = anexo, 2 = URL).
    /// </summary>
    public static class EmailModoEnvioAnexoExportacaoArquivo
    {
        public const int Url = 2;
    }
}

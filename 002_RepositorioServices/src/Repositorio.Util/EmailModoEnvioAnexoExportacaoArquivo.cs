namespace Repositorio.Util
{
    public class EmailModoEnvioAnexoExportacaoArquivo
    {
        public static int Url { get; set; }
    }
}

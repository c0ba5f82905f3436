namespace Repositorio.Services.Maintenance
{
    public class Exportacao
    {
        public static string ExportacaoArquivoSituacao { get; set; }
    }
}

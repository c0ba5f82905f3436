namespace Repositorio.Services.Maintenance.Metodos
{
    public enum enuExportacaoArquivoEmailEnviaURLAnexo
    {
        ArquivosAnexadosParametrosEnvio = 0
    }
}

namespace Repositorio.Util.Geolocation
{
    public enum enuExportacaoArquivoSituacao
    {
        VerificarLog = 0,
        Concluido = 1
    }
}

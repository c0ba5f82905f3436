namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuExportacaoArquivoSituacao
    {
        Erro = 0,
        Enviado = 1
    }
}

namespace Repositorio.Entidades.Repositorios.Enums
{
    public enum enuExportacaoArquivoBinarioSituacao
    {
        Erro = 0,
        ErroTentativa = 1
    }
}

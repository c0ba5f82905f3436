namespace Repositorio.Util
{
    public enum enuArquivoBinarioSituacao
    {
        Ativo = 0
    }
}

namespace Repositorio.Util
{
    public enum TipoArquivoBinario
    {
        Banco = 0
    }
}

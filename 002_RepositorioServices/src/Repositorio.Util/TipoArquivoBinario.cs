namespace Repositorio.Util
{
    /// <summary>
    /// Armazenamento do arquivo de uma exportação: 2 = conteúdo no próprio registro.
    /// </summary>
    public enum TipoArquivoBinario
    {
        Banco = 2
    }
}

namespace Repositorio.Util
{
    /// <summary>
    /// Tipo do arquivo anexado: 1 = arquivo a enviar.
    /// </summary>
    public enum enuTipoArquivo_nfeanexo
    {
        Externo = 1
    }
}

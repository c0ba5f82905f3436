namespace Repositorio.Entidades.Repositorios.Enums
{
    /// <summary>
    /// Tipo do arquivo de uma exportação: 1 = arquivo a enviar.
    /// </summary>
    public enum enuTipoArquivo
    {
        Principal = 1
    }
}

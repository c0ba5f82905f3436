namespace Repositorio.Util
{
    /// <summary>
    /// Armazenamento do arquivo: 1 = conteúdo no banco.
    /// </summary>
    public enum enuTipoArmazenamento
    {
        BancoDados = 1,
        Banco = 1
    }
}

namespace Repositorio.Util
{
    /// <summary>
    /// Valores das colunas 0/1.
    /// </summary>
    public enum enuZeroUm
    {
        Nao = 0,
        Sim = 1
    }
}

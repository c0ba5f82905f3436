namespace Repositorio.Util
{
    /// <summary>
    /// Valores das colunas sim/não.
    /// </summary>
    public enum enuSimNao
    {
        /// <summary>
        /// Zero is neither yes nor no, so default(enuSimNao) is not a valid value.
        /// </summary>
        Sim = 1,
        Nao = 2
    }
}

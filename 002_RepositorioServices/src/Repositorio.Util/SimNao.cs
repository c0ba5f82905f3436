namespace Repositorio.Util
{
    /// <summary>
    /// Valores das colunas sim/não.
    /// </summary>
    public static class SimNao
    {
        public const int Sim = 1;
        public const int Nao = 2;
    }
}

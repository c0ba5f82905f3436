namespace Repositorio.Util
{
    /// <summary>
    /// Valor "não" das colunas sim/não (1 = sim, 2 = não).
    /// </summary>
    public static class enuNao
    {
        public const int Nao = 2;
    }
}

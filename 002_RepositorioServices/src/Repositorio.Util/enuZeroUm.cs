namespace Repositorio.Util
{
    public enum enuZeroUm
    {
        Nao = 0,
        Sim = 1
    }
}

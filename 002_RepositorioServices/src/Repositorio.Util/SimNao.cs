namespace Repositorio.Util
{
    public enum SimNao
    {
        Sim = 1,
        Nao = 2
    }
}

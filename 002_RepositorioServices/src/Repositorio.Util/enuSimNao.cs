namespace Repositorio.Util
{
    public enum enuSimNao
    {
        Nao = 2,
        Sim = 1
    }
}
